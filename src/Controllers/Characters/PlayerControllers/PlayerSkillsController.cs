using System.Collections.Generic;
using System.Linq;
using Controllers.MainManagers;

namespace Controllers.Characters.PlayerControllers
{
    /// <summary>
    /// The global player's skills: the level reached, the experience gained and the points that levels reward.
    /// </summary>
    public class PlayerSkillsController
    {
        public int PlayerLevel { get; set; } = 1;

        public int Experience { get; set; }

        public int Points { get; set; }

        /// <summary>
        /// Each next level whose threshold the experience reaches is reached: its points and items go to the
        /// player, the items that do not fit into the inbox, and the level-up dialog opens.
        /// </summary>
        public void AddExperience(int amount)
        {
            Experience += amount;
            var levels = ModelsManager.ModelsData.LevelsData;
            while (PlayerLevel < levels.Levels.Count && Experience >= levels.GetLevelData(PlayerLevel).Experience)
            {
                var data = levels.GetLevelData(PlayerLevel++);
                var player = GameManager.Instance.DataManager.MainGameLogic.GlobalWorldController.PlayerController;
                Points += data.PointsReward;
                player.InboxController.AddToInventory(data.ItemsReward.ToDictionary(item => item.Key, item => player.Inventory.AddItem(item.Key, item.Value)));
                GameManager.Instance.DisplayManager.ShowDialogView("LevelUpDialog", new Dictionary<string, object> { { "new_level", PlayerLevel } });
            }
        }
    }
}
