// The frame driver of the engine stand-in (not a Unity class): it keeps the scene's objects, runs their
// lifecycle messages and steps one frame at a time for the host program and the tests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> live = new List<Component>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        internal static bool buildingAsset;
        static string pendingScene;
        static AsyncOperation pendingOperation;

        // What the stand-ins of other libraries do each frame (tweens, timers) and when the engine is reset.
        internal static event Action Tweens, Timers, Resets;

        // Errors and exceptions logged since the last reset: the tests look at them.
        public static readonly List<string> Errors = new List<string>();

        // Starts afresh: every object is gone, the clocks are at zero and the named scene is the active one.
        public static void Reset(string sceneName)
        {
            foreach (GameObject go in objects.ToArray()) MarkDestroyed(go);
            objects.Clear();
            live.Clear();
            destroyQueue.Clear();
            pendingScene = null;
            pendingOperation = null;
            Coroutines.Clear();
            Invokes.Clear();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Reload();
            Resources.Clear();
            Physics.Clear();
            Resets?.Invoke();
            Errors.Clear();
            SceneManager.SetActive(sceneName);
            NewSceneContents();
        }

        // Runs frames: time, a pending scene load, FixedUpdate (not while time stands still), triggers, Update,
        // coroutines, Invoke, LateUpdate, tweens, timers, destroys.
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Frame();
        }

        static void Frame()
        {
            Time.Advance();
            if (pendingScene != null) LoadPendingScene();
            RunStarts();
            // FixedUpdate runs exactly once in each frame in which time passes, whereas Unity runs
            // it zero or more times a frame according to its fixed timestep.
            if (Time.deltaTime > 0f) Broadcast("FixedUpdate");
            Physics.Step();
            RunStarts();
            Broadcast("Update");
            Coroutines.Tick(false);
            Invokes.Tick();
            Broadcast("LateUpdate");
            Tweens?.Invoke();
            Timers?.Invoke();
            Coroutines.Tick(true);
            FlushDestroys();
            Input.EndFrame();
        }

        // A click of the host or a test on an active object: its Button's onClick when interactable, then the
        // IPointerClickHandlers on it.
        public static void Click(GameObject target)
        {
            if (!target.activeInHierarchy) return;
            UI.Button button = target.GetComponent<UI.Button>();
            if (button != null && button.enabled && button.interactable) button.onClick.Invoke();
            var data = new EventSystems.PointerEventData { pointerPress = target };
            foreach (EventSystems.IPointerClickHandler handler in target.GetComponents<EventSystems.IPointerClickHandler>())
                if (!(handler is Behaviour b) || b.enabled) handler.OnPointerClick(data);
        }

        static void NewSceneContents()
        {
            // A scene here starts with only a tagged main camera, and nothing is loaded from a
            // scene file as Unity would.
            var cam = new GameObject("Main Camera");
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
        }

        internal static void LoadScene(string name, AsyncOperation operation)
        {
            pendingScene = name;
            pendingOperation = operation;
        }

        static void LoadPendingScene()
        {
            Scene old = SceneManager.GetActiveScene();
            string name = pendingScene;
            AsyncOperation operation = pendingOperation;
            pendingScene = null;
            pendingOperation = null;
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.keptOnLoad).ToArray()) DestroyNow(go);
            SceneManager.SetActive(name);
            Time.SceneLoaded();
            NewSceneContents();
            if (operation != null) operation.Finish();
            SceneManager.RaiseLoaded(old);
        }

        internal static void Register(GameObject go) { objects.Add(go); }
        internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed).ToArray(); }
        internal static int RootIndex(GameObject go) { return objects.Where(g => g.transform.parent == null).ToList().IndexOf(go); }
        public static GameObject[] Roots() { return objects.Where(g => g.transform.parent == null && !g.destroyed).ToArray(); }

        internal static object Construct(Type type)
        {
            try { return Activator.CreateInstance(type, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(type); }
        }

        // Awake, then OnEnable when enabled; the component joins the frame loop.
        internal static void Awaken(Component c)
        {
            if (c.awakened || c.destroyed) return;
            c.awakened = true;
            live.Add(c);
            Messages.Send(c, "Awake", null);
            if (!c.destroyed && IsEnabled(c) && c.gameObject.activeInHierarchy) SetEnabled(c, true);
        }

        static bool IsEnabled(Component c) { return !(c is Behaviour b) || b.enabled; }

        internal static void EnabledChanged(Behaviour b, bool enabled) { SetEnabled(b, enabled); }

        // OnEnable and OnDisable only on a change, so that an object that a parent's OnEnable activated itself is
        // not enabled again when the activation reaches it.
        static void SetEnabled(Component c, bool enabled)
        {
            if (c.enabledSent == enabled) return;
            c.enabledSent = enabled;
            Messages.Send(c, enabled ? "OnEnable" : "OnDisable", null);
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c.destroyed) continue;
                if (active)
                {
                    if (!c.awakened) Awaken(c);
                    else if (IsEnabled(c)) SetEnabled(c, true);
                }
                else if (c.awakened && IsEnabled(c)) SetEnabled(c, false);
            }
            if (!active) Coroutines.StopOn(go);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf && child.gameObject.activeInHierarchy == active) ActiveChanged(child.gameObject, active);
        }

        static void RunStarts()
        {
            foreach (Component c in live.ToArray())
            {
                if (c.started || c.destroyed || !IsEnabled(c) || !c.gameObject.activeInHierarchy) continue;
                c.started = true;
                Messages.Send(c, "Start", null);
            }
        }

        static void Broadcast(string message)
        {
            foreach (Component c in live.ToArray())
                if (c.started && !c.destroyed && IsEnabled(c) && c.gameObject.activeInHierarchy) Messages.Send(c, message, null);
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void FlushDestroys()
        {
            foreach (var entry in destroyQueue.ToArray())
            {
                if (entry.Value > Time.time) continue;
                destroyQueue.Remove(entry);
                if (entry.Key) DestroyNow(entry.Key);
            }
        }

        // OnDisable, then OnDestroy, down the hierarchy; the objects then count as null.
        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) ActiveChanged(go, false);
                SendDestroy(go);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                MarkDestroyed(go);
            }
            else if (obj is Component c)
            {
                // Destroying a Transform here destroys its whole GameObject, whereas Unity refuses
                // and logs an error asking for the GameObject to be destroyed instead.
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                if (c.awakened && IsEnabled(c) && c.gameObject.activeInHierarchy) SetEnabled(c, false);
                if (c.awakened) Messages.Send(c, "OnDestroy", null);
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                live.Remove(c);
                Coroutines.StopAll(c);
                Invokes.Cancel(c, null);
            }
            else obj.destroyed = true;
        }

        static void SendDestroy(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c.awakened && !c.destroyed) Messages.Send(c, "OnDestroy", null);
            foreach (Transform child in go.transform.children.ToArray()) SendDestroy(child.gameObject);
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) MarkDestroyed(child.gameObject);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                live.Remove(c);
                Coroutines.StopAll(c);
                Invokes.Cancel(c, null);
            }
            go.destroyed = true;
            objects.Remove(go);
        }
    }

    // Finds lifecycle and SendMessage targets by name on a component's class, whatever their access.
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static MethodInfo Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(Flags).Where(m => m.Name == name && m.GetParameters().Length <= 1)
                    .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            cache[(type, name)] = found;
            return found;
        }

        internal static bool Send(Component target, string name, object value)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) return false;
            if (Invoke(target, m, value) is System.Collections.IEnumerator routine && target is MonoBehaviour mb)
                Coroutines.Start(mb, routine);
            return true;
        }

        internal static object Call(Component target, string name, object value)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) { Debug.LogError("Trying to call " + name + " on " + target.name + ": no such method"); return null; }
            return Invoke(target, m, value);
        }

        static object Invoke(Component target, MethodInfo m, object value)
        {
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && value == null && ps[0].ParameterType.IsValueType) value = Activator.CreateInstance(ps[0].ParameterType);
                return m.Invoke(target, ps.Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }
    }
}
