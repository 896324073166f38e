// How the engine stand-in treats serialized fields as Unity's serializer does: empty values for null strings,
// arrays, lists and [Serializable] classes, and the field copies of Instantiate (Cloner).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Serialization
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();

        // Public or [SerializeField] instance fields, not [NonSerialized], of the type and its bases below the engine's own.
        internal static FieldInfo[] Fields(Type type)
        {
            if (cache.TryGetValue(type, out FieldInfo[] fields)) return fields;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                list.AddRange(t.GetFields(Flags).Where(f => !f.IsInitOnly && !f.IsNotSerialized
                    && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))));
            return cache[type] = list.ToArray();
        }

        internal static bool IsSerializableClass(Type t)
        {
            return t.IsClass && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t)
                && t != typeof(string) && !t.IsArray && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null;
        }

        static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        internal static void FillEmpty(object target) { FillEmpty(target, 0); }

        static void FillEmpty(object target, int depth)
        {
            if (depth > 6) return;
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                if (f.GetValue(target) != null) continue;
                object value = EmptyValue(f.FieldType, depth);
                if (value != null) f.SetValue(target, value);
            }
        }

        internal static object EmptyValue(Type t, int depth)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (IsList(t)) return Activator.CreateInstance(t);
            // Nested [Serializable] classes are filled only to a depth of 6 here, and cloned to a
            // depth of 8; Unity's serializer goes to a depth of 10.
            if (IsSerializableClass(t) && depth < 6)
            {
                object value = Activator.CreateInstance(t);
                FillEmpty(value, depth + 1);
                return value;
            }
            return null;
        }

        // Copies what Unity would copy from one component to its clone; references into the cloned
        // hierarchy are pointed at the clone's objects.
        internal static void Copy(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(from.GetType()))
                f.SetValue(to, CloneValue(f.GetValue(from), f.FieldType, map, 0));
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
        }

        static object CloneValue(object value, Type type, Dictionary<Object, Object> map, int depth)
        {
            // A null stays null in the clone here; in Unity's clone an empty string, array, list
            // or [Serializable] object takes its place.
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is UnityEventBase e) return e.CloneCalls(target => (Object)CloneValue(target, typeof(Object), map, depth));
            Type t = value.GetType();
            if (t.IsArray)
            {
                var src = (Array)value;
                Array dst = Array.CreateInstance(t.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++) dst.SetValue(CloneValue(src.GetValue(i), t.GetElementType(), map, depth + 1), i);
                return dst;
            }
            if (IsList(t))
            {
                var dst = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) dst.Add(CloneValue(item, t.GetGenericArguments()[0], map, depth + 1));
                return dst;
            }
            if (IsSerializableClass(t) && depth < 8)
            {
                object copy = Activator.CreateInstance(t);
                foreach (FieldInfo f in Fields(t)) f.SetValue(copy, CloneValue(f.GetValue(value), f.FieldType, map, depth + 1));
                return copy;
            }
            // Values of other types, such as a Dictionary, are shared by reference with the
            // original here; Unity copies only serialized fields, so its clone keeps the field's
            // initial value.
            return value;
        }
    }

    // Instantiate: clones the whole hierarchy; Awake and OnEnable run once the clone is complete and active.
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation, bool worldPositionStays)
        {
            if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return CloneAsset(original);
            var map = new Dictionary<Object, Object>();
            GameObject root = CloneNode(source, map);
            root.activeSelfFlag = false;
            foreach (var pair in map.ToArray())
                if (pair.Key is Component c && !(c is Transform)) Serialization.Copy(c, pair.Value, map);
            root.name = source.name + "(Clone)";
            if (parent != null) root.transform.SetParent(parent, worldPositionStays || position.HasValue);
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            root.SetActive(source.activeSelf);
            return map[original];
        }

        static GameObject CloneNode(GameObject source, Dictionary<Object, Object> map)
        {
            Transform st = source.transform;
            var go = st is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
            go.activeSelfFlag = source.activeSelf;
            go.tag = source.tag;
            go.layer = source.layer;
            Transform t = go.transform;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            if (st is RectTransform sr)
            {
                var r = (RectTransform)t;
                r.anchorMin = sr.anchorMin;
                r.anchorMax = sr.anchorMax;
                r.pivot = sr.pivot;
                r.sizeDelta = sr.sizeDelta;
            }
            map[source] = go;
            map[st] = t;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Engine.Construct(c.GetType());
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in st.children)
            {
                GameObject childCopy = CloneNode(child.gameObject, map);
                childCopy.transform.SetParent(t, false);
            }
            return go;
        }

        static Object CloneAsset(Object original)
        {
            var copy = (Object)Engine.Construct(original.GetType());
            for (Type t = original.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(copy, f.GetValue(original));
            copy.name = original.name + "(Clone)";
            return copy;
        }
    }
}
