using System.Collections.Generic;
using System.Linq;

namespace Controllers.World.Technics
{
    /// <summary>
    /// The level's electric network: the active power control units and switches of the scene, those that come
    /// with it too. The level's constructions manager owns it.
    /// </summary>
    public class ElectricityManager
    {
        public static ElectricityManager Instance { get; private set; }

        private static ElectricityNode[] Nodes => UnityEngine.Object.FindObjectsOfType<ElectricityNode>();

        public ElectricityManager()
        {
            Instance = this;
        }

        public List<string> GetAllPcuIds()
        {
            return Nodes.Where(node => !node.IsSwitch).Select(node => node.Id).ToList();
        }

        public List<string> GetAllSwitchIds()
        {
            return Nodes.Where(node => node.IsSwitch).Select(node => node.Id).ToList();
        }
    }
}
