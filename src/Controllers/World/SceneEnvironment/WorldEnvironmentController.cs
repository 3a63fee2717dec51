using Controllers.GameScenesManagement;
using UnityEngine;

namespace Controllers.World.SceneEnvironment
{
    /// <summary>
    /// The level's world environment; it owns the day clock and runs it.
    /// </summary>
    public class WorldEnvironmentController : MonoBehaviour
    {
        public GameTimeController GameTimeController { get; private set; }

        public void Initialize(GameSceneData levelData)
        {
            GameTimeController = new GameTimeController();
        }

        public void ManualUpdate(float deltaTime)
        {
            GameTimeController.Tick(deltaTime);
        }
    }
}
