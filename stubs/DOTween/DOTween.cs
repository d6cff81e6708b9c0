// Stand-in for DOTween (DG.Tweening), written from its callers: tweens advanced frame by frame by a hidden object's Update.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// This stub has only these two eases, where DOTween offers many more, such as OutQuad and the
    /// Elastic and Bounce families.
    /// </summary>
    public enum Ease { Linear, InOutSine }

    /// <summary>
    /// DOTween also has LoopType.Incremental, which this stub lacks.
    /// </summary>
    public enum LoopType { Restart, Yoyo }

    public class Tween
    {
        internal object target, id;
        internal float delay, duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool unscaled, relative, started, killed;
        /// <summary>
        /// A tween given no SetEase runs Linear here, as Linear is the first enum value, while
        /// DOTween's default ease is OutQuad.
        /// </summary>
        internal Ease ease;
        internal AnimationCurve curve;
        internal Action onUpdate, onComplete;

        internal float Span { get { return delay + duration * Math.Max(loops, 1); } }

        internal virtual void Begin() { }

        internal virtual void Apply(float position) { }

        internal float Eased(float position)
        {
            float t = duration > 0 ? position / duration : 1;
            return curve != null ? curve.Evaluate(t) : ease == Ease.InOutSine ? -((float)Math.Cos(Math.PI * t) - 1) / 2 : t;
        }

        internal void Goto(float at)
        {
            if (!started)
            {
                started = true;
                Begin();
            }
            int loop = duration > 0 ? (int)(at / duration) : 0;
            float position = at - loop * duration;
            if (loops > 0 && at >= duration * loops)
            {
                loop = loops - 1;
                position = duration;
            }
            Apply(loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - position : position);
        }

        internal bool Step()
        {
            elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            if (elapsed < delay)
            {
                return false;
            }
            Goto(elapsed - delay);
            onUpdate?.Invoke();
            if (loops > 0 && elapsed - delay >= duration * loops)
            {
                onComplete?.Invoke();
                return true;
            }
            return false;
        }
    }

    public class Tweener : Tween
    {
    }

    class ValueTweener<T> : Tweener
    {
        internal Func<T> getter;
        internal Action<T> setter;
        internal Func<T, T, float, T> lerp;
        internal Func<T, T, T> add;
        internal T end, from, to;

        internal override void Begin()
        {
            from = getter();
            to = relative ? add(from, end) : end;
        }

        internal override void Apply(float position) { setter(lerp(from, to, Eased(position))); }
    }

    public class Sequence : Tween
    {
        readonly List<Tween> children = new List<Tween>();
        readonly List<float> offsets = new List<float>();
        float last;

        public Sequence Append(Tween t)
        {
            DOTween.runner.tweens.Remove(t);
            offsets.Add(duration);
            children.Add(t);
            duration += t.Span;
            return this;
        }

        internal override void Apply(float position)
        {
            bool forward = position >= last;
            float low = Math.Min(last, position), high = Math.Max(last, position);
            for (int k = 0; k < children.Count; k++)
            {
                int i = forward ? k : children.Count - 1 - k;
                Tween child = children[i];
                if (offsets[i] + child.Span >= low && offsets[i] <= high)
                {
                    child.Goto(Mathf.Clamp(position - offsets[i] - child.delay, 0, child.duration * Math.Max(child.loops, 1)));
                }
            }
            last = position;
        }
    }

    public class DOTweenComponent : MonoBehaviour
    {
        internal readonly List<Tween> tweens = new List<Tween>();

        void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.killed && t.Step())
                {
                    tweens.Remove(t);
                }
            }
        }
    }

    public static class DOTween
    {
        static DOTweenComponent component;

        internal static DOTweenComponent runner
        {
            get
            {
                if (component == null)
                {
                    var go = new GameObject("[DOTween]");
                    UnityEngine.Object.DontDestroyOnLoad(go);
                    component = go.AddComponent<DOTweenComponent>();
                }
                return component;
            }
        }

        internal static T Add<T>(T t) where T : Tween
        {
            runner.tweens.Add(t);
            return t;
        }

        internal static Tweener To<T>(object target, Func<T> getter, Action<T> setter, T end, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            return Add(new ValueTweener<T> { target = target, getter = getter, setter = setter, end = end, duration = duration, lerp = lerp, add = add });
        }

        internal static Tweener To(object target, Func<float> getter, Action<float> setter, float end, float duration)
        {
            return To(target, getter, setter, end, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);
        }

        internal static Tweener To(object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 end, float duration)
        {
            return To(target, getter, setter, end, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);
        }

        internal static Tweener To(object target, Func<Color> getter, Action<Color> setter, Color end, float duration)
        {
            return To(target, getter, setter, end, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);
        }

        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            return To(null, getter, setter, endValue, duration);
        }

        public static Sequence Sequence() { return Add(new Sequence()); }

        /// <summary>
        /// Kill here returns nothing and takes no complete flag, unlike DOTween's Kill(targetOrId,
        /// complete), which returns the number of tweens killed.
        /// </summary>
        public static void Kill(object targetOrId)
        {
            foreach (Tween t in runner.tweens.ToArray())
            {
                if (Equals(t.target, targetOrId) || Equals(t.id, targetOrId))
                {
                    t.killed = true;
                    runner.tweens.Remove(t);
                }
            }
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, Action callback, bool ignoreTimeScale = true)
        {
            return DOTween.Add(new Tween { duration = delay, unscaled = ignoreTimeScale, onComplete = callback });
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }

        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : Math.Max(loops, -1); return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loopType = loopType; return t.SetLoops(loops); }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }

        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.relative = isRelative; return t; }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; t.curve = null; return t; }

        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween { t.curve = animCurve; return t; }

        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }

        public static T OnUpdate<T>(this T t, Action action) where T : Tween { t.onUpdate = action; return t; }

        public static T OnComplete<T>(this T t, Action action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return DOTween.To(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.fillAmount, f => target.fillAmount = f, endValue, duration);
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return DOTween.To(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return DOTween.To(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOColor(this Light target, Color endValue, float duration)
        {
            return DOTween.To(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.alpha, a => target.alpha = a, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        /// <summary>
        /// The stub lerps each Euler component, so going from 350 to 10 degrees swings back through
        /// 180. DOTween's default rotate mode takes the short way, 20 degrees forward.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration);
        }

        public static Tweener DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, () => target.anchoredPosition3D, v => target.anchoredPosition3D = v, endValue, duration);
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
        {
            return DOTween.To(target, () => (Vector3)target.sizeDelta, v => target.sizeDelta = v, endValue, duration);
        }

        public static void DOKill(this Component target) { DOTween.Kill(target); }
    }
}
