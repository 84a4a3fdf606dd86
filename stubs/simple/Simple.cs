// Stand-in for the "simple" serialization asset: [LocalSerialized] fields of a SerializedMonoBehaviour are saved
// by IORoot.saveComponent to a file under Application.persistentDataPath and read back by every new instance of that type.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

namespace simple
{
    [AttributeUsage(AttributeTargets.Field)]
    public class LocalSerializedAttribute : Attribute
    {
    }

    public class SerializedMonoBehaviour : MonoBehaviour
    {
        // Runs after the subclass's field initializers and before Awake.
        public SerializedMonoBehaviour()
        {
            IORoot.loadComponent(this);
        }
    }

    public static class IORoot
    {
        public static void saveComponent(SerializedMonoBehaviour component)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            foreach (FieldInfo field in Fields(component))
                values[field.Name] = field.GetValue(component);
            File.WriteAllText(FilePath(component), JsonSerializer.Serialize(values));
        }

        internal static void loadComponent(SerializedMonoBehaviour component)
        {
            string path = FilePath(component);
            if (!File.Exists(path)) return;
            Dictionary<string, JsonElement> values = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path));
            foreach (FieldInfo field in Fields(component))
                if (values.TryGetValue(field.Name, out JsonElement value))
                    field.SetValue(component, value.Deserialize(field.FieldType));
        }

        private static string FilePath(SerializedMonoBehaviour component)
        {
            return Path.Combine(Application.persistentDataPath, component.GetType().FullName + ".json");
        }

        private static List<FieldInfo> Fields(SerializedMonoBehaviour component)
        {
            List<FieldInfo> fields = new List<FieldInfo>();
            for (Type type = component.GetType(); type != typeof(SerializedMonoBehaviour); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (field.IsDefined(typeof(LocalSerializedAttribute), false)) fields.Add(field);
            return fields;
        }
    }
}
