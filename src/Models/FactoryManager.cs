using static Controllers.MainManagers.ModelsManager;
using Models.Items;

namespace Models
{
    /// <summary>
    /// Gives the game's models by name.
    /// </summary>
    public static class FactoryManager
    {
        /// <summary>
        /// Finds the item kinds of the data file.
        /// </summary>
        public static class ItemBasePool
        {
            /// <summary>
            /// By any of an item's names; an unknown name gives ItemBaseNull.
            /// </summary>
            public static ItemBase GetItem(string name)
            {
                return name != null && ModelsData.AllItems.TryGetValue(name, out ItemBase item) ? item : ItemBase.ItemBaseNull;
            }
        }
    }
}
