namespace Controllers
{
    /// <summary>
    /// What the player buys with: the player's coins.
    /// </summary>
    public class ShopManager
    {
        public GameMoney GameMoney { get; } = new GameMoney();
    }
}
