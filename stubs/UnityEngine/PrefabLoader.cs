// Reads the stand-in's prefab files: JSON, one object per node with name, tag, layer, active, components
// (type and fields) and children. A field value "@path" binds the node at that path under the root ("@" is
// the root) as the field's type; "res:path" binds Resources.Load of the field's type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    internal static class PrefabLoader
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static GameObject Load(string file)
        {
            var json = JObject.Parse(File.ReadAllText(file));
            var fields = new List<KeyValuePair<object, JObject>>();
            bool was = Engine.buildingAsset;
            Engine.buildingAsset = true;
            try
            {
                GameObject root = Node(json, null, fields);
                foreach (var pair in fields)
                    foreach (var prop in pair.Value.Properties())
                        Set(pair.Key, prop.Name, prop.Value, root);
                return root;
            }
            finally { Engine.buildingAsset = was; }
        }

        static GameObject Node(JObject node, Transform parent, List<KeyValuePair<object, JObject>> fields)
        {
            var comps = (node["components"] as JArray ?? new JArray()).OfType<JObject>().ToList();
            bool rect = comps.Any(c => (string)c["type"] == "RectTransform");
            var go = rect ? new GameObject((string)node["name"], typeof(RectTransform)) : new GameObject((string)node["name"]);
            if (node["tag"] != null) go.tag = (string)node["tag"];
            if (node["layer"] != null)
                go.layer = node["layer"].Type == JTokenType.Integer ? (int)node["layer"] : LayerMask.NameToLayer((string)node["layer"]);
            if (node["active"] != null) go.activeSelfFlag = (bool)node["active"];
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (JObject c in comps)
            {
                string typeName = (string)c["type"];
                object component = typeName == "Transform" || typeName == "RectTransform" ? go.transform : go.AddComponent(FindType(typeName));
                if (c["fields"] is JObject f) fields.Add(new KeyValuePair<object, JObject>(component, f));
            }
            foreach (JObject child in (node["children"] as JArray ?? new JArray()).OfType<JObject>())
                Node(child, go.transform, fields);
            return go;
        }

        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type found)) return found;
            var matches = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a =>
            {
                try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
            }).Where(t => typeof(Component).IsAssignableFrom(t) && (t.FullName == name || t.Name == name)).ToList();
            if (matches.Count != 1) throw new InvalidOperationException("Prefab component type '" + name + "': " + matches.Count + " matches");
            return types[name] = matches[0];
        }

        static void Set(object target, string member, JToken value, GameObject root)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(member, Flags | BindingFlags.DeclaredOnly);
                if (f != null) { f.SetValue(target, Convert(value, f.FieldType, root)); return; }
                PropertyInfo p = t.GetProperty(member, Flags | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite) { p.SetValue(target, Convert(value, p.PropertyType, root)); return; }
            }
            throw new InvalidOperationException("Prefab field '" + member + "' not found on " + target.GetType().Name);
        }

        static object Convert(JToken value, Type type, GameObject root)
        {
            if (value.Type == JTokenType.Null) return null;
            if (value.Type == JTokenType.String && type != typeof(string) || value.Type == JTokenType.String && typeof(Object).IsAssignableFrom(type))
            {
                string s = (string)value;
                if (s.StartsWith("@")) return Bind(root, s.Substring(1), type);
                if (s.StartsWith("res:")) return Resources.Load(s.Substring(4), type);
            }
            if (type.IsArray)
            {
                var items = ((JArray)value).Select(v => Convert(v, type.GetElementType(), root)).ToList();
                Array array = Array.CreateInstance(type.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (JToken v in (JArray)value) list.Add(Convert(v, type.GetGenericArguments()[0], root));
                return list;
            }
            if (type.IsEnum) return value.Type == JTokenType.String ? Enum.Parse(type, (string)value) : Enum.ToObject(type, (int)value);
            if (value is JObject obj && !type.IsPrimitive)
            {
                object result = Engine.Construct(type);
                foreach (var prop in obj.Properties()) Set(result, prop.Name, prop.Value, root);
                return result;
            }
            return value.ToObject(type);
        }

        static object Bind(GameObject root, string path, Type type)
        {
            Transform node = path.Length == 0 ? root.transform : root.transform.Find(path);
            if (node == null) throw new InvalidOperationException("Prefab path '@" + path + "' not found under " + root.name);
            if (type == typeof(GameObject) || type == typeof(Object)) return node.gameObject;
            if (typeof(Transform).IsAssignableFrom(type)) return node;
            Component c = node.GetComponent(type);
            if (c == null) throw new InvalidOperationException("Prefab path '@" + path + "' has no " + type.Name);
            return c;
        }
    }
}
