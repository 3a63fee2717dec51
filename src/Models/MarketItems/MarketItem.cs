namespace Models.MarketItems
{
    /// <summary>
    /// One offer of the market: the item, the player level that unlocks it, bought or sold, and its price.
    /// </summary>
    public class MarketItem
    {
        public MarketItemTemplate ItemTemplate = new MarketItemTemplate();
        public MarketItemType Type;
        public int Price;

        public int GetPrice()
        {
            return Price;
        }
    }

    public class MarketItemTemplate
    {
        public string Name;
        public int PlayerLevelToUnlock;
    }
}
