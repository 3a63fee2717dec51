// Stand-in for DOTween: a tween of one Vector3 or Quaternion value through a getter and a setter.
using System;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Vector tweens lerp (unclamped) from the value read at startup to the end value; euler tweens
    /// take the shortest way per axis; quaternion tweens slerp.
    /// </summary>
    public sealed class Tweener : Tween
    {
        private readonly Func<Vector3> getVector;
        private readonly Action<Vector3> setVector;
        private readonly Func<Quaternion> getRotation;
        private readonly Action<Quaternion> setRotation;
        private readonly bool euler;
        private Vector3 startVector;
        private Vector3 endVector;
        private Quaternion startRotation;
        private Quaternion endRotation;

        internal Tweener(object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue,
            float duration, bool euler = false) : base(target, duration)
        {
            getVector = getter;
            setVector = setter;
            endVector = endValue;
            this.euler = euler;
        }

        internal Tweener(object target, Func<Quaternion> getter, Action<Quaternion> setter, Quaternion endValue,
            float duration) : base(target, duration)
        {
            getRotation = getter;
            setRotation = setter;
            endRotation = endValue;
        }

        protected override void Startup()
        {
            if (getRotation != null)
            {
                startRotation = getRotation();
                return;
            }
            startVector = getVector();
            if (euler)
            {
                endVector = startVector + new Vector3(Mathf.DeltaAngle(startVector.x, endVector.x),
                    Mathf.DeltaAngle(startVector.y, endVector.y), Mathf.DeltaAngle(startVector.z, endVector.z));
            }
        }

        protected override void Apply(float position)
        {
            if (setRotation != null)
            {
                setRotation(Quaternion.Slerp(startRotation, endRotation, position));
            }
            else
            {
                setVector(Vector3.LerpUnclamped(startVector, endVector, position));
            }
        }
    }
}
