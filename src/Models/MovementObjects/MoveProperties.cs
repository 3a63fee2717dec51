using Controllers;
using DG.Tweening;
using UnityEngine;

namespace Models.MovementObjects
{
    /// <summary>
    /// The current leg of a waypoint movement: what moves, to which point, from where and with which ease.
    /// </summary>
    public class MoveProperties
    {
        public WayPointMovingObject MovingObject;
        public WayPoint MoveToPoint;
        public Vector3 FromPosition;
        public Ease Ease;

        public float GetRemainTime()
        {
            return Vector3.Distance(MovingObject.CachedTransform.position, MoveToPoint.CachedTransform.position) / MovingObject.Speed;
        }

        public void SetData(WayPoint point, Vector3 fromPosition, Ease ease)
        {
            MoveToPoint = point;
            FromPosition = fromPosition;
            Ease = ease;
        }
    }
}
