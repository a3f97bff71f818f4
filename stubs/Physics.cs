// Stand-in for Unity's physics (UnityEngine): sphere colliders, rigidbodies that move in each
// fixed step, raycasts, overlap tests and OnCollisionEnter when a body comes to touch a collider.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        internal virtual Vector3 worldCenter => transform.position;
        internal virtual float worldRadius => 0;

        /// <summary>The rigidbody on this object or the nearest parent.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t; t = t.parent)
                    if (t.rigidbody) return t.rigidbody;
                return null;
            }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override Vector3 worldCenter => transform.position + transform.TransformDirection(Vector3.Scale(transform.lossyScale, center));
        internal override float worldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
        }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Rigidbody rigidbody => collider.attachedRigidbody;
        public Transform transform => rigidbody ? rigidbody.transform : collider.transform;
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;
    }

    public class Collision
    {
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts;
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
        public Rigidbody rigidbody => collider.attachedRigidbody;
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;
        Vector3 force;

        public void AddForce(Vector3 force) => this.force += force;
        /// <summary>
        /// The position is ignored, so no turning results. In Unity, a force applied away from the
        /// centre of mass also adds torque.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position) => AddForce(force);

        /// <summary>Pushes away from the explosion, weaker with distance and none past the radius.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
            float distance = Vector3.Distance(ClosestPointOnBounds(explosionPosition), explosionPosition);
            if (distance <= explosionRadius)
                AddForce((transform.position - from).normalized * explosionForce * (1 - distance / explosionRadius));
        }

        public Vector3 ClosestPointOnBounds(Vector3 position)
        {
            if (!(collider is SphereCollider s)) return transform.position;
            Vector3 offset = position - s.worldCenter;
            return offset.magnitude <= s.worldRadius ? position : s.worldCenter + offset.normalized * s.worldRadius;
        }

        /// <summary>
        /// Only added forces change velocity here. There is no gravity and no drag, both of which a
        /// Unity rigidbody applies by default.
        /// </summary>
        internal void Move(float dt)
        {
            velocity += force / mass * dt;
            force = Vector3.zero;
            transform.position += velocity * dt;
        }
    }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() => Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().ToList();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            bool found = false;
            foreach (var c in Colliders())
            {
                Vector3 oc = origin - c.worldCenter;
                float b = Vector3.Dot(oc, dir), cc = Vector3.Dot(oc, oc) - c.worldRadius * c.worldRadius, disc = b * b - cc;
                if (cc <= 0 || disc < 0) continue;
                float t = -b - (float)Math.Sqrt(disc);
                if (t < 0 || t > distance) continue;
                distance = t;
                Vector3 point = origin + dir * t;
                hitInfo = new RaycastHit { point = point, normal = (point - c.worldCenter).normalized, distance = t, collider = c };
                found = true;
            }
            return found;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Colliders().Where(c => Vector3.Distance(c.worldCenter, position) <= radius + c.worldRadius).ToArray();

        /// <summary>
        /// Bodies are moved and told about new contacts but never pushed apart, so they pass
        /// through each other. Unity's solver resolves the overlap.
        /// </summary>
        internal static void Step(float dt)
        {
            var colliders = Colliders();
            foreach (var body in Object.FindObjectsOfType(typeof(Rigidbody)).Cast<Rigidbody>())
            {
                Vector3 start = body.transform.position;
                body.Move(dt);
                Vector3 path = body.transform.position - start;
                foreach (var mine in colliders.Where(c => c.gameObject == body.gameObject))
                    foreach (var other in colliders.Where(c => c.attachedRigidbody != body))
                    {
                        var pair = (mine, other);
                        float? when = Touch(mine.worldCenter - path, path, other.worldCenter, mine.worldRadius + other.worldRadius);
                        if (when == null) { touching.Remove(pair); touching.Remove((other, mine)); continue; }
                        if (!touching.Add(pair) || touching.Contains((other, mine))) continue;
                        Vector3 at = mine.worldCenter - path * (1 - when.Value), normal = (at - other.worldCenter).normalized;
                        Vector3 point = other.worldCenter + normal * other.worldRadius;
                        Vector3 relative = body.velocity - (other.attachedRigidbody ? other.attachedRigidbody.velocity : Vector3.zero);
                        Engine.Send(body.gameObject, "OnCollisionEnter", Hit(other, relative, point, normal));
                        Engine.Send(other.gameObject, "OnCollisionEnter", Hit(mine, -relative, point, -normal));
                    }
            }
        }

        static Collision Hit(Collider other, Vector3 relative, Vector3 point, Vector3 normal) =>
            new Collision { collider = other, relativeVelocity = relative, contacts = new[] { new ContactPoint { point = point, normal = normal } } };

        // The first fraction of the path from start at which the spheres touch, or null if they don't.
        static float? Touch(Vector3 start, Vector3 path, Vector3 center, float reach)
        {
            Vector3 oc = start - center;
            float cc = Vector3.Dot(oc, oc) - reach * reach;
            if (cc <= 0) return 0;
            float a = Vector3.Dot(path, path), b = Vector3.Dot(oc, path), disc = b * b - a * cc;
            if (a == 0 || disc < 0) return null;
            float t = (-b - (float)Math.Sqrt(disc)) / a;
            return t >= 0 && t <= 1 ? t : null;
        }

        internal static void Reset() => touching.Clear();
    }
}
