// Stand-in for the Unity engine: UnityEngine.SceneManagement, Resources and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly int handle;
        internal Scene(int handle) => this.handle = handle;
        // All roots, inactive ones too.
        public GameObject[] GetRootGameObjects() => Engine.Roots(handle).ToArray();
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene(Engine.activeHandle);
    }
}

namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal TextAsset(string text) => this.text = text;
        public string text { get; }
        public override string ToString() => text;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        // Text files under <app folder>/Resources/<path>.csv|.txt|.json load as TextAssets.
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!loaded.TryGetValue(path, out var asset))
            {
                foreach (var ext in new[] { ".csv", ".txt", ".json" })
                {
                    var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                    if (!File.Exists(file)) continue;
                    asset = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
                    loaded[path] = asset;
                    break;
                }
            }
            return asset != null && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        // Every live GameObject or component of that type, inactive ones too.
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            var l = new List<Object>();
            if (type.IsAssignableFrom(typeof(GameObject))) l.AddRange(Engine.objects);
            foreach (var c in Engine.comps) if (type.IsInstanceOfType(c)) l.Add(c);
            var arr = (Object[])Array.CreateInstance(typeof(Object).IsAssignableFrom(type) ? type : typeof(Object), l.Count);
            l.CopyTo(arr);
            return arr;
        }
    }
}
