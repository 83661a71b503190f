// Stand-in for the Unity engine (UnityEngine): Object, with Unity's null semantics, Instantiate,
// Destroy and the object searches. Written from the plug-in's callers; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// An enum whose values are not defined gives no warning here.
    /// </summary>
    [Flags]
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        static int nextId;
        /// <summary>Every live object, scene objects and assets alike.</summary>
        internal static readonly List<Object> live = new List<Object>();
        internal bool alive, destroyed;
        int id;
        string objectName = "";

        public Object()
        {
            // As in Unity, a component or scriptable object made with new has no engine object
            // behind it and compares equal to null.
            if (!(this is Component) && !(this is ScriptableObject)) Register();
        }

        internal void Register()
        {
            id = --nextId;
            alive = true;
            live.Add(this);
        }

        public virtual string name { get => objectName; set => objectName = value ?? ""; }
        public HideFlags hideFlags { get; set; }
        public int GetInstanceID() => id;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        static bool IsNull(Object o) => ReferenceEquals(o, null) || !o.alive || o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => Instantiate(original, position, rotation, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
            => (T)Clone(original, parent, transform =>
            {
                transform.position = position;
                transform.rotation = rotation;
            });

        static Object Clone(Object original, Transform parent, Action<Transform> place = null)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is ScriptableObject so)
            {
                // The copy is registered without Awake or OnEnable being called, unlike Unity,
                // which calls them on an instantiated ScriptableObject.
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType());
                var map = new Dictionary<Object, Object> { [so] = copy };
                CopyFields(so, copy, map);
                copy.Register();
                copy.name = so.name + "(Clone)";
                return copy;
            }
            if (original is GameObject go) return GameObject.CloneTree(go, parent, place, out _);
            if (original is Component c)
            {
                GameObject.CloneTree(c.gameObject, parent, place, out var map);
                return map[c];
            }
            throw new NotSupportedException("Instantiate of " + original.GetType());
        }

        /// <summary>Copies the serialized fields (public or [SerializeField]), pointing references
        /// into the original at their copies.</summary>
        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (var f in SerializedFields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map));
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        internal static FieldInfo[] SerializedFields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var fields)) return fields;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
                        && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        list.Add(f);
            return fieldCache[type] = list.ToArray();
        }

        static object CopyValue(object value, Type type, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case string _: return value;
                case Array array:
                    var elementType = array.GetType().GetElementType();
                    var newArray = Array.CreateInstance(elementType, array.Length);
                    for (int i = 0; i < array.Length; i++) newArray.SetValue(CopyValue(array.GetValue(i), elementType, map), i);
                    return newArray;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    var itemType = value.GetType().GetGenericArguments()[0];
                    foreach (var item in list) newList.Add(CopyValue(item, itemType, map));
                    return newList;
            }
            var vt = value.GetType();
            // Structs are returned as they are. References inside a struct into the cloned object
            // therefore keep pointing at the original, unlike Unity, which remaps them to the
            // copies.
            if (vt.IsValueType || !vt.IsDefined(typeof(SerializableAttribute), false)) return value;
            // Serializable plain classes and structs are copied by value, as Unity serializes them.
            var copy = Activator.CreateInstance(vt);
            CopyFields(value, copy, map);
            return copy;
        }

        public static void Destroy(Object obj) => Host.Destroy(obj);

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type)
            => live.OfType<Component>().FirstOrDefault(c => type.IsInstanceOfType(c) && c && !c.gameObject.isAsset && c.gameObject.activeInHierarchy
                && (!(c is Behaviour b) || b.enabled))
               ?? (Object)live.OfType<GameObject>().FirstOrDefault(g => type.IsInstanceOfType(g) && !g.isAsset && g.activeInHierarchy);
    }

    public static class Resources
    {
        /// <summary>Every live object of the type, assets and inactive objects included.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object => Object.live.OfType<T>().Where(o => o).ToArray();
        public static Object[] FindObjectsOfTypeAll(Type type) => Object.live.Where(o => o && type.IsInstanceOfType(o)).ToArray();
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// This stub only registers the new object, unlike Unity, whose CreateInstance also calls
        /// Awake and OnEnable on it.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var so = (T)Activator.CreateInstance(typeof(T));
            so.Register();
            return so;
        }
    }
}
