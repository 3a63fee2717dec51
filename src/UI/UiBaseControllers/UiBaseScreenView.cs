namespace UI.UiBaseControllers
{
    /// <summary>
    /// A full screen; DisplayManager shows one at a time as its CurrentScreen. Its mode is whether it is shown.
    /// </summary>
    public class UiBaseScreenView : UiBaseView
    {
        private bool _previousModeShown = true;

        public void Hide()
        {
            _previousModeShown = gameObject.activeSelf;
            OnHide();
            gameObject.SetActive(false);
        }

        public void SwitchToPreviousScreenMode()
        {
            gameObject.SetActive(_previousModeShown);
        }
    }
}
