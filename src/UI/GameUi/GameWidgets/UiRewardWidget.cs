/*
 * Shows one reward line: the icon goes through the shared sprite helper, and the count is written
 * as plain digits.
 */
using UI.UiHelpScripts;
using UnityEngine;

namespace UI.GameUi.GameWidgets
{
    /// <summary>
    /// One reward: its icon and count.
    /// </summary>
    public class UiRewardWidget : MonoBehaviour
    {
        public UISprite Icon;
        public UILabel CountLabel;

        public void ShowItem(string icon, int count)
        {
            GameHelper.SetSprite(Icon, icon);
            CountLabel.text = count.ToString();
        }
    }
}
