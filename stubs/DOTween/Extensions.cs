// Stand-in for DOTween's extension methods: the settings (TweenSettingsExtensions), the controls (TweenExtensions)
// and the shortcut tweens on engine objects (ShortcutExtensions).
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease == Ease.Unset ? Ease.OutQuad : ease;
            return t;
        }

        // loops -1: for ever.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops < 0 ? -1 : loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            if (t.active && !t.complete) t.playing = true;
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t.active) t.playing = false;
            return t;
        }

        // complete: first jump to the end (running OnComplete).
        public static void Kill(this Tween t, bool complete = false)
        {
            if (!t.active) return;
            if (complete && !t.complete && t.loops >= 0) t.Finish();
            t.Stop();
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return DOTween.Add(new Tweener(target, duration, () => start = target.localScale,
                t => target.localScale = start + (endValue - start) * t));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration) { return target.DOScale(new Vector3(endValue, endValue, endValue), duration); }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return DOTween.Add(new Tweener(target, duration, () => start = target.position, t => target.position = start + (endValue - start) * t));
        }

        // The Euler angles turn by the whole difference, past 360 degrees too (FastBeyond360).
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            Vector3 start = Vector3.zero;
            return DOTween.Add(new Tweener(target, duration, () => start = target.eulerAngles, t => target.rotation = Quaternion.Euler(start + (endValue - start) * t)));
        }

        public static void DOKill(this Component target) { DOTween.KillTweensOf(target); }
    }
}
