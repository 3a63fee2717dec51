using UnityEngine;

namespace UI.UiBaseControllers
{
    /// <summary>
    /// A dialog with the localized "title" and "text" of its ShowParams, drawn at the panel depth "depth" when
    /// given, and a button that closes it.
    /// </summary>
    public class UiWarningDialogView : UiBaseDialogView
    {
        public UILabel TitleLabel;
        public UILabel TextLabel;
        public UIPanel Panel;
        public GameObject CloseButton;

        protected override void OnInitialize()
        {
            TitleLabel.text = Localization.Get((string)ShowParams["title"]);
            TextLabel.text = Localization.Get((string)ShowParams["text"]);
            if (ShowParams.TryGetValue("depth", out object depth))
            {
                Panel.depth = (int)depth;
            }
            UIEventListener.Get(CloseButton).onClick = go => Close();
        }
    }
}
