using UnityEngine;

namespace UI.GameUi.HUD
{
    /// <summary>
    /// A widget that is updated every frame once initialized.
    /// </summary>
    public class UiBaseWidget : MonoBehaviour
    {
        private bool _initialized;

        public void Initialize()
        {
            _initialized = true;
        }

        protected virtual void OnUpdate(float timeDelta)
        {
        }

        private void Update()
        {
            if (_initialized)
            {
                OnUpdate(Time.deltaTime);
            }
        }
    }
}
