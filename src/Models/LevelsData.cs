using System.Collections.Generic;
using System.Linq;
using Models.Items;

namespace Models
{
    /// <summary>
    /// The player's levels in order, from the levels data file.
    /// </summary>
    public class LevelsData
    {
        public List<LevelData> Levels = new List<LevelData>();

        public LevelData GetLevelData(int index)
        {
            return Levels[index];
        }
    }

    /// <summary>
    /// What reaching a level takes, the player's experience in all, and what it rewards: skill points and items
    /// by name.
    /// </summary>
    public class LevelData
    {
        public int Experience;
        public int PointsReward;
        public Dictionary<string, int> Items = new Dictionary<string, int>();

        public Dictionary<ItemBase, int> ItemsReward => Items.ToDictionary(item => FactoryManager.ItemBasePool.GetItem(item.Key), item => item.Value);
    }
}
