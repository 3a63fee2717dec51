using Controllers.Characters.PlayerControllers;
using Controllers.InventoryData;
using Controllers.World.Base;

namespace Controllers.Map
{
    /// <summary>
    /// The global player: what stays with the player from scene to scene, saved with the global world.
    /// </summary>
    public class PlayerController
    {
        public PlayerStatsController PlayerStatsController { get; } = new PlayerStatsController();

        public PlayerSkillsController PlayerSkillsController { get; } = new PlayerSkillsController();

        public Inventory Inventory { get; } = new Inventory(20);

        public InboxController InboxController { get; } = new InboxController();

        public ItemHolder EquippedWeapon { get; set; }
    }
}
