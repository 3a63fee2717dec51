/*
 * Loads the scene chosen in TargetSceneName through the game's main logic. Init must supply the
 * GameManager before Teleport is called.
 */
using Models.StaticData;
using UnityEngine;

namespace Controllers
{
    public class TeleportToScene : MonoBehaviour
    {
        public SceneNames TargetSceneName = SceneNames.MAIN_ISLAND_SCENE_NAME;
        
        private GameManager _gameManager;
        
        public void Init(GameManager gameManager)
        {
            _gameManager = gameManager;
        }
        
        public void Teleport()
        {
            // The enum value becomes a scene name through SceneNamesData before the load request
            // is made.
            _gameManager.DataManager.MainGameLogic.LoadNewScene(SceneNamesData.GetSceneName(TargetSceneName));
        }
    }
}
