// Stands in for the engine's Resources: assets under <AppContext.BaseDirectory>/Resources.
// A text asset is Resources/<path> with its extension; a prefab is Resources/<path>.json
// (name, components with their field values, children); art (textures, materials, sounds,
// fonts, shaders, meshes, skins) is a blank placeholder named after its path. Nothing found gives null.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> sLoaded = new Dictionary<string, Object>();

        internal static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.FullName + ":" + path;
            Object found;
            if (sLoaded.TryGetValue(key, out found) && found)
                return found;
            found = Find(path, systemTypeInstance);
            if (found != null)
                sLoaded[key] = found;
            return found;
        }

        private static Object Find(string path, Type type)
        {
            // Unlike Unity, which gives null for an asset it cannot find, an art type never comes
            // back null here: the blank placeholder is made whether or not any file sits at the
            // path.
            if (IsArt(type))
                return MakeArt(path, type);
            string prefabFile = Path.Combine(Root, path + ".json");
            bool wantsPrefab = typeof(GameObject).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type);
            if ((wantsPrefab || type == typeof(Object)) && File.Exists(prefabFile) && IsPrefab(prefabFile))
            {
                GameObject prefab = Serializer.ReadPrefab(prefabFile);
                if (typeof(Component).IsAssignableFrom(type))
                    return prefab.GetComponent(type);
                return prefab;
            }
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                string file = FindTextFile(path);
                if (file != null)
                    return new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllText(file, Encoding.UTF8));
            }
            return null;
        }

        private static string FindTextFile(string path)
        {
            string full = Path.Combine(Root, path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir))
                return null;
            string name = Path.GetFileName(full);
            foreach (string file in Directory.GetFiles(dir, name + ".*"))
                if (Path.GetFileNameWithoutExtension(file) == name)
                    return file;
            return null;
        }

        private static bool IsPrefab(string file)
        {
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
                    return doc.RootElement.ValueKind == JsonValueKind.Object && doc.RootElement.TryGetProperty("components", out _);
            }
            catch (JsonException)
            {
                return false;
            }
        }

        internal static bool IsArt(Type type)
        {
            return typeof(Texture).IsAssignableFrom(type) || typeof(Material).IsAssignableFrom(type) || typeof(AudioClip).IsAssignableFrom(type)
                || typeof(Font).IsAssignableFrom(type) || typeof(Shader).IsAssignableFrom(type) || typeof(Mesh).IsAssignableFrom(type)
                || typeof(GUISkin).IsAssignableFrom(type);
        }

        private static Object MakeArt(string path, Type type)
        {
            Object art;
            if (type == typeof(Texture) || type == typeof(Texture2D))
                art = new Texture2D(Texture2D.PlaceholderSize, Texture2D.PlaceholderSize);
            else if (type == typeof(Material))
                art = new Material(Shader.Find(""));
            else if (type == typeof(Shader))
                art = Shader.Find(path);
            else
                art = (Object)Activator.CreateInstance(type, true);
            art.name = path;
            return art;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Unity frees the assets nothing references; this stub frees nothing and leaves
            // sLoaded as it is, so later loads still return the cached objects.
            return new AsyncOperation();
        }

        internal static void Reset()
        {
            sLoaded.Clear();
        }
    }
}
