using Controllers.MainManagers;
using UnityEngine;

namespace Controllers
{
    /// <summary>
    /// Holds the game logic and the data-side parts: analytics, settings, utilities and the shop.
    /// </summary>
    public class DataManager : MonoBehaviour
    {
        public MainGameLogicManager MainGameLogic { get; private set; }
        public NetworkPart NetworkPart { get; private set; }
        public ResourcesManager ResourcesManager { get; private set; }
        public GameUtilitiesManager Utilities { get; private set; }
        public ShopManager ShopManager { get; private set; }

        /// <summary>
        /// The game logic is only created here; GameManager initializes it once every part exists.
        /// </summary>
        public void Initialize()
        {
            NetworkPart = new NetworkPart();
            ResourcesManager = new ResourcesManager();
            Utilities = new GameUtilitiesManager();
            ShopManager = new ShopManager();
            MainGameLogic = gameObject.AddComponent<MainGameLogicManager>();
        }
    }
}
