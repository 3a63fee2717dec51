/*
 * Mirrors a converter's work progress in a sprite's fill, polling its work status on each update
 * rather than waiting for the converter to report changes.
 */
using Models.Interactive.Interfaces;
using UI.GameUi.HUD;

namespace UI.GameUi.GameWidgets
{
    /// <summary>
    /// Shows how far a converting object's work is, every frame.
    /// </summary>
    public class ItemConvertStatusWidget : UiBaseWidget
    {
        public UISprite ProgressSprite;

        private IStartable _startable;

        public void SetStatusData(IStartable startable)
        {
            _startable = startable;
        }

        protected override void OnUpdate(float timeDelta)
        {
            // Until SetStatusData gets a converter, the sprite keeps whatever fill it had.
            if (_startable != null)
            {
                ProgressSprite.fillAmount = _startable.GetWorkStatus().Progress;
            }
        }
    }
}
