using UnityEngine;

namespace Controllers.World.Technics
{
    /// <summary>
    /// A power control unit, or a switch, of the level's network; it registers with the network while enabled.
    /// </summary>
    public class ElectricityNode : MonoBehaviour
    {
        public string Id;
        public bool IsSwitch;

        private void OnEnable()
        {
            ElectricityManager.Instance.Nodes.Add(this);
        }

        private void OnDisable()
        {
            ElectricityManager.Instance.Nodes.Remove(this);
        }
    }
}
