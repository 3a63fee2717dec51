using System.Collections.Generic;
using Controllers.World.Spawn;
using Models.Enums;

namespace Controllers.GameScenesManagement
{
    /// <summary>
    /// A kind of content that a game level declares; Terrain content has the resource and animal
    /// spawn zones, Transport content the vehicles.
    /// </summary>
    public class LevelContent
    {
        public LevelContentType ContentType;
        public List<SpawnZoneData> ResourceZones = new List<SpawnZoneData>();
        public List<SpawnZoneData> AnimalZones = new List<SpawnZoneData>();
        public List<VehicleData> Vehicles = new List<VehicleData>();
    }
}
