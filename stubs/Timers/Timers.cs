// Stand-in for the Timers library (namespace Timers): one-shot and looping callbacks on scaled time, so they stop
// while Time.timeScale is 0. They are stepped each frame after LateUpdate (Engine.Timers) and dropped when their
// owner is a destroyed engine object or when the engine is reset.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Timers
{
    public class Timer
    {
        internal object owner;
        internal float interval, remaining;
        internal bool loop, paused;
        internal int createdFrame;
        internal Action callback;

        public Action Delegate() { return callback; }
        public void SetPaused(bool paused) { this.paused = paused; }
    }

    public class TimersManager : MonoBehaviour
    {
        static readonly List<Timer> timers = new List<Timer>();
        static TimersManager instance;

        static TimersManager()
        {
            Engine.Timers += Tick;
            Engine.Resets += timers.Clear;
        }

        // The manager in the scene, or a new one kept across scene loads.
        public static TimersManager Instance
        {
            get
            {
                if (instance == null) instance = FindObjectOfType<TimersManager>();
                if (instance == null)
                {
                    var go = new GameObject("TimersManager");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<TimersManager>();
                }
                return instance;
            }
        }

        // Calls callback once, delay seconds from now. A second timer with the same callback is added beside the first.
        public Timer SetTimer(object owner, float delay, Action callback) { return Add(owner, delay, callback, false); }

        // Calls callback every interval seconds until it is cleared.
        public Timer SetLoopableTimer(object owner, float interval, Action callback) { return Add(owner, interval, callback, true); }

        // Removes every timer with this callback.
        public void ClearTimer(Action callback) { timers.RemoveAll(t => Equals(t.callback, callback)); }

        static Timer Add(object owner, float seconds, Action callback, bool loop)
        {
            var timer = new Timer { owner = owner, interval = seconds, remaining = seconds, loop = loop, callback = callback, createdFrame = Time.frameCount };
            timers.Add(timer);
            return timer;
        }

        static void Tick()
        {
            foreach (Timer t in timers.ToArray())
            {
                if (!timers.Contains(t)) continue;
                if (t.owner is UnityEngine.Object o && !o) { timers.Remove(t); continue; }
                if (t.paused || t.createdFrame == Time.frameCount) continue;
                t.remaining -= Time.deltaTime;
                if (t.remaining > 1e-5f) continue;
                do
                {
                    if (t.loop) t.remaining += t.interval;
                    else timers.Remove(t);
                    try { t.callback?.Invoke(); }
                    catch (Exception e) { Debug.LogException(e); }
                } while (t.loop && t.interval > 0f && t.remaining <= 1e-5f && timers.Contains(t) && !t.paused);
            }
        }
    }
}
