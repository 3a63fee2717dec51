using UnityEngine;

namespace UI.UiHelpScripts
{
    /// <summary>
    /// A button that carries an id, with its label and background.
    /// </summary>
    public class ButtonController : MonoBehaviour
    {
        public string ButtonId;
        public UILabel Label;
        public UISprite BackgroundSprite;
    }
}
