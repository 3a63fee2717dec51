/*
 * Keeps the list of the player's construction save models. It hands the same list object to the
 * scene save and takes the saved list back on restore. It also creates the level's
 * ElectricityManager in Initialize.
 */
using System.Collections.Generic;
using Controllers.MainManagers;
using Models.SaveModels;
using UnityEngine;

namespace Controllers.World.Technics
{
    /// <summary>
    /// The constructions the player has built in the level, and the level's electric network they join.
    /// </summary>
    public class PlayerConstructionsManager : MonoBehaviour
    {
        private List<PlayerConstructionSaveModel> _constructions = new List<PlayerConstructionSaveModel>();

        public ElectricityManager ElectricityManager { get; private set; }

        public void Initialize(LevelManager levelManager)
        {
            // The constructor sets ElectricityManager.Instance, so each Initialize replaces the
            // static instance.
            ElectricityManager = new ElectricityManager();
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
