// Stand-in for the Unity engine (UnityEngine): rigidbodies moved by velocity, force and drag, and
// trigger boxes sending OnTriggerEnter, OnTriggerStay and OnTriggerExit. Written from the
// plug-in's callers; not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
    public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1f, drag, angularDrag = 0.05f;
        public bool isKinematic;
        public RigidbodyInterpolation interpolation;
        Vector3 pendingAcceleration, pendingVelocity;

        public Vector3 position { get => transform.position; set => transform.position = value; }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Force) pendingAcceleration += force / mass;
            else if (mode == ForceMode.Acceleration) pendingAcceleration += force;
            else if (mode == ForceMode.Impulse) pendingVelocity += force / mass;
            else pendingVelocity += force;
        }

        /// <summary>
        /// This stub has an empty body, unlike Unity, which recomputes the centre of mass.
        /// </summary>
        public void ResetCenterOfMass() { }

        internal void Integrate(float dt)
        {
            velocity += pendingAcceleration * dt + pendingVelocity;
            pendingAcceleration = pendingVelocity = Vector3.zero;
            velocity *= Math.Max(0f, 1f - drag * dt);
            angularVelocity *= Math.Max(0f, 1f - angularDrag * dt);
            position += velocity * dt;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>(true);
        internal bool Live => this && enabled && !gameObject.isAsset && gameObject.activeInHierarchy;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>Whether a point lies in the box, turned with its transform.</summary>
        internal bool Contains(Vector3 point)
        {
            var p = transform.InverseTransformPoint(point) - center;
            return Math.Abs(p.x) <= size.x / 2 && Math.Abs(p.y) <= size.y / 2 && Math.Abs(p.z) <= size.z / 2;
        }
    }

    public class SphereCollider : Collider { }
    public class CapsuleCollider : Collider { }
    public class MeshCollider : Collider { }
    public class Joint : Component { public Rigidbody connectedBody; }

    public static class Physics
    {
        static HashSet<(BoxCollider, Collider)> contacts = new HashSet<(BoxCollider, Collider)>();

        internal static void Simulate(float dt)
        {
            foreach (var rb in Object.live.OfType<Rigidbody>().ToArray())
                if (rb && !rb.isKinematic && !rb.gameObject.isAsset && rb.gameObject.activeInHierarchy) rb.Integrate(dt);

            var colliders = Object.live.OfType<Collider>().Where(c => c.Live).ToArray();
            var now = new HashSet<(BoxCollider, Collider)>();
            foreach (var box in colliders.OfType<BoxCollider>().Where(b => b.isTrigger))
            {
                var body = box.attachedRigidbody;
                foreach (var other in colliders)
                    if (other != box && (other.attachedRigidbody == null || other.attachedRigidbody != body) && box.Contains(other.transform.position))
                        now.Add((box, other));
            }
            foreach (var pair in now)
            {
                if (!contacts.Contains(pair)) Send(pair.Item1, "OnTriggerEnter", pair.Item2);
                Send(pair.Item1, "OnTriggerStay", pair.Item2);
            }
            // A pair ends with OnTriggerExit only when both colliders are still there and apart.
            foreach (var pair in contacts)
                if (!now.Contains(pair) && pair.Item1.Live && pair.Item2.Live) Send(pair.Item1, "OnTriggerExit", pair.Item2);
            contacts = now;
        }

        static void Send(BoxCollider trigger, string message, Collider other)
        {
            // Messages go only to the trigger's side, unlike Unity, which also sends them to the
            // other collider's object.
            var targets = new List<GameObject> { trigger.gameObject };
            var body = trigger.attachedRigidbody;
            if (body && body.gameObject != trigger.gameObject) targets.Add(body.gameObject);
            foreach (var go in targets)
                foreach (var mb in go.GetComponents<MonoBehaviour>())
                    if (mb && mb.started && other) Host.Send(mb, message, other);
        }
    }
}
