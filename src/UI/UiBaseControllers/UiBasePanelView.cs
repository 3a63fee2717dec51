namespace UI.UiBaseControllers
{
    /// <summary>
    /// A view opened above the current screen with DisplayManager.ShowPanelView.
    /// </summary>
    public class UiBasePanelView : UiBaseView
    {
    }
}
