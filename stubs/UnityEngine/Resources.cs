// Stand-in for Unity's Resources folders: prefabs read from Resources/<path>.prefab.json, text files, blank art.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Loads what the build's Resources folder holds. Prefabs are assets: they get no messages until instantiated.
    /// Art and audio mixers are blank placeholders named after their path.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<(string, Type), Object> _loaded = new Dictionary<(string, Type), Object>();
        private static readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();

        public static string RootPath => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type type)
        {
            if (!_loaded.TryGetValue((path, type), out var asset) || asset == null)
            {
                asset = _loaded[(path, type)] = LoadNew(path, type);
            }
            return asset;
        }

        private static Object LoadNew(string path, Type type)
        {
            string file = Path.Combine(RootPath, path);
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                if (!File.Exists(file + ".prefab.json"))
                {
                    return null;
                }
                var prefab = BuildPrefab(JObject.Parse(File.ReadAllText(file + ".prefab.json")));
                return type == typeof(GameObject) ? prefab : prefab.GetComponent(type);
            }
            // With type Object, the stub returns only a .json or .txt text file and gives null
            // when the path names only a prefab. Unity's untyped Load returns whatever asset is at
            // the path, a prefab included.
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                string textPath = new[] { ".json", ".txt" }.Select(ext => file + ext).FirstOrDefault(File.Exists);
                return textPath == null ? null : new TextAsset(File.ReadAllText(textPath)) { name = Path.GetFileName(path) };
            }
            // Any other type gets a blank object even when no file exists at the path. Unity's
            // Resources.Load returns null for a missing asset.
            var placeholder = (Object)Activator.CreateInstance(type, true);
            placeholder.name = Path.GetFileName(path);
            return placeholder;
        }

        internal static void Reset() => _loaded.Clear();

        internal static Type FindType(string fullName)
        {
            if (!_types.TryGetValue(fullName, out var type))
            {
                type = _types[fullName] = AppDomain.CurrentDomain.GetAssemblies()
                    .Select(a => a.GetType(fullName)).FirstOrDefault(t => t != null)
                    ?? throw new InvalidOperationException("Unknown component type " + fullName);
            }
            return type;
        }

        // Objects first, then the fields, so that a field can name any object of the prefab.
        private static GameObject BuildPrefab(JObject json)
        {
            var fields = new List<(object component, JObject values)>();
            EngineLoop.BuildingAsset = true;
            try
            {
                GameObject root = BuildNode(json, null, fields);
                foreach (var (component, values) in fields)
                {
                    SetFields(component, values, root);
                }
                return root;
            }
            finally
            {
                EngineLoop.BuildingAsset = false;
            }
        }

        private static GameObject BuildNode(JObject node, Transform parent, List<(object, JObject)> fields)
        {
            var go = new GameObject((string)node["name"] ?? "GameObject") { _active = (bool?)node["active"] ?? true };
            go.transform.SetParent(parent, false);
            if (node["position"] is JArray position)
            {
                go.transform.localPosition = (Vector3)Convert(position, typeof(Vector3), go);
            }
            foreach (JObject entry in node["components"] ?? new JArray())
            {
                Type type = FindType((string)entry["type"]);
                Component component = type == typeof(Transform) ? go.transform : go.AddComponent(type);
                if (entry["fields"] is JObject values)
                {
                    fields.Add((component, values));
                }
            }
            foreach (JObject child in node["children"] ?? new JArray())
            {
                BuildNode(child, go.transform, fields);
            }
            return go;
        }

        private static void SetFields(object target, JObject values, GameObject root)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (var property in values.Properties())
            {
                var member = target.GetType().GetMember(property.Name, flags).FirstOrDefault()
                    ?? BaseFields(target.GetType()).FirstOrDefault(f => f.Name == property.Name)
                    ?? throw new InvalidOperationException(target.GetType() + " has no field " + property.Name);
                if (member is FieldInfo field)
                {
                    field.SetValue(target, Convert(property.Value, field.FieldType, root));
                }
                else if (member is PropertyInfo prop)
                {
                    prop.SetValue(target, Convert(property.Value, prop.PropertyType, root));
                }
            }
        }

        private static IEnumerable<FieldInfo> BaseFields(Type type)
        {
            for (var t = type.BaseType; t != null; t = t.BaseType)
            {
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    yield return field;
                }
            }
        }

        private static object Convert(JToken token, Type type, GameObject root)
        {
            if (token.Type == JTokenType.Null)
            {
                return null;
            }
            if (typeof(Object).IsAssignableFrom(type) || type.IsInterface && token.Type == JTokenType.String)
            {
                string reference = (string)token;
                if (reference.StartsWith("@"))
                {
                    return Load(reference.Substring(1), type);
                }
                string[] parts = reference.Split(':');
                Transform node = parts[0] == "" ? root.transform : root.transform.Find(parts[0])
                    ?? throw new InvalidOperationException("No object " + parts[0] + " in prefab " + root.name);
                if (type == typeof(GameObject))
                {
                    return node.gameObject;
                }
                Type wanted = parts.Length > 1 ? FindComponentType(parts[1]) : type;
                return node.gameObject.GetComponent(wanted);
            }
            if (token is JArray array)
            {
                float F(int i) => (float)array[i];
                if (type == typeof(Vector3))
                {
                    return new Vector3(F(0), F(1), array.Count > 2 ? F(2) : 0f);
                }
                if (type == typeof(Vector2))
                {
                    return new Vector2(F(0), F(1));
                }
                if (type == typeof(Color))
                {
                    return new Color(F(0), F(1), F(2), array.Count > 3 ? F(3) : 1f);
                }
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = array.Select(t => Convert(t, element, root)).ToArray();
                if (type.IsArray)
                {
                    var result = Array.CreateInstance(element, items.Length);
                    Array.Copy(items, result, items.Length);
                    return result;
                }
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in items)
                {
                    list.Add(item);
                }
                return list;
            }
            if (type.IsEnum)
            {
                return token.Type == JTokenType.String ? Enum.Parse(type, (string)token) : Enum.ToObject(type, (int)token);
            }
            if (token is JObject obj && !type.IsPrimitive && type != typeof(string))
            {
                object instance = Activator.CreateInstance(type, true);
                SetFields(instance, obj, root);
                return instance;
            }
            return token.ToObject(type);
        }

        private static Type FindComponentType(string name) =>
            name.Contains('.') ? FindType(name) : AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                .First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
    }
}
