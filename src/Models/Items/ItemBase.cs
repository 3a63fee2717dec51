using System.Collections.Generic;

namespace Models.Items
{
    /// <summary>
    /// An item kind as the items data file describes it. It is known by any of its names; the first is the one
    /// saves use.
    /// </summary>
    public class ItemBase
    {
        /// <summary>
        /// The item of an empty slot and of names that no item has.
        /// </summary>
        public static readonly ItemBase ItemBaseNull = new ItemBase { Names = new List<string> { "ItemBaseNull" } };

        public List<string> Names = new List<string>();
        public BaseProperties BaseProperties = new BaseProperties();
        public ConditionProperties ConditionProperties = new ConditionProperties();
        public WeaponProperties WeaponProperties;
    }

    public class BaseProperties
    {
        public string Icon;
        public string LocalizedName;
        public int MaxInSlot;
        public ShopPrice ShopPrice = new ShopPrice();
    }

    public class ShopPrice
    {
        public int Value;
    }

    /// <summary>
    /// How a breakable item wears out over time.
    /// </summary>
    public class ConditionProperties
    {
        public bool IsBreakable;
        public float WearoutPerHour;

        public float WearoutPerSecond => WearoutPerHour / 3600f;
    }

    /// <summary>
    /// A weapon's damage and reach; a fire weapon has a magazine and the ammo item it takes.
    /// </summary>
    public class WeaponProperties
    {
        public float Damage;
        public float Range;
        public int MagazineSize;
        public string AmmoItemName;
    }
}
