namespace Controllers.Characters.PlayerControllers
{
    /// <summary>
    /// The global player's state.
    /// </summary>
    public class PlayerStatsController
    {
        public const float MaxHealth = 100f;

        public bool IsInsideVehicle { get; set; }

        public float Health { get; set; } = MaxHealth;
    }
}
