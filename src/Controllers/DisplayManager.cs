using System.Collections.Generic;
using System.Linq;
using UI.LoadingUi;
using UI.UiBaseControllers;
using UnityEngine;

namespace Controllers
{
    /// <summary>
    /// The NGUI root and the views under it. A view is opened by its reference name: its prefab is added
    /// under the root and shown with its ShowParams.
    /// </summary>
    public class DisplayManager : MonoBehaviour
    {
        public static DisplayManager Instance { get; private set; }

        public UIRoot UIRoot { get; private set; }

        public UiBaseScreenView CurrentScreen { get; private set; }

        private readonly List<UiBaseView> _openViews = new List<UiBaseView>();

        /// <summary>
        /// The loading screen's pause layer is the current screen while the game loads.
        /// </summary>
        public void Initialize()
        {
            Instance = this;
            UIRoot = AssetResourcesManager.CreateEmptyGameObject("UI Root", transform).AddComponent<UIRoot>();
            ShowScreenView("MainLoadingPauseDialog", null);
        }

        public UiBaseDialogView ShowDialogView(string name, Dictionary<string, object> showParams = null)
        {
            return (UiBaseDialogView)ShowView(name, showParams);
        }

        public UiBasePanelView ShowPanelView(string name, Dictionary<string, object> showParams = null, bool single = true)
        {
            return (UiBasePanelView)ShowView(name, showParams, single);
        }

        /// <summary>
        /// The previous screen is closed.
        /// </summary>
        public UiBaseScreenView ShowScreenView(string name, Dictionary<string, object> showParams)
        {
            if (CurrentScreen != null)
            {
                CurrentScreen.Close();
            }
            CurrentScreen = (UiBaseScreenView)ShowView(name, showParams);
            return CurrentScreen;
        }

        /// <summary>
        /// Shows the loader screen, again if it is open so that it follows the load in progress, with the progress
        /// and the localized text.
        /// </summary>
        public void SetLoaderContents(float progress, string textKey)
        {
            var loader = (LoaderScreen)ShowPanelView("LoaderScreen");
            loader.Show(null);
            loader.SetProgressBarFillAmount(progress, Localization.Get(textKey));
        }

        public void InitializeGameMenu()
        {
            ShowScreenView("GameScreen", null);
        }

        public void HideCurrentScreenView()
        {
            if (CurrentScreen != null)
            {
                CurrentScreen.Hide();
            }
        }

        public void OnViewClosed(UiBaseView view)
        {
            _openViews.Remove(view);
        }

        /// <summary>
        /// A view is single unless told not to be: one of that name that is already open is given back instead of
        /// a second one when it shows the same params, and closed for the new one when not.
        /// </summary>
        private UiBaseView ShowView(string name, Dictionary<string, object> showParams, bool single = true)
        {
            var none = new Dictionary<string, object>();
            UiBaseView open = _openViews.FirstOrDefault(v => single && v.name == name);
            if (open != null)
            {
                if ((open.ShowParams ?? none).SequenceEqual(showParams ?? none))
                {
                    return open;
                }
                open.Close();
            }
            GameObject go = AssetResourcesManager.AddChildFromReference(UIRoot.gameObject, name);
            go.name = name;
            var view = go.GetComponent<UiBaseView>();
            _openViews.Add(view);
            view.Show(showParams);
            return view;
        }
    }
}
