// Stand-in for UnityEngine.Resources: reads Resources/<path>.<ext> beside the program. A .prefab file
// (JSON, see README.md) gives a GameObject; .txt, .json, .csv and .bytes give a TextAsset; any other file
// is an art placeholder that loads as a blank object of the asked type. No file: null, as in Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly string[] TextExtensions = { ".txt", ".json", ".csv", ".bytes" };

        public static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        internal static void Clear() { loaded.Clear(); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type type)
        {
            string file = FindFile(path, type);
            return file == null ? null : LoadFile(file, type);
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, path);
            // A path that names a file rather than a folder gives an empty array here; Unity
            // returns that file's assets.
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => LoadFile(f, typeof(T)) as T).Where(o => o != null).ToArray();
        }

        /// <summary>
        /// Nothing is unloaded here and nothing is returned; Unity unloads assets that are no
        /// longer referenced and returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }

        static string FindFile(string path, Type type)
        {
            string full = Path.Combine(Root, path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string name = Path.GetFileName(full);
            string[] files = Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == name).OrderBy(f => f, StringComparer.Ordinal).ToArray();
            bool wantsPrefab = typeof(GameObject).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type);
            return files.FirstOrDefault(f => (Path.GetExtension(f) == ".prefab") == wantsPrefab) ?? files.FirstOrDefault();
        }

        static Object LoadFile(string file, Type type)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            string key = file + "|" + (ext == ".prefab" ? "prefab" : type.FullName);
            if (!loaded.TryGetValue(key, out Object asset))
            {
                if (ext == ".prefab") asset = PrefabLoader.Load(file);
                else if (TextExtensions.Contains(ext)) asset = new TextAsset(File.ReadAllBytes(file));
                else asset = Placeholder(type, ext);
                if (asset == null) return null;
                if (!(asset is GameObject)) asset.name = Path.GetFileNameWithoutExtension(file);
                loaded[key] = asset;
            }
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        static Object Placeholder(Type type, string ext)
        {
            if (typeof(GameObject).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type) || type == typeof(TextAsset)) return null;
            if (type.IsAbstract || type == typeof(Object) || type == typeof(Texture))
                type = ext == ".wav" || ext == ".mp3" || ext == ".ogg" ? typeof(AudioClip) : ext == ".mat" ? typeof(Material) : typeof(Texture2D);
            return (Object)Engine.Construct(type);
        }
    }
}
