namespace UI.UiBaseControllers
{
    /// <summary>
    /// A view opened above the current screen with DisplayManager.ShowDialogView.
    /// </summary>
    public class UiBaseDialogView : UiBaseView
    {
    }
}
