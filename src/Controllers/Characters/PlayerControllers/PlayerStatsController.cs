namespace Controllers.Characters.PlayerControllers
{
    /// <summary>
    /// The global player's state.
    /// </summary>
    public class PlayerStatsController
    {
        public bool IsInsideVehicle { get; set; }
    }
}
