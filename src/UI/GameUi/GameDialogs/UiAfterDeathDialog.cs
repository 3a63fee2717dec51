using UI.UiBaseControllers;
using UI.UiHelpScripts;
using UnityEngine;

namespace UI.GameUi.GameDialogs
{
    /// <summary>
    /// Death notice with one button that only closes it.
    /// </summary>
    public class UiAfterDeathDialog : UiBaseDialogView
    {
        /// <summary>
        /// The ok button.
        /// </summary>
        public GameObject OkButton;

        protected override void OnInitialize()
        {
            // Assigning with = replaces earlier handlers, so only one close handler is ever
            // attached.
            UIEventListener.Get(OkButton).onClick = OkButtonClicked;

        }

        /// <summary>
        /// Ons the ok button clicked.
        /// </summary>
        /// <param name="go">Go.</param>
        private void OkButtonClicked(GameObject go)
        {
            Close();
        }
    }
}
