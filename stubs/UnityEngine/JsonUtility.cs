// Stand-in for the Unity engine (not Unity's code): JsonUtility, which maps the serialized fields
// (public or [SerializeField]) by name, and the view files that give a blank prefab its nodes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        /// <summary>Empty text gives null (the type's default).</summary>
        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrWhiteSpace(json)) return default(T);
            using (var doc = JsonDocument.Parse(json))
            {
                // Whatever T is gets read, so a top-level array or number parses here. Unity's
                // FromJson accepts only JSON that represents an object and throws otherwise.
                return (T)Read(doc.RootElement, typeof(T));
            }
        }

        public static string ToJson(object obj)
        {
            return Write(obj).ToJsonString();
        }

        static object Read(JsonElement e, Type t)
        {
            if (e.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            if (t == typeof(bool)) return e.ValueKind == JsonValueKind.True || e.ValueKind == JsonValueKind.Number && e.GetDouble() != 0;
            if (t.IsEnum) return Enum.ToObject(t, e.GetInt64());
            if (t.IsPrimitive) return Convert.ChangeType(e.GetDouble(), t, CultureInfo.InvariantCulture);
            if (t.IsArray || typeof(IList).IsAssignableFrom(t))
            {
                Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
                foreach (var item in e.EnumerateArray()) list.Add(Read(item, et));
                if (!t.IsArray) return list;
                var arr = Array.CreateInstance(et, list.Count);
                list.CopyTo(arr, 0);
                return arr;
            }
            // Any class type is built and filled here, with or without [Serializable]. Unity's
            // serializer handles a field of a class type only when that class carries the
            // attribute.
            object obj = Activator.CreateInstance(t, true);
            foreach (var f in Fields(t))
            {
                if (e.TryGetProperty(f.Name, out var v)) f.SetValue(obj, Read(v, f.FieldType));
            }
            return obj;
        }

        static JsonNode Write(object v)
        {
            // A null string or object field is written as JSON null here. Unity writes a null
            // string as "" and a null class field as an object holding default values.
            if (v == null) return null;
            Type t = v.GetType();
            if (v is string s) return JsonValue.Create(s);
            if (v is bool b) return JsonValue.Create(b);
            if (t.IsEnum) return JsonValue.Create(Convert.ToInt64(v));
            if (t.IsPrimitive) return JsonNode.Parse(Convert.ToString(v, CultureInfo.InvariantCulture));
            if (v is IEnumerable items)
            {
                var arr = new JsonArray();
                foreach (var item in items) arr.Add(Write(item));
                return arr;
            }
            var o = new JsonObject();
            foreach (var f in Fields(t)) o[f.Name] = Write(f.GetValue(v));
            return o;
        }

        static IEnumerable<FieldInfo> Fields(Type t)
        {
            // Reflection on t returns no private fields declared in its base classes, so an
            // inherited private [SerializeField] field is neither read nor written here. Unity
            // serializes such fields.
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))) yield return f;
            }
        }
    }

    /// <summary>
    /// Reads a view file: an object whose keys are node paths under the prefab. A node's value
    /// may give "localPosition" ([x, y]), "active" (false for a node the prefab kept off) and, by
    /// component type name, values for that component's fields: numbers, a node path for one node
    /// or component, or node paths for a list of Transforms or components.
    /// </summary>
    static class ViewFile
    {
        internal static void Build(GameObject root, string json)
        {
            using (var doc = JsonDocument.Parse(json))
            {
                foreach (var node in doc.RootElement.EnumerateObject())
                {
                    Transform t = root.transform.Find(node.Name);
                    foreach (var prop in node.Value.EnumerateObject())
                    {
                        if (prop.Name == "localPosition")
                        {
                            var p = prop.Value;
                            t.localPosition = new Vector3(p[0].GetSingle(), p[1].GetSingle(), 0);
                            continue;
                        }
                        if (prop.Name == "active")
                        {
                            t.gameObject.SetActive(prop.Value.GetBoolean());
                            continue;
                        }
                        Component c = t.gameObject.GetComponent(FindType(prop.Name));
                        foreach (var fv in prop.Value.EnumerateObject())
                        {
                            FieldInfo f = c.GetType().GetField(fv.Name);
                            if (fv.Value.ValueKind == JsonValueKind.Number)
                            {
                                f.SetValue(c, Convert.ChangeType(fv.Value.GetDouble(), f.FieldType, CultureInfo.InvariantCulture));
                                continue;
                            }
                            if (fv.Value.ValueKind == JsonValueKind.String)
                            {
                                f.SetValue(c, Node(root.transform.Find(fv.Value.GetString()), f.FieldType));
                                continue;
                            }
                            if (f.FieldType == typeof(Vector3))
                            {
                                var v = fv.Value;
                                f.SetValue(c, new Vector3(v[0].GetSingle(), v[1].GetSingle(), v[2].GetSingle()));
                                continue;
                            }
                            Type et = f.FieldType.GetGenericArguments()[0];
                            var list = (IList)Activator.CreateInstance(f.FieldType);
                            foreach (var path in fv.Value.EnumerateArray())
                            {
                                Transform item = root.transform.Find(path.GetString());
                                list.Add(Node(item, et));
                            }
                            f.SetValue(c, list);
                        }
                    }
                }
            }
        }

        static object Node(Transform t, Type type)
        {
            return type == typeof(Transform) ? t : type == typeof(GameObject) ? t.gameObject : (object)t.gameObject.GetComponent(type);
        }

        static Type FindType(string name)
        {
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(name);
                if (t != null) return t;
            }
            throw new ArgumentException("no component type " + name);
        }
    }
}
