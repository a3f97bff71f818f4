// Stand-in for Unity's object model (UnityEngine): objects, game objects, components, the
// transform hierarchy, messages, Instantiate and Destroy. The frame loop is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;
        public static bool operator ==(Object a, Object b) => !a || !b ? !a && !b : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object obj) => Destroy(obj, 0);
        public static void Destroy(Object obj, float t)
        {
            if (obj) Engine.pendingDestroy.Add((obj, Engine.now + t));
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = Engine.objects.Where(g => g.active)
                .SelectMany<GameObject, Object>(g => type == typeof(GameObject) ? new Object[] { g } : g.components.Where(type.IsInstanceOfType)).ToArray();
            Array result = Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return (Object[])result;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, null, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform))
                    CopyFields(c, (Component)pair.Value, map);
            foreach (var go in map.Values.OfType<GameObject>())
                if (go.active) Engine.Wake(go);
            return map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            // The copy keeps the source's exact name here, while Unity's Instantiate appends
            // "(Clone)" to the top copy's name.
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            Transform from = source.transform, to = copy.transform;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            if ((object)parent != null) { to.parentTransform = parent; parent.children.Add(to); }
            map[source] = copy;
            map[from] = to;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var made = (Component)Activator.CreateInstance(c.GetType());
                made.go = copy;
                copy.components.Add(made);
                map[c] = made;
            }
            foreach (var child in from.children) Copy(child.gameObject, to, map);
            return copy;
        }

        // Copies what Unity serializes: public fields that are not [NonSerialized], with references
        // into the copied hierarchy pointing at the copies.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized) f.SetValue(to, Remap(f.GetValue(from), map));
        }

        /// <summary>
        /// Only Objects inside the copied hierarchy and arrays are handled. Any other reference,
        /// such as a List or a [Serializable] class instance, stays shared between original and
        /// copy, whereas Unity serializes those by value and gives the clone its own. Private
        /// [SerializeField] fields, which Unity also copies, are skipped by CopyFields.
        /// </summary>
        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out var copy)) return copy;
            if (value is Array a)
            {
                var b = (Array)a.Clone();
                for (int i = 0; i < b.Length; i++) b.SetValue(Remap(b.GetValue(i), map), i);
                return b;
            }
            return value;
        }

        internal virtual void DestroyNow() => destroyed = true;
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public bool active = true;
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { go = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public AudioSource audio => GetComponent<AudioSource>();
        public Animation animation => GetComponent<Animation>();

        public void SetActiveRecursively(bool state)
        {
            active = state;
            foreach (var child in transform.children) child.gameObject.SetActiveRecursively(state);
        }

        public bool CompareTag(string tag) => this.tag == tag;
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        /// <summary>
        /// The component is created and attached here without any Awake call, while Unity runs
        /// Awake on a new MonoBehaviour inside AddComponent.
        /// </summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!GetComponent(need.m_Type0)) AddComponent(need.m_Type0);
            var c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Engine.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// Compares the whole name only. Unity's Find also accepts a path, with parent and child
        /// names joined by "/", and such a path never matches here.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.active && g.name == name);
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        /// <summary>
        /// Any tag with no match gives null in this stub, even one that was never defined, while
        /// Unity throws for a tag missing from its tag list.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.active && g.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.active && g.tag == tag).ToArray();

        internal override void DestroyNow()
        {
            foreach (var child in transform.children.ToList()) child.gameObject.DestroyNow();
            foreach (var c in components) c.destroyed = true;
            base.DestroyNow();
            Engine.objects.Remove(this);
            transform.parent?.children.Remove(transform);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }

        public bool CompareTag(string tag) => go.tag == tag;
        public Component GetComponent(Type type) => go.GetComponent(type);
        public Component GetComponent(string type) => go.GetComponent(type);
        public T GetComponent<T>() where T : Component => go.GetComponent<T>();

        public Component GetComponentInChildren(Type type)
        {
            if (go.active && GetComponent(type) is Component c) return c;
            return transform.children.Select(t => t.GetComponentInChildren(type)).FirstOrDefault(c => (object)c != null);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options) => go.SendMessage(methodName, value, options);

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            for (Transform t = transform; (object)t != null; t = t.parent) received |= Engine.Send(t.gameObject, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName)
        {
            if (!Broadcast(transform, methodName)) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        static bool Broadcast(Transform t, string methodName)
        {
            bool received = Engine.Send(t.gameObject, methodName, null);
            foreach (var child in t.children.ToList()) received |= Broadcast(child, methodName);
            return received;
        }

        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public AudioSource audio => GetComponent<AudioSource>();
        public GUITexture guiTexture => GetComponent<GUITexture>();
        public GUIText guiText => GetComponent<GUIText>();
        public Animation animation => GetComponent<Animation>();
        public Renderer renderer => GetComponent<Renderer>();
        public Light light => GetComponent<Light>();
        public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
        public Collider collider => GetComponent<Collider>();

        internal override void DestroyNow()
        {
            base.DestroyNow();
            go.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class YieldInstruction { }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double wakeTime;
        internal int wakeFrame;
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.now + time));

        public Coroutine StartCoroutine(IEnumerator routine) => StartCoroutine_Auto(routine);
        public Coroutine StartCoroutine_Auto(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            if (Engine.Step(c)) Engine.coroutines.Add(c);
            return c;
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => parent ? parent.TransformPoint(localPosition) : localPosition;
            set => localPosition = parent ? parent.InverseTransformPoint(value) : value;
        }

        public Quaternion rotation
        {
            get => parent ? parent.rotation * localRotation : localRotation;
            set => localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value;
        }

        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                // Reparenting keeps world position and rotation but leaves localScale unchanged,
                // so the world scale can change. Unity also adjusts localScale to keep the world
                // scale.
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Transform root => parent ? parent.root : this;

        Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parent ? parent.TransformPoint(local) : local;
        }

        Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parent) p = parent.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
        }

        internal Vector3 lossyScale => parent ? Vector3.Scale(parent.lossyScale, localScale) : localScale;

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public void Rotate(Vector3 eulerAngles) => localRotation = localRotation * Quaternion.Euler(eulerAngles);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        public void Translate(Vector3 translation) => position += TransformDirection(translation);
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);

        public void DetachChildren()
        {
            foreach (var child in children.ToList()) child.parent = null;
        }
    }
}
