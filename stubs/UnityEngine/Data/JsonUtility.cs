// Stand-in for the Unity engine: JsonUtility, Unity's field rules on System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    /// <summary>
    /// Writes and reads the serialized fields: public ones and [SerializeField] non-public ones, base
    /// classes first, of primitive, string, enum (as a number), UnityEngine.Object (as its Resources
    /// path), [Serializable] class or struct, array or List types. Fields the text lacks keep their values.
    /// </summary>
    public static class JsonUtility
    {
        private const int MaxDepth = 10;

        private static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        private static readonly Dictionary<Type, FieldInfo[]> fieldsByType = new Dictionary<Type, FieldInfo[]>();

        /// <summary>The object's serialized fields as JSON; "" for null.</summary>
        public static string ToJson(object obj)
        {
            if (obj == null)
            {
                return "";
            }
            return WriteObject(obj, 0).ToJsonString(options);
        }

        /// <summary>A new object of the type filled from json; the default (null) for an empty text.</summary>
        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return default;
            }
            if (typeof(Object).IsAssignableFrom(typeof(T)))
            {
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + typeof(T).Name + ".'");
            }
            return (T)ReadObject(CreateNew(typeof(T)), Parse(json));
        }

        /// <summary>Fills the fields that json holds into the existing object.</summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json))
            {
                return;
            }
            ReadObject(objectToOverwrite, Parse(json));
        }

        private static JsonObject Parse(string json)
        {
            JsonNode node;
            try
            {
                node = JsonNode.Parse(json);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
            return node as JsonObject ?? throw new ArgumentException("JSON must represent an object type.");
        }

        private static JsonObject WriteObject(object obj, int depth)
        {
            (obj as ISerializationCallbackReceiver)?.OnBeforeSerialize();
            JsonObject json = new JsonObject();
            foreach (FieldInfo field in Fields(obj.GetType()))
            {
                if (depth < MaxDepth || IsLeaf(field.FieldType))
                {
                    json[field.Name] = WriteValue(field.GetValue(obj), field.FieldType, depth);
                }
            }
            return json;
        }

        private static JsonNode WriteValue(object value, Type type, int depth)
        {
            if (type == typeof(string))
            {
                return JsonValue.Create((string)value ?? "");
            }
            if (type.IsEnum)
            {
                return JsonValue.Create(Convert.ToInt64(value));
            }
            if (type.IsPrimitive)
            {
                return JsonSerializer.SerializeToNode(value, type, options);
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                Object asset = (Object)value;
                // This stub writes an asset reference as its Resources path string, while Unity's
                // JsonUtility writes an object holding an instanceID. A null or destroyed
                // reference is written as JSON null here.
                return asset == null ? null : JsonValue.Create(Resources.GetPath(asset));
            }
            Type element = ElementType(type);
            if (element != null)
            {
                JsonArray array = new JsonArray();
                foreach (object item in (IEnumerable)value ?? new object[0])
                {
                    array.Add(WriteValue(item, element, depth + 1));
                }
                return array;
            }
            // A null nested class is written with its defaults, as Unity does.
            return WriteObject(value ?? CreateNew(type), depth + 1);
        }

        private static object ReadObject(object target, JsonObject json)
        {
            foreach (FieldInfo field in Fields(target.GetType()))
            {
                if (json.TryGetPropertyValue(field.Name, out JsonNode node))
                {
                    field.SetValue(target, ReadValue(node, field.FieldType, field.GetValue(target)));
                }
            }
            (target as ISerializationCallbackReceiver)?.OnAfterDeserialize();
            return target;
        }

        private static object ReadValue(JsonNode node, Type type, object existing)
        {
            bool isAsset = typeof(Object).IsAssignableFrom(type);
            if (node == null)
            {
                return type == typeof(string) || isAsset ? null : existing;
            }
            if (type.IsEnum)
            {
                return Enum.ToObject(type, node.Deserialize<long>(options));
            }
            if (type.IsPrimitive || type == typeof(string))
            {
                return node.Deserialize(type, options);
            }
            if (isAsset)
            {
                // Only a string value is taken as a path. Any other value, such as Unity's
                // instanceID object, gives null here.
                string path = node.GetValueKind() == JsonValueKind.String ? node.GetValue<string>() : "";
                return path == "" ? null : Resources.Load(path, type);
            }
            Type element = ElementType(type);
            if (element != null)
            {
                if (!(node is JsonArray array))
                {
                    return existing;
                }
                IList items = type.IsArray ? Array.CreateInstance(element, array.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < array.Count; i++)
                {
                    object item = ReadValue(array[i], element, null);
                    if (type.IsArray)
                    {
                        items[i] = item;
                    }
                    else
                    {
                        items.Add(item);
                    }
                }
                return items;
            }
            // A nested object present in the text is filled in place, so its missing fields keep their values.
            return node is JsonObject obj ? ReadObject(existing ?? CreateNew(type), obj) : existing;
        }

        /// <summary>A new instance by its parameterless constructor, or without one when it has none.</summary>
        private static object CreateNew(Type type)
        {
            if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null)
            {
                return Activator.CreateInstance(type, true);
            }
            return RuntimeHelpers.GetUninitializedObject(type);
        }

        /// <summary>The serialized fields of the type, base classes first, engine base classes excluded.</summary>
        private static FieldInfo[] Fields(Type type)
        {
            if (fieldsByType.TryGetValue(type, out FieldInfo[] cached))
            {
                return cached;
            }
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                if (t.Assembly == typeof(Object).Assembly && typeof(Object).IsAssignableFrom(t))
                {
                    break;
                }
                chain.Insert(0, t);
            }
            FieldInfo[] fields = chain
                .SelectMany(t => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
                .Where(f => IsSerializable(f.FieldType))
                .ToArray();
            fieldsByType[type] = fields;
            return fields;
        }

        private static bool IsSerializable(Type type)
        {
            if (IsLeaf(type))
            {
                return true;
            }
            Type element = ElementType(type);
            if (element != null)
            {
                return ElementType(element) == null && IsSerializable(element);
            }
            return (type.Attributes & TypeAttributes.Serializable) != 0 && !type.IsAbstract && !type.IsGenericTypeDefinition
                && type.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(type);
        }

        /// <summary>Primitive, string, enum or UnityEngine.Object: written as one value.</summary>
        private static bool IsLeaf(Type type)
        {
            return (type.IsPrimitive && type != typeof(IntPtr) && type != typeof(UIntPtr)) || type == typeof(string) || type.IsEnum
                || typeof(Object).IsAssignableFrom(type);
        }

        /// <summary>The element type of an array or List, else null.</summary>
        private static Type ElementType(Type type)
        {
            if (type.IsArray)
            {
                return type.GetArrayRank() == 1 ? type.GetElementType() : null;
            }
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
        }
    }
}
