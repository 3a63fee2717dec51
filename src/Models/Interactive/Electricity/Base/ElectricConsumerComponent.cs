using UnityEngine;

namespace Models.Interactive.Electricity.Base
{
    /// <summary>
    /// What a device draws from the network, and the switch it hangs on.
    /// </summary>
    public class ElectricConsumerComponent : MonoBehaviour
    {
        public float Consumption;
        public string ParentSwitchId;

        public string GetParentSwitchId()
        {
            return ParentSwitchId;
        }

        public void SetParentSwitchId(string switchId)
        {
            ParentSwitchId = switchId;
        }
    }
}
