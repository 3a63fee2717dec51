using System.Collections.Generic;
using Controllers.MainManagers;
using Models.SaveModels;
using UnityEngine;

namespace Controllers.World.Technics
{
    /// <summary>
    /// The constructions the player has built in the level.
    /// </summary>
    public class PlayerConstructionsManager : MonoBehaviour
    {
        private List<PlayerConstructionSaveModel> _constructions = new List<PlayerConstructionSaveModel>();

        public void Initialize(LevelManager levelManager)
        {
        }

        public void AddPlayerConstructionsDataToSaveModel(SceneSaveModel sceneSaveModel)
        {
            sceneSaveModel.PlayerConstructions = _constructions;
        }

        public void RestoreFromModel(SceneSaveModel sceneSaveModel)
        {
            _constructions = sceneSaveModel.PlayerConstructions;
        }

        public void ManualDestroy()
        {
            Destroy(gameObject);
        }
    }
}
