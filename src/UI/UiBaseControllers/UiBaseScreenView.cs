namespace UI.UiBaseControllers
{
    /// <summary>
    /// A full screen; DisplayManager shows one at a time as its CurrentScreen.
    /// </summary>
    public class UiBaseScreenView : UiBaseView
    {
        public void Hide()
        {
            OnHide();
            gameObject.SetActive(false);
        }
    }
}
