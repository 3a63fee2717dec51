/*
 * Creates DOTween move and rotate tweens for a Rigidbody or a Transform and passes each through
 * one Setup step that sets its ease, start delay and completion callback, after which the tween
 * plays by itself. ClearTweens kills tweens by their target, so it must get the same Rigidbody or
 * Transform the tween was made for, not its GameObject.
 */
using DG.Tweening;
using UnityEngine;

namespace Utility
{
    /// <summary>
    /// Starts and clears the DOTween moves and turns of rigidbodies and transforms.
    /// </summary>
    public static class TweenManager
    {
        public static void ClearTweens(Object target)
        {
            // This kills without completing, so the object stays where the tween left it and
            // onComplete is not called.
            DOTween.Kill(target);
        }

        public static void DoMove(Rigidbody target, Vector3 position, float time, TweenCallback onComplete, float delay, Ease ease)
        {
            Setup(target.DOMove(position, time), onComplete, delay, ease);
        }

        public static void DoMove(Transform target, Vector3 position, float time, TweenCallback onComplete, float delay, Ease ease)
        {
            Setup(target.DOMove(position, time), onComplete, delay, ease);
        }

        public static void DoRotate(Rigidbody target, Vector3 rotation, float time, TweenCallback onComplete, float delay, Ease ease = Ease.OutQuad)
        {
            Setup(target.DORotate(rotation, time), onComplete, delay, ease);
        }

        public static void DoRotate(Transform target, Vector3 rotation, float time, TweenCallback onComplete, float delay, Ease ease = Ease.OutQuad)
        {
            Setup(target.DORotate(rotation, time), onComplete, delay, ease);
        }

        private static void Setup(Tween tween, TweenCallback onComplete, float delay, Ease ease)
        {
            tween.SetEase(ease).SetDelay(delay).OnComplete(onComplete);
        }
    }
}
