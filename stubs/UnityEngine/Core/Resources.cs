// Stand-in for Unity's UnityEngine.Resources. GameObjects (and their components) come from the
// prefab views Assets/Resources/<path>.prefab (PrefabView.cs), found case-insensitively as Unity
// does, parsed once and kept outside the scene. Any other asset type is a blank placeholder,
// made once per path and type with its parameterless constructor and named after the last part
// of the path, as Unity names an asset after its file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance;
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                string file = FindFile(path + ".prefab");
                if (file == null)
                    return null;
                GameObject template = PrefabView.Load(file);
                return typeof(Component).IsAssignableFrom(type) ? template.GetComponent(type) : template;
            }
            string key = type.FullName + ":" + path.ToLowerInvariant();
            Object asset;
            if (!assets.TryGetValue(key, out asset))
            {
                try
                {
                    asset = (Object)Activator.CreateInstance(type, true);
                }
                catch (MissingMethodException)
                {
                    asset = (Object)FormatterServices.GetUninitializedObject(type);
                }
                asset.name = path.Substring(path.LastIndexOf('/') + 1);
                assets[key] = asset;
            }
            return asset;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> result = new List<T>();
            if (typeof(T) == typeof(GameObject) || typeof(Component).IsAssignableFrom(typeof(T)))
            {
                string dir = FindFile(path);
                if (dir != null && Directory.Exists(dir))
                    foreach (string file in Directory.GetFiles(dir, "*.prefab", SearchOption.AllDirectories))
                        result.Add(Load<T>(file.Substring(Root.Length + 1, file.Length - Root.Length - 8)));
                result.RemoveAll(o => o == null);
            }
            else
                result.Add(Load<T>(path));
            return result.ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.Finish();
            return op;
        }

        private static string Root { get { return Path.Combine(Application.dataPath, "Resources"); } }

        // The file or folder at a path under Assets/Resources, any letter case.
        private static string FindFile(string path)
        {
            string current = Root;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0)
                    continue;
                if (!Directory.Exists(current))
                    return null;
                string exact = Path.Combine(current, part);
                if (File.Exists(exact) || Directory.Exists(exact))
                {
                    current = exact;
                    continue;
                }
                string found = Array.Find(Directory.GetFileSystemEntries(current), e => string.Equals(Path.GetFileName(e), part, StringComparison.OrdinalIgnoreCase));
                if (found == null)
                    return null;
                current = found;
            }
            return current;
        }
    }
}
