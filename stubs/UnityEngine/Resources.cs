// Stand-in for UnityEngine.Resources and TextAsset: reads <AppContext.BaseDirectory>/Resources/<path>.json (a prefab,
// loaded as a template GameObject outside the scene) or <path>.txt (a TextAsset).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly string m_text;

        internal TextAsset(string text) { m_text = text; }

        public string text { get { return m_text; } }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();

        public static Object Load(string path)
        {
            if (s_cache.TryGetValue(path, out Object cached)) return cached;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            Object asset = null;
            if (File.Exists(file + ".json"))
            {
                Engine.s_building++;
                try
                {
                    asset = LoadPrefab(File.ReadAllText(file + ".json"));
                }
                finally
                {
                    Engine.s_building--;
                }
            }
            else if (File.Exists(file + ".txt"))
                asset = new TextAsset(File.ReadAllText(file + ".txt")) { name = Path.GetFileName(path) };
            s_cache[path] = asset;
            return asset;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = Load(path);
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        /// <summary>
        /// Unlike Unity, which loads in the background, the asset is loaded in full before this
        /// returns, so request.m_asset is already set; only isDone waits, until Engine runs its
        /// pending actions.
        /// </summary>
        public static ResourceRequest LoadAsync(string path)
        {
            ResourceRequest request = new ResourceRequest();
            request.m_asset = Load(path);
            Engine.s_pending.Add(() => request.m_isDone = true);
            return request;
        }

        static GameObject LoadPrefab(string json)
        {
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                List<(Component, JsonElement)> fields = new List<(Component, JsonElement)>();
                GameObject root = Build(document.RootElement, null, fields);
                foreach ((Component component, JsonElement values) in fields)
                    foreach (JsonProperty property in values.EnumerateObject())
                    {
                        FieldInfo info = Engine.FieldOf(component.GetType(), property.Name);
                        info.SetValue(component, Value(property.Value, info.FieldType, root));
                    }
                return root;
            }
        }

        static GameObject Build(JsonElement element, Transform parent, List<(Component, JsonElement)> fields)
        {
            GameObject go = new GameObject(element.TryGetProperty("name", out JsonElement name) ? name.GetString() : "GameObject");
            if (element.TryGetProperty("active", out JsonElement active)) go.m_activeSelf = active.GetBoolean();
            if (parent != null) go.transform.SetParent(parent, false);
            if (element.TryGetProperty("components", out JsonElement components))
                foreach (JsonElement entry in components.EnumerateArray())
                {
                    Type type = FindType(entry.GetProperty("type").GetString());
                    Component component = typeof(Transform).IsAssignableFrom(type) ? go.transform : go.AddComponent(type);
                    if (entry.TryGetProperty("fields", out JsonElement values)) fields.Add((component, values));
                }
            if (element.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement child in children.EnumerateArray()) Build(child, go.transform, fields);
            return go;
        }

        static Type FindType(string name)
        {
            if (s_types.TryGetValue(name, out Type found)) return found;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(name);
                if (type != null) return s_types[name] = type;
            }
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type type in types)
                    if (type != null && type.Name == name && typeof(Component).IsAssignableFrom(type)) return s_types[name] = type;
            }
            throw new ArgumentException("Resources: no component type " + name);
        }

        static GameObject Find(GameObject root, string path)
        {
            Transform current = root.transform;
            if (path.Length == 0) return root;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.m_children)
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                if (next == null) throw new ArgumentException("Resources: no object " + path + " in prefab " + root.name);
                current = next;
            }
            return current.gameObject;
        }

        // The kinds of field value the prefabs hold: object paths, asset names, enum names, strings, arrays of these
        // and an Inspector OnClick that hides objects ({ "SetActive(false)": [paths] }).
        static object Value(JsonElement json, Type type, GameObject root)
        {
            if (typeof(UnityEvent).IsAssignableFrom(type))
            {
                UnityEvent events = (UnityEvent)Activator.CreateInstance(type);
                foreach (JsonElement path in json.GetProperty("SetActive(false)").EnumerateArray())
                    events.m_persistent.Add((UnityAction)Find(root, path.GetString()).Hide);
                return events;
            }
            if (type == typeof(GameObject)) return Find(root, json.GetString());
            if (typeof(Component).IsAssignableFrom(type)) return Find(root, json.GetString()).GetComponent(type);
            if (typeof(Object).IsAssignableFrom(type))
            {
                // An asset-typed field such as a sprite or clip gets a fresh empty instance
                // holding only the name from the JSON, one per field, whereas Unity hands every
                // such field the one shared loaded asset with its content.
                Object asset = (Object)Activator.CreateInstance(type, true);
                asset.name = json.GetString();
                return asset;
            }
            if (type.IsEnum) return Enum.Parse(type, json.GetString());
            if (type == typeof(string)) return json.GetString();
            if (!type.IsArray) throw new ArgumentException("Resources: no prefab value of type " + type.Name);
            Array array = Array.CreateInstance(type.GetElementType(), json.GetArrayLength());
            int i = 0;
            foreach (JsonElement item in json.EnumerateArray()) array.SetValue(Value(item, type.GetElementType(), root), i++);
            return array;
        }

        static void Hide(this GameObject go)
        {
            go.SetActive(false);
        }
    }
}
