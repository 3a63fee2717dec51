/*
 * Holds one SpawnZone per data entry and passes each update, release and new-game call to all of
 * them, so one instance stands for a whole kind of zone. Save models pair a zone with its respawn
 * counts by ZoneId. Loading and a new game both go through SpawnZone.SetRespawnTimers, which
 * spawns an object at every position whose count is zero or below.
 */
using System.Collections.Generic;
using System.Linq;
using Models.SaveModels;
using UnityEngine;

namespace Controllers.World.Spawn
{
    /// <summary>
    /// The level's spawn zones of one kind, with a save section per zone.
    /// </summary>
    public class SpawnZonesAgregator<T> where T : SpawnZoneSaveModel, new()
    {
        public List<SpawnZone> Zones { get; } = new List<SpawnZone>();

        public void Initialize(List<SpawnZoneData> zones, ObjectPoolController pool, Transform parent)
        {
            Zones.AddRange(zones.Select(data => new SpawnZone(data, pool, parent)));
        }

        public List<T> GetSaveModels()
        {
            // The counts are copied with ToList, so later ticks of a zone do not change a model
            // that has already been handed out.
            return Zones.Select(zone => new T { ZoneId = zone.Data.ZoneId, RespawnTimers = zone.RespawnTimers.ToList() }).ToList();
        }

        /// <summary>
        /// A zone the save does not name starts full.
        /// </summary>
        public void SetSaveModels(List<T> saveModels)
        {
            foreach (var zone in Zones)
            {
                T saved = saveModels.FirstOrDefault(model => model.ZoneId == zone.Data.ZoneId);
                // With duplicate ZoneIds, the first saved model wins. With no match, or a null
                // list, the zone's own counts go back in.
                zone.SetRespawnTimers(saved?.RespawnTimers ?? zone.RespawnTimers);
            }
        }

        public void SetNewGameSettings()
        {
            // On freshly built zones every count is still zero, so each position gets its object
            // at once.
            Zones.ForEach(zone => zone.SetRespawnTimers(zone.RespawnTimers));
        }

        public void ManualUpdate(float deltaTime)
        {
            Zones.ForEach(zone => zone.ManualUpdate(deltaTime));
        }

        public void ReleaseAll()
        {
            Zones.ForEach(zone => zone.ReleaseAll());
        }
    }
}
