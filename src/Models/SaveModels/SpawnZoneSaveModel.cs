using System.Collections.Generic;

namespace Models.SaveModels
{
    /// <summary>
    /// A spawn zone of the level: for each of its positions the time left until its object comes back (0 when
    /// it is there).
    /// </summary>
    public class SpawnZoneSaveModel
    {
        public string ZoneId;
        public List<float> RespawnTimers = new List<float>();
    }
}
