// Stand-in for DOTween: the DO* shortcuts that tween Transform and Rigidbody values.
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Unlike DOTween, these shortcuts have no optional snapping argument, and the rotations have
    /// no RotateMode argument.
    /// </summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) =>
            new Tweener(t, () => t.position, v => t.position = v, endValue, duration);

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration) =>
            new Tweener(t, () => t.localPosition, v => t.localPosition = v, endValue, duration);

        public static Tweener DOLocalMoveZ(this Transform t, float endValue, float duration) =>
            new Tweener(t, () => t.localPosition, v =>
            {
                Vector3 p = t.localPosition;
                p.z = v.z;
                t.localPosition = p;
            }, new Vector3(0f, 0f, endValue), duration);

        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration) =>
            new Tweener(t, () => t.eulerAngles, v => t.eulerAngles = v, endValue, duration, true);

        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration) =>
            new Tweener(t, () => t.localEulerAngles, v => t.localEulerAngles = v, endValue, duration, true);

        public static Tweener DOLocalRotateQuaternion(this Transform t, Quaternion endValue, float duration) =>
            new Tweener(t, () => t.localRotation, q => t.localRotation = q, endValue, duration);

        public static Tweener DOMove(this Rigidbody rb, Vector3 endValue, float duration) =>
            new Tweener(rb, () => rb.position, rb.MovePosition, endValue, duration);

        public static Tweener DORotate(this Rigidbody rb, Vector3 endValue, float duration) =>
            new Tweener(rb, () => rb.rotation.eulerAngles, v => rb.MoveRotation(Quaternion.Euler(v)), endValue,
                duration, true);
    }
}
