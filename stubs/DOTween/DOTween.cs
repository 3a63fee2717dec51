// Stand-in for DOTween: the static entry point, the global tween list and its hidden updater.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// The first tween creates a "[DOTween]" game object (again if it was destroyed) whose Update
    /// advances every top-level tween by Time.deltaTime.
    /// </summary>
    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static GameObject updater;

        public static Sequence Sequence() => new Sequence();

        public static int Kill(object target, bool complete = false) => KillWhere(target, true, complete);

        internal static void Add(Tween tween)
        {
            if (updater == null)
            {
                updater = new GameObject("[DOTween]");
                updater.AddComponent<DOTweenComponent>();
                UnityEngine.Object.DontDestroyOnLoad(updater);
            }
            tweens.Add(tween);
        }

        internal static void Remove(Tween tween) => tweens.Remove(tween);

        // Iterates over a copy: OnComplete callbacks may create or kill tweens.
        internal static void Step(float dt)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.IsActive())
                {
                    tween.Update(dt);
                }
            }
            tweens.RemoveAll(t => !t.IsActive());
        }

        private static int KillWhere(object target, bool byTarget, bool complete)
        {
            int count = 0;
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.IsActive() && (!byTarget || ReferenceEquals(tween.target, target)))
                {
                    tween.Kill(complete);
                    count++;
                }
            }
            tweens.RemoveAll(t => !t.IsActive());
            return count;
        }

        private sealed class DOTweenComponent : MonoBehaviour
        {
            private void Update() => Step(Time.deltaTime);
        }
    }
}
