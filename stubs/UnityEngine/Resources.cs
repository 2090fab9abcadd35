// Stand-in for the Unity engine: assets found by name in the Resources folder beside the program.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();

        // A prefab is a template outside the scene, named after its file; only its copies join the scene.
        public static Object Load(string path)
        {
            if (!loaded.TryGetValue(path, out var template) && Has(path + ".prefab"))
                loaded[path] = template = Scene.Template(Path.GetFileName(path));
            return template;
        }

        internal static bool Has(string file) => File.Exists(Path.Combine(folder, file));
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        public static Shader Find(string name) => Resources.Has(name + ".shader") ? new Shader { name = name } : null;

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out var id))
                ids[name] = id = ids.Count + 1;
            return id;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();

        public Material(Shader shader) { }

        public void SetFloat(int nameID, float value) => floats[nameID] = value;

        // Host side: reads what SetFloat set.
        public float GetFloat(int nameID) => floats.TryGetValue(nameID, out var value) ? value : 0;
    }
}
