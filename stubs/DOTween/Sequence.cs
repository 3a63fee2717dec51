// Stand-in for DOTween: a tween that plays other tweens laid out on its own timeline.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    /// <summary>
    /// Nested tweens leave the global update list; each gets the sequence time minus its start
    /// position, clamped to its span, and starts when the sequence time first reaches its start.
    /// </summary>
    public sealed class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> children = new List<KeyValuePair<float, Tween>>();
        private float lastStart;

        internal Sequence() : base(null, 0f)
        {
            ease = Ease.Linear;
        }

        public Sequence Append(Tween tween) => Insert(duration, tween);

        public Sequence Join(Tween tween) => Insert(lastStart, tween);

        public Sequence Insert(float atPosition, Tween tween)
        {
            DOTween.Remove(tween);
            tween.parent = this;
            children.Add(new KeyValuePair<float, Tween>(atPosition, tween));
            lastStart = atPosition;
            duration = Math.Max(duration, atPosition + tween.Span);
            return this;
        }

        protected override void Startup()
        {
        }

        protected override void Apply(float position)
        {
            float time = position * duration;
            foreach (KeyValuePair<float, Tween> child in children)
            {
                float local = time - child.Key;
                if (local >= 0f || child.Value.started)
                {
                    child.Value.Goto(Math.Clamp(local, 0f, child.Value.Span));
                }
            }
        }

        internal override void Deactivate()
        {
            base.Deactivate();
            foreach (KeyValuePair<float, Tween> child in children)
            {
                child.Value.Deactivate();
            }
        }
    }
}
