// Stand-in for Unity's PlayerPrefs (strings kept in memory, read from playerprefs.json in the
// working folder at first use and written there when the program quits) and JsonUtility (public
// and [SerializeField] fields by Unity's rules, the work handed to System.Text.Json).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private const string FileName = "playerprefs.json";
        private static Dictionary<string, string> values;

        private static Dictionary<string, string> Values =>
            values ??= File.Exists(FileName)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FileName))
                : new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var value) ? value : defaultValue;

        public static void SetString(string key, string value) => Values[key] = value;

        public static void Save() => File.WriteAllText(FileName, JsonSerializer.Serialize(Values));

        internal static void Reset() => values = null;
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { SerializedFieldsOnly } }
        };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), Options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, Options);

        // Unity writes the public and [SerializeField] fields, nested classes only when [Serializable],
        // and calls ISerializationCallbackReceiver around the work.
        private static void SerializedFieldsOnly(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object)
                return;
            info.Properties.Clear();
            for (var type = info.Type; type != null && type != typeof(object); type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!(field.IsPublic || field.IsDefined(typeof(SerializeField))) || field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute)))
                        continue;
                    var fieldType = field.FieldType;
                    if (fieldType.IsClass && fieldType != typeof(string) && !fieldType.IsArray && !fieldType.IsGenericType && !fieldType.IsDefined(typeof(SerializableAttribute)))
                        continue;
                    var property = info.CreateJsonPropertyInfo(fieldType, field.Name);
                    property.Get = field.GetValue;
                    property.Set = field.SetValue;
                    info.Properties.Add(property);
                }
            if (typeof(ISerializationCallbackReceiver).IsAssignableFrom(info.Type))
            {
                info.OnSerializing = o => ((ISerializationCallbackReceiver)o).OnBeforeSerialize();
                info.OnDeserialized = o => ((ISerializationCallbackReceiver)o).OnAfterDeserialize();
            }
        }
    }
}
