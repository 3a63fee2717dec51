/*
 * Small view for one status line and one progress bar. SetStatusData tints a sprite and shows a
 * localized name, and SetProgressData writes the bar's text and fill.
 */
using UnityEngine;

namespace UI.GameUi.Electricity
{
    public class PcuPartStatusWidget : MonoBehaviour
    {
        [SerializeField]
        private UISprite _statusSprite;

        [SerializeField]
        private UILabel _statusLabel;

        [SerializeField]
        private UISprite _progressBarFilledSprite;

        [SerializeField]
        private UILabel _progressBarLabel;

        /// <summary>
        /// Sets the status data.
        /// </summary>
        public void SetStatusData(Color statusColor, string statusName)
        {
            _statusSprite.color = statusColor;
            // statusName is a localization key, not display text.
            _statusLabel.text = Localization.Get(statusName);
        }

        /// <summary>
        /// Sets the progress data.
        /// </summary>
        public void SetProgressData(string progressLabelText, float fillAmount)
        {
            _progressBarLabel.text = progressLabelText;

            // Values above 1 are clamped, so 1.3 shows a full bar; values below 0 are passed on
            // unchanged.
            if (fillAmount > 1f)
            {
                fillAmount = 1f;
            }

            _progressBarFilledSprite.fillAmount = fillAmount;
        }
    }
}
