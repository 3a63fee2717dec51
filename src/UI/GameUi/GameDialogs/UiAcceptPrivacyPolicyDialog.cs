using UI.MainMenuUi.MainMenuOthers;
using UI.UiBaseControllers;
using UI.UiHelpScripts;
using UnityEngine;

namespace UI.GameUi.GameDialogs
{
    /// <summary>
    /// Records acceptance of the privacy policy, then starts game loading.
    /// </summary>
    public class UiAcceptPrivacyPolicyDialog : UiBaseDialogView
    {
        /// <summary>
        /// The ok button.
        /// </summary>
        public GameObject OkButton;

        /// <summary>
        /// The open privacy policy button.
        /// </summary>
        public GameObject OpenPrivacyPolicyButton;

        /// <summary>
        /// The open terms and conditions button.
        /// </summary>
        public GameObject OpenTermsAndConditionsButton;

        private const string privacyPolicyUrl = "http://www.game-maker.example";

        private const string termsAndConditionsUrl = "http://www.game-maker.example";

        /// <summary>
        /// This value is stored in PlayerPrefs on accept. Changing it makes earlier stored
        /// acceptances differ from it.
        /// </summary>
        public const string PrivacyPolicyVersion = "1.0";

        protected override void OnInitialize()
        {
            // Assigning with = replaces any earlier handlers, so a repeated initialize does not
            // stack clicks.
            UIEventListener.Get(OkButton).onClick = OkButtonClicked;
            UIEventListener.Get(OpenPrivacyPolicyButton).onClick = OpenPrivacyPolicyButtonClicked;
            UIEventListener.Get(OpenTermsAndConditionsButton).onClick = OpenTermsAndConditionsButtonClicked;
        }

        /// <summary>
        /// Ons the ok button clicked.
        /// </summary>
        /// <param name="go">Go.</param>
        private void OkButtonClicked(GameObject go)
        {
            PlayerPrefs.SetString("AcceptedPrivacyPolicy", UiAcceptPrivacyPolicyDialog.PrivacyPolicyVersion);

            // Save writes the prefs to disk now, so the acceptance persists without waiting for a
            // later save.
            PlayerPrefs.Save();

            // Loading starts only after the acceptance has been stored.
            Controllers.GameManager.Instance.DataManager.MainGameLogic.StartLoadingCoroutine();

            Close();
        }

        /// <summary>
        /// Raises the open privacy policy button clicked event.
        /// </summary>
        /// <param name="go">Go.</param>
        private void OpenPrivacyPolicyButtonClicked(GameObject go)
        {
            Application.OpenURL(privacyPolicyUrl);
        }

        /// <summary>
        /// Raises the open terms and conditions button clicked event.
        /// </summary>
        /// <param name="go">Go.</param>
        private void OpenTermsAndConditionsButtonClicked(GameObject go)
        {
            Application.OpenURL(termsAndConditionsUrl);
        }
    }
}
