// Stand-in for the Unity engine (UnityEngine): AssetBundle and JsonUtility. The stand-in bundle is
// JSON: textures, materials and prefabs (objects with components, field values and children).
// Written from the plug-in's callers; not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        readonly JObject content;
        readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        AssetBundle(JObject content) => this.content = content;

        public static AssetBundle LoadFromStream(Stream stream)
        {
            using (var reader = new StreamReader(stream))
                return new AssetBundle(JObject.Parse(reader.ReadToEnd()));
        }

        public T LoadAsset<T>(string name) where T : Object => LoadAsset(name) as T;

        /// <summary>The named asset, made on first load and the same object after; null when absent.</summary>
        public Object LoadAsset(string name)
        {
            if (loaded.TryGetValue(name, out var asset) && asset) return asset;
            JToken Find(string kind) => content[kind]?.FirstOrDefault(t => (string)t["name"] == name);
            if (Find("textures") is JToken tex) asset = new Texture2D((int)tex["width"], (int)tex["height"]);
            else if (Find("materials") != null) asset = new Material();
            else if (Find("prefabs") is JToken prefab) asset = Build(prefab, null);
            else return null;
            asset.name = name;
            return loaded[name] = asset;
        }

        static GameObject Build(JToken spec, Transform parent)
        {
            var go = new GameObject((string)spec["name"]) { isAsset = true };
            if (spec["active"] != null) go.SetActive((bool)spec["active"]);
            if (spec["position"] is JArray p) go.transform.localPosition = new Vector3((float)p[0], (float)p[1], (float)p[2]);
            go.transform.SetParent(parent, false);
            foreach (var c in spec["components"] ?? new JArray())
            {
                var type = FindType((string)c["type"]);
                var component = go.AddComponent(type);
                if (c["fields"] is JObject fields) JsonUtility.FromJsonOverwrite(fields.ToString(), component);
            }
            foreach (var child in spec["children"] ?? new JArray()) Build(child, go.transform);
            return go;
        }

        static Type FindType(string name)
            => AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
                   .FirstOrDefault(t => typeof(Component).IsAssignableFrom(t) && (t.FullName == name || t.Name == name))
               ?? throw new InvalidDataException("No component type " + name);
    }

    public static class JsonUtility
    {
        /// <summary>Public and [SerializeField] fields only, leaving out references to engine objects.</summary>
        class FieldsOnly : DefaultContractResolver
        {
            protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
                => Object.SerializedFields(type).Where(f => !Refers(f.FieldType)).Select(f =>
                {
                    var property = base.CreateProperty(f, memberSerialization);
                    property.Readable = property.Writable = true;
                    return property;
                }).ToList();

            static bool Refers(Type t) => typeof(Object).IsAssignableFrom(t)
                || (t.IsArray && Refers(t.GetElementType())) || (t.IsGenericType && t.GetGenericArguments().Any(Refers));
        }

        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldsOnly(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj, settings);
        public static void FromJsonOverwrite(string json, object objectToOverwrite) => JsonConvert.PopulateObject(json, objectToOverwrite, settings);
    }
}
