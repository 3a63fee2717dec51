namespace Models.MarketItems
{
    /// <summary>
    /// A market item the player buys (to the player) or sells (from the player).
    /// </summary>
    public enum MarketItemType
    {
        ToPlayer,
        FromPlayer
    }
}
