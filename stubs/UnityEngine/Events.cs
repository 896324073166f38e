// Stand-in for UnityEngine.Events: UnityAction delegates and UnityEvents with runtime listeners, and the persistent
// calls that the inspector wires (in a prefab: "onClick": { "persistentCalls": [ { "target": "@path", "method": "M" } ] }).
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        public abstract void RemoveAllListeners();

        [SerializeField] internal List<PersistentCall> persistentCalls = new List<PersistentCall>();
        internal void InvokePersistent(object arg) { foreach (PersistentCall call in persistentCalls.ToArray()) call.Invoke(arg); }
        internal UnityEventBase CloneCalls(System.Func<Object, Object> remap)
        {
            var copy = (UnityEventBase)System.Activator.CreateInstance(GetType());
            foreach (PersistentCall call in persistentCalls) copy.persistentCalls.Add(new PersistentCall { target = remap(call.target), method = call.method, argument = call.argument });
            return copy;
        }
    }

    [System.Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public override void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke() { InvokePersistent(null); foreach (UnityAction call in listeners.ToArray()) call(); }
    }

    [System.Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
        public override void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke(T0 arg0) { InvokePersistent(arg0); foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0); }
    }

    // A persistent call: the public method of that name on the target GameObject, or else on the first of its
    // components that has it, with the fixed argument when one is set, or else the event's own argument.
    [System.Serializable]
    public class PersistentCall
    {
        public Object target;
        public string method;
        [System.NonSerialized] public object argument;

        internal void Invoke(object eventArg)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            var receivers = new List<object> { target };
            receivers.AddRange(go.GetComponents<Component>());
            foreach (object receiver in receivers)
            {
                System.Reflection.MethodInfo m = receiver.GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
                var ps = m?.GetParameters();
                if (m == null || ps.Length > 1) continue;
                object arg = argument ?? eventArg;
                m.Invoke(receiver, ps.Length == 0 ? null : new[] { System.Convert.ChangeType(arg, ps[0].ParameterType) });
                return;
            }
            Debug.LogError("Persistent call " + method + ": no such method on " + go.name);
        }
    }
}
