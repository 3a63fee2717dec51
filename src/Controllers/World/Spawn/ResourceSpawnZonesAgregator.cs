using System.Collections.Generic;
using Models.SaveModels;

namespace Controllers.World.Spawn
{
    /// <summary>
    /// The level's resource spawn zones and their save sections.
    /// </summary>
    public class ResourceSpawnZonesAgregator
    {
        private List<ResourceSpawnZoneSaveModel> _saveModels = new List<ResourceSpawnZoneSaveModel>();

        public List<ResourceSpawnZoneSaveModel> GetSaveModels()
        {
            return _saveModels;
        }

        public void SetSaveModels(List<ResourceSpawnZoneSaveModel> saveModels)
        {
            _saveModels = saveModels;
        }
    }
}
