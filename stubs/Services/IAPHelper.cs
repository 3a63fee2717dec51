// Stand-in for the in-app purchase helper: no billing service is reached here, so the purchase flag always answers unpaid.
using System;
using UnityEngine;

namespace SimpleJSON
{
    /// <summary>
    /// Only a test's own call to <see cref="SetPurchasedForTest"/> can mark the purchase as paid.
    /// </summary>
    public class IAPHelper : MonoBehaviour
    {
        private static bool _purchased;

        public static IAPHelper inst { get; private set; }
        public event Action<bool> OnIAPFlag;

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
            OnIAPFlag?.Invoke(_purchased);
        }

        public static void SetPurchasedForTest(bool purchased)
        {
            _purchased = purchased;
        }
    }
}
