using UI.UiBaseControllers;

namespace UI.GameUi.HUD
{
    /// <summary>
    /// The game screen (the HUD) shown while the player is in a level.
    /// </summary>
    public class GameScreenView : UiBaseScreenView
    {
    }
}
