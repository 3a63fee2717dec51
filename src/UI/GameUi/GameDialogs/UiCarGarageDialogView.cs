/*
 * Garage dialog with a respawn button and a close button. The owner sets the public
 * OnRespawnButtonClicked action, which runs on respawn before the dialog closes; the close button
 * only closes.
 */
using System;
using UI.UiBaseControllers;
using UI.UiHelpScripts;
using UnityEngine;

namespace UI.GameUi.GameDialogs
{
    public class UiCarGarageDialogView : UiBaseDialogView
    {
        [SerializeField]
        private GameObject _respawnButton;

        [SerializeField]
        private GameObject _closeButton;

        /// <summary>
        /// This is a public field, so any owner can overwrite it; while it is null, respawn just
        /// closes the dialog.
        /// </summary>
        public Action OnRespawnButtonClicked;

        protected override void OnInitialize()
        {
            base.OnInitialize();

            UIEventListener.Get(_respawnButton).onClick += OnRespawnClicked;
            UIEventListener.Get(_closeButton).onClick += OnCloseClicked;
        }

        /// <summary>
        /// Ons the respawn clicked.
        /// </summary>
        /// <param name="go">Go.</param>
        private void OnRespawnClicked(GameObject go)
        {
            if (OnRespawnButtonClicked != null)
            {
                OnRespawnButtonClicked();
            }

            // Close runs after the callback has returned.
            Close();
        }

        /// <summary>
        /// Ons the close clicked.
        /// </summary>
        /// <param name="go">Game object.</param>
        private void OnCloseClicked(GameObject go)
        {
            Close();
        }
    }
}
