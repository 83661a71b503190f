// Stand-in for the Unity engine (UnityEngine): GameObject, Component, Behaviour, MonoBehaviour and
// Transform, with Unity's hierarchy searches. Written from the plug-in's callers; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        /// <summary>Loaded from an asset bundle: not in the scene, and gets no Awake, Start or Update.</summary>
        internal bool isAsset;
        bool active = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Attach(new Transform());
            foreach (var type in components) AddComponent(type);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public int layer { get; set; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            if (!isAsset && activeInHierarchy)
                foreach (var mb in GetComponentsInChildren<MonoBehaviour>()) Host.Awake(mb);
        }

        internal T Attach<T>(T component) where T : Component
        {
            component.owner = this;
            components.Add(component);
            component.Register();
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var component = Attach((Component)Activator.CreateInstance(type, true));
            if (component is MonoBehaviour mb && !isAsset)
            {
                Host.Track(mb);
                if (activeInHierarchy) Host.Awake(mb);
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>Depth first, own object first; inactive objects only when asked.</summary>
        internal IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var child in transform.children.ToArray())
                foreach (var go in child.gameObject.Tree(includeInactive)) yield return go;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public Component GetComponentInChildren(Type type, bool includeInactive = false)
            => Tree(includeInactive).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
            => Tree(includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray();

        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            for (var t = transform; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy)
                    foreach (var c in t.gameObject.components.OfType<T>()) return c;
            return default;
        }

        static readonly Dictionary<PrimitiveType, Mesh> primitiveMeshes = new Dictionary<PrimitiveType, Mesh>();
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var go = new GameObject(type.ToString());
            if (!primitiveMeshes.TryGetValue(type, out var mesh) || !mesh) primitiveMeshes[type] = mesh = new Mesh { name = type.ToString() };
            go.AddComponent<MeshFilter>().sharedMesh = mesh;
            go.AddComponent<MeshRenderer>();
            if (type == PrimitiveType.Cube) go.AddComponent<BoxCollider>();
            else if (type == PrimitiveType.Sphere) go.AddComponent<SphereCollider>();
            else if (type == PrimitiveType.Plane || type == PrimitiveType.Quad) go.AddComponent<MeshCollider>();
            else go.AddComponent<CapsuleCollider>();
            return go;
        }

        internal static GameObject CloneTree(GameObject original, Transform parent, Action<Transform> place, out Dictionary<Object, Object> map)
        {
            map = new Dictionary<Object, Object>();
            var copy = CopyStructure(original, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
            copy.name = original.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, false);
            else
            {
                copy.transform.localPosition = original.transform.position;
                copy.transform.localRotation = original.transform.rotation;
            }
            place?.Invoke(copy.transform);
            var behaviours = copy.GetComponentsInChildren<MonoBehaviour>(true);
            foreach (var mb in behaviours) Host.Track(mb);
            foreach (var mb in behaviours) if (mb.gameObject.activeInHierarchy) Host.Awake(mb);
            return copy;
        }

        static GameObject CopyStructure(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { active = original.active, layer = original.layer };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (var c in original.components.Skip(1))
                map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (var child in original.transform.children)
                CopyStructure(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject => owner;
        public Transform transform => owner?.transform;
        public override string name { get => owner?.name; set { if (owner != null) owner.name = value; } }

        public T GetComponent<T>() => owner.GetComponent<T>();
        public Component GetComponent(Type type) => owner.GetComponent(type);
        public T[] GetComponents<T>() => owner.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => owner.GetComponentInChildren<T>(includeInactive);
        public Component GetComponentInChildren(Type type, bool includeInactive = false) => owner.GetComponentInChildren(type, includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>(bool includeInactive = false) => owner.GetComponentInParent<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public bool isActiveAndEnabled => m_Enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Transform parent { get => parentTransform; set => SetParent(value, true); }
        public Transform root => parentTransform == null ? this : parentTransform.root;

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 position = this.position;
            Quaternion rotation = this.rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                this.position = position;
                this.rotation = rotation;
            }
        }

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 TransformPoint(Vector3 point) => position + rotation * point;
        public Vector3 InverseTransformPoint(Vector3 point) => Quaternion.Inverse(rotation) * (point - position);

        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition)
        {
            var direction = worldPosition - position;
            if (direction.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(direction);
        }
    }
}
