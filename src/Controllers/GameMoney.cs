namespace Controllers
{
    /// <summary>
    /// The player's coins, saved with the global world.
    /// </summary>
    public class GameMoney
    {
        public int Coins { get; set; }

        /// <summary>
        /// Takes the price when the coins are enough; false, and nothing taken, when they are not.
        /// </summary>
        public bool PayPrice(int price)
        {
            if (Coins < price)
            {
                return false;
            }
            Coins -= price;
            return true;
        }
    }
}
