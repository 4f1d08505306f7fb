// Stand-in for Unity's assets: Resources (files under Application.dataPath/Resources), TextAsset,
// Mesh, Sprite, Font, Material and PlayerPrefs (saved as a file in Application.persistentDataPath).
// A .prefab here is a placeholder, not Unity's format: a JSON object with a "name", "components"
// (each component type's name with its field values; an object field is written by its name, a bone
// naming a Transform of the prefab) and optional "children" in the same form.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; private set; }
    }

    public class Mesh : Object { }

    public class Sprite : Object { }

    public class Font : Object { }

    public class Material : Object
    {
        private readonly HashSet<string> keywords = new HashSet<string>();
        private readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void EnableKeyword(string keyword) { keywords.Add(keyword); }
        public void DisableKeyword(string keyword) { keywords.Remove(keyword); }
        public bool IsKeywordEnabled(string keyword) { return keywords.Contains(keyword); }

        public void SetVector(string name, Vector4 value) { vectors[name] = value; }
        public Vector4 GetVector(string name) { Vector4 v; vectors.TryGetValue(name, out v); return v; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { float f; floats.TryGetValue(name, out f); return f; }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        /// <summary>
        /// The first file at Resources/path (any extension) that loads as the type; null when none does.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string full = Path.Combine(Application.dataPath, "Resources", path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir))
                return null;
            foreach (string file in Directory.GetFiles(dir))
            {
                if (Path.GetFileNameWithoutExtension(file) != Path.GetFileName(full))
                    continue;
                // Each call reads the file again and builds a new object, unlike Unity, which
                // gives back the same loaded asset when a path is loaded again.
                Object asset = LoadFile(file);
                if (asset != null && systemTypeInstance.IsInstanceOfType(asset))
                    return asset;
            }
            return null;
        }

        /// <summary>
        /// This does nothing in this stub, unlike Unity, which unloads assets that are no longer
        /// referenced and returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }

        private static Object LoadFile(string file)
        {
            switch (Path.GetExtension(file))
            {
                case ".xml":
                case ".json":
                case ".txt":
                    return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) };
                case ".prefab":
                    JObject data = JObject.Parse(File.ReadAllText(file));
                    GameObject root = MakeObject(data, null);
                    SetFields(data, root, root);
                    return root;
                default:
                    return null;
            }
        }

        // Prefabs stay out of the scene: their components are not woken until they are instantiated.
        private static GameObject MakeObject(JObject data, Transform parent)
        {
            GameObject go = new GameObject((string)data["name"], false);
            go.transform.SetParent(parent, false);
            foreach (JToken child in (JArray)data["children"] ?? new JArray())
                MakeObject((JObject)child, go.transform);
            return go;
        }

        private static void SetFields(JObject data, GameObject go, GameObject root)
        {
            foreach (JProperty component in ((JObject)data["components"] ?? new JObject()).Properties())
            {
                Component c = go.AddComponent(FindType(component.Name));
                foreach (JProperty field in ((JObject)component.Value).Properties())
                {
                    FieldInfo info = c.GetType().GetField(field.Name);
                    info.SetValue(c, Value(field.Value, info.FieldType, root));
                }
            }
            JArray children = (JArray)data["children"] ?? new JArray();
            for (int i = 0; i < children.Count; i++)
                SetFields((JObject)children[i], go.transform.GetChild(i).gameObject, root);
        }

        private static object Value(JToken token, Type type, GameObject root)
        {
            if (type.IsArray)
            {
                Array array = Array.CreateInstance(type.GetElementType(), ((JArray)token).Count);
                for (int i = 0; i < array.Length; i++)
                    array.SetValue(Value(token[i], type.GetElementType(), root), i);
                return array;
            }
            if (type == typeof(Transform))
                return FindOrAddBone(root, (string)token);
            if (typeof(Object).IsAssignableFrom(type))
            {
                Object asset = (Object)Activator.CreateInstance(type);
                asset.name = (string)token;
                return asset;
            }
            return token.ToObject(type);
        }

        private static Transform FindOrAddBone(GameObject root, string boneName)
        {
            foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
                if (t.name == boneName)
                    return t;
            GameObject bone = new GameObject(boneName, false);
            bone.transform.SetParent(root.transform, false);
            return bone.transform;
        }

        private static Type FindType(string name)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                foreach (Type type in assembly.GetTypes())
                    if (type.Name == name && typeof(Component).IsAssignableFrom(type))
                        return type;
            throw new JsonException("No component type named " + name);
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, int> values;
        private static string loadedFrom;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        private static Dictionary<string, int> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(loadedFrom)
                        ? JsonConvert.DeserializeObject<Dictionary<string, int>>(File.ReadAllText(loadedFrom))
                        : new Dictionary<string, int>();
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { Values[key] = value; }

        public static void DeleteAll() { Values.Clear(); }

        /// <summary>
        /// In this stub the values reach the file only through Save, unlike Unity, which also
        /// writes them to disk when the application quits.
        /// </summary>
        public static void Save() { File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values)); }
    }
}
