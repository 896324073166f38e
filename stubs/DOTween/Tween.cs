// Stand-in for DOTween's Tween and Tweener: a timed change of one value, with ease, loops, pause and completion.
using System;

namespace DG.Tweening
{
    public enum Ease { Unset, Linear, InSine, OutQuad, InOutCirc }
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum RotateMode { Fast, FastBeyond360 }
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal object target;
        internal float duration, elapsed;
        internal int loops = 1, createdFrame;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool autoKill = true, playing = true, active = true, started, complete;
        internal TweenCallback onComplete;

        internal abstract void Startup();
        internal abstract void Apply(float eased);

        // Advances the clock after the delay: each loop runs from 0 to 1 (Yoyo loops alternate back from 1 to 0;
        // Incremental loops go on from where the last one ended).
        internal void Step(float dt)
        {
            if (delay > 0f && (delay -= dt) > 0f) return;
            if (delay < 0f) { dt = -delay; delay = 0f; }
            if (!started) { started = true; Startup(); }
            elapsed += dt;
            if (loops >= 0 && (duration <= 0f || elapsed >= duration * loops - 1e-5f))
            {
                Finish();
                return;
            }
            if (duration <= 0f) { Apply(1f); return; }
            int cycle = (int)(elapsed / duration);
            float local = (elapsed - cycle * duration) / duration;
            if (loopType == LoopType.Yoyo && cycle % 2 == 1) local = 1f - local;
            Apply((loopType == LoopType.Incremental ? cycle : 0) + Evaluate(ease, local));
        }

        // The last value (the start again after an even number of Yoyo loops), then OnComplete and, with autoKill, the end.
        internal void Finish()
        {
            if (!started) { started = true; Startup(); }
            bool back = loopType == LoopType.Yoyo && loops > 0 && loops % 2 == 0;
            Apply(loopType == LoopType.Incremental ? loops : back ? 0f : 1f);
            complete = true;
            playing = false;
            onComplete?.Invoke();
            if (autoKill) Stop();
        }

        internal void Stop()
        {
            active = false;
            DOTween.Remove(this);
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.InOutCirc:
                    return t < 0.5f ? (1f - (float)Math.Sqrt(1f - 4f * t * t)) / 2f
                                    : ((float)Math.Sqrt(1f - (2f * t - 2f) * (2f * t - 2f)) + 1f) / 2f;
                default: return t * (2f - t); // OutQuad, DOTween's default
            }
        }

        // Seconds to wait before the start; relative: the end value is added to the start value.
        internal float delay;
        internal bool relative;
    }

    public class Tweener : Tween
    {
        readonly Action startup;
        readonly Action<float> apply;

        internal Tweener(object target, float duration, Action startup, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            this.apply = apply;
        }

        internal override void Startup() { startup(); }
        internal override void Apply(float eased) { apply(eased); }
    }
}
