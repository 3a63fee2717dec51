using System;
using UI.UiBaseControllers;
using UnityEngine;

namespace UI.UiHelpScripts
{
    /// <summary>
    /// The sign over a scripted scene, with a skip button that shows only when the scene allows skipping.
    /// </summary>
    public class SkipSceneSignController : UiBasePanelView
    {
        public GameObject SkipButton;

        public event Action OnSkipClicked;

        protected override void OnInitialize()
        {
            UIEventListener.Get(SkipButton).onClick = go => OnSkipClicked?.Invoke();
        }

        public void EnableSkipButton()
        {
            SkipButton.SetActive(true);
        }

        public void DisableSkipButton()
        {
            SkipButton.SetActive(false);
        }
    }
}
