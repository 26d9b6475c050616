// Stand-in for DOTween: the shortcuts and settings the game calls (DOMove, DOMoveX/Y, DOScale, DOFade, SetDelay).
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// snapping is ignored in this stub, as in DOMoveX and DOMoveY; in DOTween, true rounds the
        /// tweened values to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Make(target, duration, () =>
            {
                Vector3 from = target.position;
                return k => target.position = from + (endValue - from) * k;
            });
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Make(target, duration, () =>
            {
                float from = target.position.x;
                return k => { Vector3 p = target.position; target.position = new Vector3(from + (endValue - from) * k, p.y, p.z); };
            });
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Make(target, duration, () =>
            {
                float from = target.position.y;
                return k => { Vector3 p = target.position; target.position = new Vector3(p.x, from + (endValue - from) * k, p.z); };
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Make(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return k => target.localScale = from + (endValue - from) * k;
            });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Make(target, duration, () =>
            {
                float from = target.color.a;
                return k => { Color c = target.color; target.color = new Color(c.r, c.g, c.b, from + (endValue - from) * k); };
            });
        }

        /// <summary>
        /// Every tween here runs linearly, while DOTween's default ease is OutQuad.
        /// </summary>
        static Tweener Make(Object target, float duration, System.Func<System.Action<float>> begin)
        {
            return DOTween.Add(new Tweener(target, duration, begin));
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>Waits this many seconds of scaled time before starting.</summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }
    }
}
