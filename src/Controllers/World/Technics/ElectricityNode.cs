using UnityEngine;

namespace Controllers.World.Technics
{
    /// <summary>
    /// A power control unit, or a switch, of the level's network; it is on the network while it is active.
    /// </summary>
    public class ElectricityNode : MonoBehaviour
    {
        public string Id;
        public bool IsSwitch;
    }
}
