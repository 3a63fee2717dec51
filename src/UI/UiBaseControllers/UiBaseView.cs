using System.Collections.Generic;
using UnityEngine;

namespace UI.UiBaseControllers
{
    /// <summary>
    /// Base of every view that DisplayManager opens by reference name: it gets its ShowParams, then
    /// OnInitialize and OnShow; Close calls OnClose and OnHide and removes the view.
    /// </summary>
    public class UiBaseView : MonoBehaviour
    {
        public GameObject Root;

        /// <summary>
        /// Where the view has one, a click on it closes the view.
        /// </summary>
        public GameObject CloseControl;

        public Dictionary<string, object> ShowParams { get; private set; }

        public Controllers.GameManager GameManager => Controllers.GameManager.Instance;

        public UiBaseScreenView CurrentScreen => GameManager.DisplayManager.CurrentScreen;

        public void Show(Dictionary<string, object> showParams)
        {
            ShowParams = showParams;
            OnInitialize();
            OnShow();
            if (CloseControl != null)
            {
                UIEventListener.Get(CloseControl).onClick = go => Close();
            }
        }

        public void Close()
        {
            OnClose();
            OnHide();
            GameManager.DisplayManager.OnViewClosed(this);
            Destroy(gameObject);
        }

        protected virtual void OnInitialize()
        {
        }

        protected virtual void OnShow()
        {
        }

        protected virtual void OnHide()
        {
        }

        public virtual void OnClose()
        {
        }
    }
}
