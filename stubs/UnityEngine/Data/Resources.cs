// Stand-in for the Unity engine: Resources, loading assets from the Resources folder beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    /// <summary>
    /// path.json is a ScriptableObject of the class its "type" names, path.csv / path.txt a TextAsset;
    /// art with no file is a blank placeholder named after the path; anything else missing is null.
    /// The same path gives the same instance until the cache is reset.
    /// </summary>
    public static class Resources
    {
        private static readonly Type[] artTypes = { typeof(Sprite), typeof(Texture), typeof(Material), typeof(Font), typeof(AudioClip) };

        private static readonly Dictionary<string, List<Object>> loaded = new Dictionary<string, List<Object>>();
        private static readonly Dictionary<Object, string> paths = new Dictionary<Object, string>(ReferenceEqualityComparer.Instance);

        private static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) => Load(path, typeof(Object));

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (loaded.TryGetValue(path, out List<Object> assets))
            {
                Object cached = assets.FirstOrDefault(a => systemTypeInstance.IsInstanceOfType(a));
                if (cached != null)
                {
                    return cached;
                }
            }
            Object asset = Create(path, systemTypeInstance);
            if (asset == null)
            {
                return null;
            }
            asset.name = Path.GetFileName(path);
            if (!loaded.ContainsKey(path))
            {
                loaded[path] = new List<Object>();
            }
            loaded[path].Add(asset);
            paths[asset] = path;
            if (asset is ScriptableObject)
            {
                JsonUtility.FromJsonOverwrite(File.ReadAllText(Path.Combine(Root, path + ".json")), asset);
            }
            return asset;
        }

        /// <summary>The new, still empty asset for path of the type asked, or null.</summary>
        private static Object Create(string path, Type type)
        {
            string file = Path.Combine(Root, path);
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                string[] extensions = type == typeof(TextAsset) ? new[] { ".csv", ".txt", ".json" } : new[] { ".csv", ".txt" };
                string text = extensions.Where(e => File.Exists(file + e)).Select(e => File.ReadAllText(file + e)).FirstOrDefault();
                if (text != null)
                {
                    return new TextAsset(text);
                }
            }
            if (File.Exists(file + ".json") && type != typeof(TextAsset))
            {
                string typeName = (string)JsonNode.Parse(File.ReadAllText(file + ".json"))["type"];
                Type assetType = AppDomain.CurrentDomain.GetAssemblies()
                    .SelectMany(a => a.GetTypes())
                    .FirstOrDefault(t => (t.Name == typeName || t.FullName == typeName) && typeof(ScriptableObject).IsAssignableFrom(t));
                if (assetType == null)
                {
                    throw new InvalidOperationException("Resources/" + path + ".json names no ScriptableObject class: " + typeName);
                }
                return type.IsAssignableFrom(assetType) ? ScriptableObject.CreateInstance(assetType) : null;
            }
            return artTypes.Contains(type) ? (Object)Activator.CreateInstance(type, true) : null;
        }

        /// <summary>The Resources path an asset was loaded from, or null.</summary>
        internal static string GetPath(Object asset)
        {
            return paths.TryGetValue(asset, out string path) ? path : null;
        }

        /// <summary>Forgets every loaded asset, so the next Load reads the files again.</summary>
        internal static void ResetCache()
        {
            loaded.Clear();
            paths.Clear();
        }
    }
}
