using System.Collections.Generic;
using Models.SaveModels;

namespace Controllers.World.Spawn
{
    /// <summary>
    /// The level's animal spawn zones and their save sections.
    /// </summary>
    public class BasicLifeFormsSpawnZonesAgregator
    {
        private List<AnimalSpawnZoneSaveModel> _saveModels = new List<AnimalSpawnZoneSaveModel>();

        public List<AnimalSpawnZoneSaveModel> GetSaveModels()
        {
            return _saveModels;
        }

        public void SetSaveModels(List<AnimalSpawnZoneSaveModel> saveModels)
        {
            _saveModels = saveModels;
        }
    }
}
