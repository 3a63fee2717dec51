using Controllers.AudioControllers;
using UnityEngine;

namespace Controllers
{
    /// <summary>
    /// The one object of the boot scene. It is kept across scenes, builds the game's parts and starts the game
    /// logic.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        public static GameManager Instance { get; private set; }

        public DataManager DataManager { get; private set; }
        public DisplayManager DisplayManager { get; private set; }
        public SoundManager SoundManager { get; private set; }

        /// <summary>
        /// The game logic starts last: its Initialize reads the other parts through Instance.
        /// </summary>
        private void Awake()
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);

            DataManager = AssetResourcesManager.CreateEmptyGameObject("DataManager", transform).AddComponent<DataManager>();
            DataManager.Initialize();
            DisplayManager = AssetResourcesManager.CreateEmptyGameObject("DisplayManager", transform).AddComponent<DisplayManager>();
            DisplayManager.Initialize();

            GameObject soundGo = AssetResourcesManager.CreateEmptyGameObject("SoundManager", transform);
            soundGo.AddComponent<AudioSourcesManager>();
            SoundManager = soundGo.AddComponent<SoundManager>();
            SoundManager.Initialize();

            gameObject.AddComponent<TimeAnalyticsController>().Initialize(DataManager.NetworkPart.Analytics);
            gameObject.AddComponent<SocialManager>().Initialize();
            DataManager.MainGameLogic.Initialize();
        }
    }
}
