// Stand-in for Unity's coroutines, their yield instructions and Invoke/InvokeRepeating, stepped by Engine each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waiting;
        internal float resumeAt;
        internal int steppedFrame = -1;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    /// <summary>
    /// Ready gives this no special case, so it counts as a plain yield and the coroutine resumes in
    /// the next frame after Update, whereas Unity resumes it right after the next FixedUpdate.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float until = -1f;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (until < 0f) until = Time.realtimeSinceStartup + waitTime;
                if (Time.realtimeSinceStartup < until) return true;
                until = -1f;
                return false;
            }
        }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();
        static readonly object EndOfFrame = new object();

        internal static void Clear() { running.Clear(); }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName = null)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, root = routine, methodName = methodName };
            co.stack.Push(routine);
            running.Add(co);
            Advance(co);
            return co;
        }

        // Runs the coroutine until it yields something to wait for, or ends.
        static void Advance(Coroutine co)
        {
            co.steppedFrame = Time.frameCount;
            co.waiting = null;
            while (!co.done && co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co);
                    return;
                }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested && !(current is CustomYieldInstruction))
                {
                    co.stack.Push(nested);
                    continue;
                }
                if (current is Coroutine other && other.done) continue;
                if (current is WaitForSeconds wait) co.resumeAt = Time.time + wait.seconds;
                co.waiting = current is WaitForEndOfFrame ? EndOfFrame : current;
                return;
            }
            Finish(co);
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.waiting;
            if (endOfFrame) return w == EndOfFrame;
            if (w == EndOfFrame) return false;
            if (co.steppedFrame == Time.frameCount) return false;
            if (w is WaitForSeconds) return Time.time >= co.resumeAt;
            if (w is CustomYieldInstruction custom) return !custom.keepWaiting;
            if (w is Coroutine other) return other.done;
            if (w is AsyncOperation op) return op.isDone;
            return true;
        }

        internal static void Tick(bool endOfFrame)
        {
            foreach (Coroutine co in running.ToArray())
            {
                if (co.done) continue;
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) { Finish(co); continue; }
                if (Ready(co, endOfFrame)) Advance(co);
            }
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            running.Remove(co);
        }

        internal static void Stop(MonoBehaviour owner, Coroutine co) { if (co != null && co.owner == owner) Finish(co); }
        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in running.Where(c => c.owner == owner && c.root == routine).ToArray()) Finish(co);
        }
        internal static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine co in running.Where(c => c.owner == owner && c.methodName == methodName).ToArray()) Finish(co);
        }
        internal static void StopAll(Component owner)
        {
            foreach (Coroutine co in running.Where(c => c.owner == owner).ToArray()) Finish(co);
        }
        internal static void StopOn(GameObject go)
        {
            foreach (Coroutine co in running.Where(c => c.owner.gameObject == go).ToArray()) Finish(co);
        }
    }

    internal static class Invokes
    {
        class Entry
        {
            public MonoBehaviour owner;
            public string method;
            public float due, repeat;
        }
        static readonly List<Entry> entries = new List<Entry>();

        internal static void Clear() { entries.Clear(); }
        internal static void Add(MonoBehaviour owner, string method, float time, float repeat)
        {
            entries.Add(new Entry { owner = owner, method = method, due = Time.time + time, repeat = repeat });
        }
        internal static void Cancel(Component owner, string method)
        {
            entries.RemoveAll(e => e.owner == owner && (method == null || e.method == method));
        }
        internal static bool Pending(MonoBehaviour owner, string method)
        {
            return entries.Any(e => e.owner == owner && (method == null || e.method == method));
        }
        internal static void Tick()
        {
            foreach (Entry e in entries.ToArray())
            {
                if (!entries.Contains(e) || e.due > Time.time) continue;
                if (!e.owner) { entries.Remove(e); continue; }
                if (e.repeat > 0f) e.due += e.repeat;
                else entries.Remove(e);
                Messages.Call(e.owner, e.method, null);
            }
        }
    }
}
