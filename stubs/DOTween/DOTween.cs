// Stand-in for the DOTween tweening library (namespace DG.Tweening): DOTween.To and the running list of tweens,
// stepped each frame after LateUpdate (Engine.Tweens) by Time.deltaTime and emptied when the engine is reset.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> running = new List<Tween>();

        static DOTween()
        {
            Engine.Tweens += Update;
            Engine.Resets += running.Clear;
        }

        // Tweens the value behind getter and setter to endValue; the start value is read on the first step.
        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            int start = 0;
            return Add(new Tweener(null, duration, () => start = getter(),
                t => setter((int)Math.Round(start + (endValue - start) * (double)t, MidpointRounding.AwayFromZero))));
        }

        internal static Tweener Add(Tweener tween)
        {
            tween.createdFrame = Time.frameCount;
            running.Add(tween);
            return tween;
        }

        internal static void Remove(Tween tween) { running.Remove(tween); }

        static void Update()
        {
            foreach (Tween tween in running.ToArray())
            {
                if (!tween.active) continue;
                if (tween.target is UnityEngine.Object o && !o) { tween.Stop(); continue; }
                if (!tween.playing || tween.complete || tween.createdFrame == Time.frameCount) continue;
                tween.Step(Time.deltaTime);
            }
        }

        internal static void KillTweensOf(object target) { foreach (Tween tween in running.ToArray()) if (tween.target == target) tween.Stop(); }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}
