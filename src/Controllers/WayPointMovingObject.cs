/*
 * Starts an object along a waypoint chain. On Start, if FirstWayPoint is set, it builds
 * MoveProperties from that point, the object's current position and an in-out quadratic ease, and
 * hands them to the level's WayPointController. SetArriveWayPoint records each reached point and
 * raises OnArriveWayPoint with it.
 */
using System;
using DG.Tweening;
using Models.MovementObjects;
using UnityEngine;

namespace Controllers
{
    /// <summary>
    /// An object that travels along a waypoint chain from FirstWayPoint at Speed units a second, moved by the
    /// level's waypoint controller.
    /// </summary>
    public class WayPointMovingObject : MonoBehaviour
    {
        public float Speed;
        public WayPoint FirstWayPoint;
        public Action<WayPoint> OnArriveWayPoint;

        public Rigidbody CachedRigidbody { get; private set; }
        public Transform CachedTransform { get; private set; }
        public WayPoint LastArrivedWayPoint { get; private set; }

        private void Awake()
        {
            CachedTransform = transform;
            // Null when the object has no Rigidbody.
            CachedRigidbody = GetComponent<Rigidbody>();
        }

        private void Start()
        {
            // Without a first point no move is started.
            if (FirstWayPoint != null)
            {
                var moveProperties = new MoveProperties { MovingObject = this };
                moveProperties.SetData(FirstWayPoint, CachedTransform.position, Ease.InOutQuad);
                GameManager.Instance.DataManager.MainGameLogic.LevelManager.WayPointController.MoveTo(moveProperties);
            }
        }

        public void SetArriveWayPoint(WayPoint point)
        {
            // Stored before the callback so handlers already see the new point.
            LastArrivedWayPoint = point;
            OnArriveWayPoint?.Invoke(point);
        }
    }
}
