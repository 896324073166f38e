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

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetRelative<T>(this T t) where T : Tween
        {
            t.relative = true;
            return t;
        }
    }

    public static class TweenExtensions
    {
        // Play, Pause and Kill on a null tween do nothing, as in DOTween.
        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && t.active && !t.complete) t.playing = true;
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null && t.active) t.playing = false;
            return t;
        }

        // complete: first jump to the end (running OnComplete).
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active) return;
            if (complete && !t.complete && t.loops >= 0) t.Finish();
            t.Stop();
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// This stub ignores SetRelative on a scale tween, because the start step never reads
        /// relative, unlike DOTween, which then adds endValue to the starting scale.
        /// </summary>
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return DOTween.Add(new Tweener(target, duration, () => start = target.localScale,
                t => target.localScale = start + (endValue - start) * t));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration) { return target.DOScale(new Vector3(endValue, endValue, endValue), duration); }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero, change = Vector3.zero;
            Tweener tween = null;
            tween = new Tweener(target, duration, () => { start = target.position; change = tween.relative ? endValue : endValue - start; },
                t => target.position = start + change * t);
            return DOTween.Add(tween);
        }

        // Fast: each angle turns the shortest way to its end value; FastBeyond360: by the whole difference, past 360
        // degrees too; relative: by the end value.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            Vector3 start = Vector3.zero, change = Vector3.zero;
            Tweener tween = null;
            tween = new Tweener(target, duration, () =>
            {
                start = target.eulerAngles;
                change = tween.relative ? endValue : mode == RotateMode.FastBeyond360 ? endValue - start : new Vector3(Turn(start.x, endValue.x), Turn(start.y, endValue.y), Turn(start.z, endValue.z));
            }, t => target.rotation = Quaternion.Euler(start + change * t));
            return DOTween.Add(tween);
        }

        static float Turn(float from, float to)
        {
            float d = ((to - from) % 360f + 540f) % 360f - 180f;
            return d == -180f && to > from ? 180f : d;
        }

        // Shakes round the start position: a new offset within strength, in any direction (fading to none with fadeOut)
        // vibrato times a second, and back at the start at the end.
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato, float randomness, bool snapping, bool fadeOut)
        {
            // This stub ignores randomness and moves to a fresh random offset each time, unlike
            // DOTween, which uses randomness (0 to 180) to limit how far each shake's direction
            // may turn from the last.
            Vector3 start = Vector3.zero, offset = Vector3.zero;
            int shake = -1;
            return DOTween.Add(new Tweener(target, duration, () => start = target.position, t =>
            {
                int now = (int)(t * duration * vibrato);
                if (now != shake)
                {
                    shake = now;
                    float f = fadeOut ? 1f - t : 1f;
                    offset = new Vector3(Random.Range(-strength.x, strength.x), Random.Range(-strength.y, strength.y), Random.Range(-strength.z, strength.z)) * f;
                    if (snapping) offset = new Vector3(Mathf.Round(offset.x), Mathf.Round(offset.y), Mathf.Round(offset.z));
                }
                target.position = t >= 1f ? start : start + offset;
            }).SetEase(Ease.Linear));
        }

        public static void DOKill(this Component target) { DOTween.KillTweensOf(target); }
    }
}
