// Stand-in for the in-app purchase helper: no billing service is reached here, so nothing is ever purchased.
using UnityEngine;

namespace SimpleJSON
{
    /// <summary>
    /// Asked for the purchase flag, it answers unpaid: no purchase can be made here.
    /// </summary>
    public class IAPHelper : MonoBehaviour
    {
        public static IAPHelper inst { get; private set; }

        public static void Create()
        {
            if (inst != null)
            {
                return;
            }
            var holder = new GameObject("IAPHelper");
            inst = holder.AddComponent<IAPHelper>();
            DontDestroyOnLoad(holder);
        }

        public void Request_IAPFlag()
        {
            Debug.Log("IAP: not purchased");
        }
    }
}
