using System.Collections.Generic;
using System.Linq;

namespace Controllers.World.Technics
{
    /// <summary>
    /// The level's electric network: the power control units and switches that register with it. The level's
    /// constructions manager owns it.
    /// </summary>
    public class ElectricityManager
    {
        public static ElectricityManager Instance { get; private set; }

        public readonly List<ElectricityNode> Nodes = new List<ElectricityNode>();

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
