/*
 * Moves an object along a linked chain of waypoints using tweens. MoveTo tweens the object to the
 * current target point and calls OnMoveComplete when it gets there. That method applies the
 * point's CompleteAction: go straight on, wait the point's Delay, or first rotate to RotateTo. It
 * then calls SetArriveWayPoint and, if NextPoint exists, points the same MoveProperties object at
 * it and calls MoveTo again. The chain ends at a point with no NextPoint.
 */
using DG.Tweening;
using Models.MovementObjects;
using Utility;
using UnityEngine;

namespace Controllers
{
    public class WayPointController : MonoBehaviour
    {
        public enum WayPointCompleteAction
        {
            None,
            Wait,
            Rotate
        }

        public void MoveTo(MoveProperties moveProperties, float delay = 0.0f)
        {
            // A Rigidbody is tweened when the object has one, and the transform otherwise.
            // Existing tweens are cleared first so that two moves never fight over the same
            // object.
            if (moveProperties.MovingObject.CachedRigidbody != null)
            {
                TweenManager.ClearTweens(moveProperties.MovingObject.CachedRigidbody);
                TweenManager.DoMove(moveProperties.MovingObject.CachedRigidbody, moveProperties.MoveToPoint.CachedTransform.position, moveProperties.GetRemainTime(), 
                    () => { OnMoveComplete(moveProperties); }, delay, moveProperties.Ease);
            }
            else
            {
                TweenManager.ClearTweens(moveProperties.MovingObject.CachedTransform);
                TweenManager.DoMove(moveProperties.MovingObject.CachedTransform, moveProperties.MoveToPoint.CachedTransform.position, moveProperties.GetRemainTime(), 
                    () => { OnMoveComplete(moveProperties); }, delay, moveProperties.Ease);
            }
        }

        private void OnMoveComplete(MoveProperties moveProperties)
        {
            switch (moveProperties.MoveToPoint.CompleteAction)
            {
                case WayPointCompleteAction.None:
                    MoveToNextWayPointIfExist(moveProperties);
                    break;
                case WayPointCompleteAction.Wait:
                    MoveToNextWayPointIfExist(moveProperties, moveProperties.MoveToPoint.Delay);
                    break;
                case WayPointCompleteAction.Rotate:
                    RotateObjectAndMoveToNextPointIfExist(moveProperties);
                    break;
            }
        }

        private void MoveToNextWayPointIfExist(MoveProperties moveProperties, float delay = 0.0f)
        {
            moveProperties.MovingObject.SetArriveWayPoint(moveProperties.MoveToPoint);
            if (moveProperties.MoveToPoint != null && moveProperties.MoveToPoint.NextPoint != null)
            {
                // Resets the move data to start from the object's current position, with InOutQuad
                // easing, for every leg after the first.
                moveProperties.SetData(moveProperties.MoveToPoint.NextPoint, moveProperties.MovingObject.CachedTransform.position, Ease.InOutQuad);
                MoveTo(moveProperties, delay);
            }
        }

        private void RotateObjectAndMoveToNextPointIfExist(MoveProperties moveProperties)
        {
            if (moveProperties.MovingObject.CachedRigidbody != null)
            {
                // After the rotation finishes, the next leg starts with no extra delay, even if
                // the point has a Delay.
                TweenManager.DoRotate(moveProperties.MovingObject.CachedRigidbody,
                    moveProperties.MoveToPoint.RotateTo, moveProperties.MoveToPoint.RotateTime,
                    () => { MoveToNextWayPointIfExist(moveProperties); }, 0.0f);
            }
            else
            {
                TweenManager.DoRotate(moveProperties.MovingObject.CachedTransform,
                    moveProperties.MoveToPoint.RotateTo, moveProperties.MoveToPoint.RotateTime,
                    () => { MoveToNextWayPointIfExist(moveProperties); }, 0.0f);
            }
        }
    }
}
