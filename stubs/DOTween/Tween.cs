// Stand-in for DOTween: a tween, a sequence of tweens, and the list that plays them each frame.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    /// <summary>Something played over scaled time: a Tweener or a Sequence.</summary>
    public abstract class Tween
    {
        internal float delay;
        internal bool done;

        /// <summary>Plays dt seconds (the delay first); returns the time left over once finished.</summary>
        internal float Advance(float dt)
        {
            if (done) return dt;
            if (delay > 0)
            {
                float d = Math.Min(delay, dt);
                delay -= d;
                dt -= d;
                if (delay > 0) return 0;
            }
            return Run(dt);
        }

        protected abstract float Run(float dt);
    }

    /// <summary>Moves one value linearly from where it is when it starts to its end value.</summary>
    public class Tweener : Tween
    {
        readonly UnityEngine.Object target;     // null for an interval
        readonly float duration;
        readonly Func<Action<float>> begin;     // captures the start value, returns the setter for 0..1
        Action<float> apply;
        float elapsed;

        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
        }

        protected override float Run(float dt)
        {
            // A destroyed target (Unity's null rule) stops the tween.
            if (begin != null && target == null) { done = true; return dt; }
            if (apply == null && begin != null) apply = begin();
            float used = Math.Min(duration - elapsed, dt);
            elapsed += used;
            apply?.Invoke(duration > 0 ? elapsed / duration : 1f);
            if (elapsed < duration) return 0;
            done = true;
            return dt - used;
        }
    }

    /// <summary>Plays its tweens and intervals one after another.</summary>
    public class Sequence : Tween
    {
        readonly List<Tween> items = new List<Tween>();
        int index;

        public Sequence Append(Tween t)
        {
            DOTween.active.Remove(t);
            items.Add(t);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            items.Add(new Tweener(null, interval, null));
            return this;
        }

        protected override float Run(float dt)
        {
            while (index < items.Count)
            {
                dt = items[index].Advance(dt);
                if (!items[index].done) return 0;
                index++;
            }
            done = true;
            return dt;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();

        static DOTween()
        {
            UnityHost.Engine.AfterLateUpdate += Update;
            UnityHost.Engine.Resetting += active.Clear;
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        internal static T Add<T>(T t) where T : Tween
        {
            active.Add(t);
            return t;
        }

        static void Update()
        {
            float dt = UnityEngine.Time.deltaTime;
            foreach (Tween t in active.ToArray())
                t.Advance(dt);
            active.RemoveAll(t => t.done);
        }
    }
}
