using Controllers.Characters.PlayerControllers;

namespace Controllers.Map
{
    /// <summary>
    /// The global player: what stays with the player from scene to scene.
    /// </summary>
    public class PlayerController
    {
        public PlayerStatsController PlayerStatsController { get; } = new PlayerStatsController();
    }
}
