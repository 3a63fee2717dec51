using System.Collections.Generic;
using Models.SaveModels;
using UnityEngine;

namespace Controllers.Characters.AI.NavigationAI
{
    /// <summary>
    /// The buildings placed with the level, which the navigation of the level's characters goes around.
    /// </summary>
    public class PrePlacedBuildingsManager : MonoBehaviour
    {
        private List<PrePlacedBuildingSaveModel> _buildings = new List<PrePlacedBuildingSaveModel>();

        public void Initialize()
        {
        }

        public List<PrePlacedBuildingSaveModel> GetItemsToSerialize()
        {
            return _buildings;
        }

        public void RestoreFromSaveModel(SceneSaveModel sceneSaveModel)
        {
            _buildings = sceneSaveModel.PrePlacedBuildings;
        }
    }
}
