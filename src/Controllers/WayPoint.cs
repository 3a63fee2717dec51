using UnityEngine;

namespace Controllers
{
    /// <summary>
    /// A point of a waypoint chain: what happens on arrival and which point comes next.
    /// </summary>
    public class WayPoint : MonoBehaviour
    {
        public WayPointController.WayPointCompleteAction CompleteAction;
        public float Delay;
        public WayPoint NextPoint;
        public Vector3 RotateTo;
        public float RotateTime;

        public Transform CachedTransform { get; private set; }

        private void Awake()
        {
            CachedTransform = transform;
        }
    }
}
