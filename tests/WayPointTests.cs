/*
 * Builds waypoint chains in code, attaches a mover to a game object and lets the running level
 * move it. The tests check arrivals, pauses, turns and final positions. xUnit creates a fresh
 * instance for every test, so the constructor starts the level anew for each one.
 */
using System.Collections.Generic;
using Controllers;
using DG.Tweening;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Movers placed as a scene would, in the started level, whose waypoint controller moves them.
    /// </summary>
    public class WayPointTests : SceneTest
    {
        public WayPointTests() => StartGameInLevel();

        private static WayPoint Point(string name, Vector3 position, WayPointController.WayPointCompleteAction action, WayPoint next)
        {
            var point = Add<WayPoint>(name);
            point.transform.position = position;
            point.CompleteAction = action;
            point.NextPoint = next;
            return point;
        }

        private static WayPointMovingObject Mover(WayPoint first, GameObject go)
        {
            var mover = go.AddComponent<WayPointMovingObject>();
            // At speed 10 a 10-unit leg takes one second, which sets the timings below.
            mover.Speed = 10f;
            mover.FirstWayPoint = first;
            return mover;
        }

        [Fact]
        public void TheObjectPassesNoneWaitsAtWaitTurnsAtRotateAndStopsAtTheLastPoint()
        {
            // Points are built last-first so each one can name its successor. The route runs from
            // the origin to None (10, 0, 0), then Wait (10, 0, 10), then Rotate (0, 0, 10).
            var rotate = Point("Rotate", new Vector3(0f, 0f, 10f), WayPointController.WayPointCompleteAction.Rotate, null);
            rotate.RotateTo = new Vector3(0f, 90f, 0f);
            rotate.RotateTime = 0.5f;
            var wait = Point("Wait", new Vector3(10f, 0f, 10f), WayPointController.WayPointCompleteAction.Wait, rotate);
            wait.Delay = 1f;
            var none = Point("None", new Vector3(10f, 0f, 0f), WayPointController.WayPointCompleteAction.None, wait);
            var mover = Mover(none, new GameObject("Mover"));
            var arrived = new List<WayPoint>();
            mover.OnArriveWayPoint = arrived.Add;

            // 1 s to None, 1 s on to Wait, 1 s there, 1 s to Rotate, then 0.5 s turning.
            Run(2.2f);
            Assert.Equal(new[] { none, wait }, arrived);
            AssertNear(wait.transform.position, mover.transform.position);
            // The wait runs from 2 s to 3 s, so at 2.8 s the mover is still there.
            Run(0.6f);
            AssertNear(wait.transform.position, mover.transform.position);
            // At 4.2 s the mover stands at Rotate but is still turning, so that arrival has not
            // been reported yet.
            Run(1.4f);
            AssertNear(rotate.transform.position, mover.transform.position);
            Assert.Equal(2, arrived.Count);
            Run(3f);
            Assert.Equal(new[] { none, wait, rotate }, arrived);
            AssertNear(rotate.transform.position, mover.transform.position);
            AssertNear(rotate.RotateTo, mover.transform.eulerAngles);
        }

        [Fact]
        public void WithARigidbodyTheObjectIsTweenedThroughIt()
        {
            var point = Point("End", new Vector3(0f, 0f, 10f), WayPointController.WayPointCompleteAction.None, null);
            var go = new GameObject("Boat");
            var body = go.AddComponent<Rigidbody>();
            var mover = Mover(point, go);

            Run(0.5f);
            // A Kill result of 0 shows that no tween targets the transform while the Rigidbody
            // moves along the path.
            Assert.Equal(0, DOTween.Kill(mover.transform));
            Run(1f);
            Assert.Same(point, mover.LastArrivedWayPoint);
            AssertNear(point.transform.position, body.position);
        }
    }
}
