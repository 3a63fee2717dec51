// Stand-in for DOTween: the base tween with delay, loops, easing, completion and killing.
using System;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// A timed animation. Top-level tweens are advanced by DOTween's updater; tweens nested in a
    /// Sequence are driven by the sequence's time instead.
    /// </summary>
    public abstract class Tween
    {
        public object target;
        public float duration;
        public float delay;
        public Ease ease = Ease.OutQuad;
        public int loops = 1;
        public LoopType loopType;
        public float elapsed;
        public TweenCallback onComplete;

        internal Sequence parent;
        internal bool started;
        private bool active = true;
        private bool completed;

        protected Tween(object target, float duration)
        {
            this.target = target;
            this.duration = duration;
            DOTween.Add(this);
        }

        // Delay plus all loops (one loop when infinite), as laid out inside a sequence.
        internal float Span => delay + duration * Math.Max(loops, 1);

        public bool IsActive() => active;

        public void Kill(bool complete = false)
        {
            if (!active)
            {
                return;
            }
            if (complete && !completed)
            {
                Goto(float.PositiveInfinity);
            }
            Deactivate();
        }

        internal void Update(float dt) => Goto(elapsed + dt);

        // Moves to the given time (delay included) and applies the value there.
        internal void Goto(float time)
        {
            if (!active)
            {
                return;
            }
            if (target is UnityEngine.Object o && o == null)
            {
                Deactivate();
                return;
            }
            elapsed = time;
            float t = time - delay;
            if (t < 0f && !started)
            {
                return;
            }
            if (!started)
            {
                started = true;
                Startup();
            }
            t = Math.Max(t, 0f);
            // The small margin lets frame times summed in float (0.01 x 40 < 0.4) still end on time.
            bool done = duration <= 0f || float.IsPositiveInfinity(t) || (loops >= 0 && t >= duration * loops - 1e-4f);
            int loop = done ? Math.Max(loops, 1) - 1 : (int)(t / duration);
            float p = done ? 1f : (t - loop * duration) / duration;
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                p = 1f - p;
            }
            Apply(Evaluate(ease, p));
            if (!done)
            {
                completed = false;
            }
            else if (!completed)
            {
                completed = true;
                if (parent == null)
                {
                    Deactivate();
                }
                onComplete?.Invoke();
            }
        }

        internal virtual void Deactivate() => active = false;

        // Captures the start values; called once, when the tween first plays after its delay.
        protected abstract void Startup();

        // Applies the value at an eased position (0 = start, 1 = end).
        protected abstract void Apply(float position);

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - Mathf.Pow(2f - 2f * t, 2f) / 2f;
                case Ease.InOutQuart: return t < 0.5f ? 8f * Mathf.Pow(t, 4f) : 1f - Mathf.Pow(2f - 2f * t, 4f) / 2f;
                default: return 1f - (1f - t) * (1f - t);
            }
        }
    }
}
