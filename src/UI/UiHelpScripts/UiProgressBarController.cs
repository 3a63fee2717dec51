using UnityEngine;

namespace UI.UiHelpScripts
{
    /// <summary>
    /// A filled sprite with an optional text; it shows again when given a new amount.
    /// </summary>
    public class UiProgressBarController : MonoBehaviour
    {
        public UISprite FillSprite;
        public UILabel Label;

        public void SetFillAmount(float fillAmount)
        {
            gameObject.SetActive(true);
            FillSprite.fillAmount = fillAmount;
        }

        public void SetFillAmount(float fillAmount, string textToShow)
        {
            SetFillAmount(fillAmount);
            Label.text = textToShow;
        }

        public void Disable()
        {
            gameObject.SetActive(false);
        }
    }
}
