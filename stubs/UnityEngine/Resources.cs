// Stand-in for UnityEngine.Resources (Unity engine API): Load reads src/Resources/<path>.json, a
// prefab or a ScriptableObject asset (see JsonAssets); art that no file holds is a blank
// placeholder asset with the asked name.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        internal static string Root => Path.Combine(Engine.s_DataFolder, "Resources");

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type type)
        {
            Object asset = LoadFile(path);
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            if (asset != null) return type.IsInstanceOfType(asset) ? asset : null;
            if (JsonAssets.IsArt(type)) return JsonAssets.Placeholder(type, Path.GetFileName(path));
            return null;
        }

        static Object LoadFile(string path)
        {
            // A path that has no file is remembered too (as null), so art asked for every frame
            // does not go to the disk each time.
            if (s_Loaded.TryGetValue(path, out var cached)) return cached;
            string file = Path.Combine(Root, path + ".json");
            Object asset = File.Exists(file) ? JsonAssets.LoadAsset(File.ReadAllText(file), Path.GetFileName(path)) : null;
            s_Loaded[path] = asset;
            return asset;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var list = new List<T>();
            string dir = Path.Combine(Root, path);
            if (Directory.Exists(dir))
                foreach (string f in Directory.GetFiles(dir, "*.json"))
                    if (Load<T>(Path.Combine(path, Path.GetFileNameWithoutExtension(f))) is T t) list.Add(t);
            return list.ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();

        internal static void Reset() => s_Loaded.Clear();
    }
}
