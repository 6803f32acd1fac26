// Stand-in for Unity's PlayerPrefs (strings kept in memory, read from playerprefs.json in the
// working folder at first use and written there when the program quits) and JsonUtility (public
// and [SerializeField] fields by Unity's rules, the work handed to System.Text.Json).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private const string FileName = "playerprefs.json";
        private static Dictionary<string, string> values;

        /// <summary>
        /// Only strings are stored in this stub; Unity's PlayerPrefs also keeps ints and floats.
        /// </summary>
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
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { Converters = { new SerializedFields() } };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), Options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, Options);

        // Unity writes a class's public and [SerializeField] fields, nested classes only when
        // [Serializable], and calls ISerializationCallbackReceiver around the work.
        private sealed class SerializedFields : JsonConverterFactory
        {
            public override bool CanConvert(Type type) =>
                type.IsClass && type != typeof(string) && !type.IsArray
                && (!typeof(IEnumerable).IsAssignableFrom(type) || typeof(ISerializationCallbackReceiver).IsAssignableFrom(type));

            public override JsonConverter CreateConverter(Type type, JsonSerializerOptions options) =>
                (JsonConverter)Activator.CreateInstance(typeof(Fields<>).MakeGenericType(type));
        }

        private sealed class Fields<T> : JsonConverter<T>
        {
            private static readonly List<FieldInfo> fields = Serialized(typeof(T));

            private static List<FieldInfo> Serialized(Type type)
            {
                var found = new List<FieldInfo>();
                for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var fieldType = field.FieldType;
                        var nested = fieldType.IsClass && fieldType != typeof(string) && !fieldType.IsArray && !fieldType.IsGenericType;
                        // Generic fields such as a Dictionary pass this filter and are written by
                        // System.Text.Json, unlike Unity, which skips Dictionary fields.
                        if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute))
                            && (!nested || fieldType.IsDefined(typeof(SerializableAttribute))))
                            found.Add(field);
                    }
                return found;
            }

            public override T Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
            {
                var value = (T)Activator.CreateInstance(typeof(T), true);
                while (reader.Read() && reader.TokenType == JsonTokenType.PropertyName)
                {
                    var name = reader.GetString();
                    var field = fields.Find(f => f.Name == name);
                    reader.Read();
                    if (field == null)
                        reader.Skip();
                    else
                        field.SetValue(value, JsonSerializer.Deserialize(ref reader, field.FieldType, options));
                }
                (value as ISerializationCallbackReceiver)?.OnAfterDeserialize();
                return value;
            }

            public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options)
            {
                (value as ISerializationCallbackReceiver)?.OnBeforeSerialize();
                writer.WriteStartObject();
                foreach (var field in fields)
                {
                    writer.WritePropertyName(field.Name);
                    JsonSerializer.Serialize(writer, field.GetValue(value), field.FieldType, options);
                }
                writer.WriteEndObject();
            }
        }
    }
}
