using Controllers.World;
using Controllers.World.Airplanes;
using Models.SaveModels;
using UnityEngine;

namespace Controllers.GameSceneEffectors
{
    /// <summary>
    /// Directs the level's environment: it starts the level's passing aircraft; its save section is the time of day.
    /// </summary>
    public class EnvironmentDirector : MonoBehaviour
    {
        public void Initialize()
        {
            var airplaneManager = FindObjectOfType<PassingAirplaneManager>();
            if (airplaneManager != null)
            {
                airplaneManager.Init(GameManager.Instance);
            }
        }

        public void ManualUpdate(float deltaTime)
        {
        }

        public EnvironmentDirectorSaveModel GetSaveModel()
        {
            return new EnvironmentDirectorSaveModel { DayTime = GameTimeController.Instance.CurrentTime };
        }

        public void SetModel(SceneSaveModel sceneSaveModel)
        {
            GameTimeController.Instance.CurrentTime = sceneSaveModel.EnvironmentDirectorSaveModel.DayTime;
        }

        /// <summary>
        /// A new game starts in the morning.
        /// </summary>
        public void SetNewGameSettings()
        {
            GameTimeController.Instance.CurrentTime = GameTimeController.MorningTime;
        }

        public void ManualDestroy()
        {
            Destroy(gameObject);
        }
    }
}
