// A stand-in for the Unity engine: JsonUtility over public fields, nested [System.Serializable]
// classes and arrays, enums as numbers; UnityEngine.Object references are left out.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        /// <summary>
        /// Only public fields are written and read, while Unity also serializes private fields
        /// marked [SerializeField]. A List field falls through to the nested-object branch and
        /// comes out as an empty object, where Unity writes it as an array.
        /// </summary>
        public static string ToJson(object obj) => Write(obj).ToJsonString();

        public static void FromJsonOverwrite(string json, object objectToOverwrite) => Read(JsonNode.Parse(json).AsObject(), objectToOverwrite);

        // The script's own public fields: those of the engine's classes are not its data.
        static IEnumerable<FieldInfo> Fields(Type type) =>
            type.GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => f.DeclaringType.Assembly != typeof(Object).Assembly && !Skipped(f.FieldType));

        static bool Skipped(Type type) => typeof(Object).IsAssignableFrom(type) || (type.IsArray && Skipped(type.GetElementType()));

        static JsonObject Write(object obj)
        {
            JsonObject json = new JsonObject();
            foreach (FieldInfo field in Fields(obj.GetType()))
                json[field.Name] = WriteValue(field.GetValue(obj), field.FieldType);
            return json;
        }

        static JsonNode WriteValue(object value, Type type)
        {
            if (type == typeof(string)) return JsonValue.Create((string)value ?? "");
            if (type.IsEnum) return JsonValue.Create(Convert.ToInt32(value));
            if (type.IsPrimitive) return JsonSerializer.SerializeToNode(value, type);
            if (type.IsArray)
                return new JsonArray(((IEnumerable)value ?? Array.Empty<object>()).Cast<object>().Select(v => WriteValue(v, type.GetElementType())).ToArray());
            return Write(value ?? Activator.CreateInstance(type));
        }

        static void Read(JsonObject json, object target)
        {
            foreach (FieldInfo field in Fields(target.GetType()))
                if (json.TryGetPropertyValue(field.Name, out JsonNode node) && node != null)
                    field.SetValue(target, ReadValue(node, field.FieldType));
        }

        static object ReadValue(JsonNode node, Type type)
        {
            if (type.IsEnum) return Enum.ToObject(type, node.GetValue<int>());
            if (type == typeof(string) || type.IsPrimitive) return node.Deserialize(type);
            if (type.IsArray)
            {
                JsonArray items = node.AsArray();
                Array array = Array.CreateInstance(type.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++) array.SetValue(ReadValue(items[i], type.GetElementType()), i);
                return array;
            }
            object value = Activator.CreateInstance(type, true);
            Read(node.AsObject(), value);
            return value;
        }
    }
}
