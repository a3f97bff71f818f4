// Stand-in for the Unity player loop: the host's side of the stand-in engine. The host builds
// the scene, sets Screen and Input, then calls Engine.Frame once a frame, as Unity would run it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object target, double due)> pendingDestroy = new List<(Object, double)>();
        internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static double now;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Empties the scene and resets time, input, records and settings.</summary>
        public static void Reset()
        {
            objects.Clear(); pendingDestroy.Clear(); invokes.Clear(); coroutines.Clear();
            now = 0;
            Time.Reset(); Input.Reset(); GUI.Reset(); Debug.messages.Clear();
            Application.requests.Clear(); Handheld.movies.Clear(); Shader.Reset(); Physics.Reset();
            AudioListener.volume = 1; Terrain.activeTerrain = null;
            RenderSettings.ambientLight = RenderSettings.fogColor = default;
        }

        /// <summary>Takes an object and its children out of the scene, as a prefab asset.</summary>
        public static GameObject MakePrefab(GameObject prefab)
        {
            objects.Remove(prefab);
            foreach (var child in prefab.transform.children) MakePrefab(child.gameObject);
            return prefab;
        }

        /// <summary>Runs one frame of the given length in unscaled seconds.</summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            now += Time.deltaTime;
            Time.time = (float)now;
            Time.frameCount++;
            foreach (var go in Active()) Wake(go);
            foreach (var b in Behaviours(b => b.awoken && !b.started))
                {
                    b.started = true;
                    if (Call(b, "Start", null) is IEnumerator routine) b.StartCoroutine(routine);
                }
            // FixedUpdate runs exactly once per frame, with that frame's deltaTime, and only while
            // time moves. Unity instead runs it on its own fixed timestep, zero or more times a
            // frame.
            if (Time.deltaTime > 0)
            {
                foreach (var b in Behaviours(b => b.started)) Call(b, "FixedUpdate", null);
                Physics.Step(Time.deltaTime);
            }
            foreach (var b in Behaviours(b => b.started)) Call(b, "Update", null);
            foreach (var i in invokes.Where(i => i.due <= now).ToList())
            {
                invokes.Remove(i);
                if (i.owner) Call(i.owner, i.method, null);
            }
            foreach (var c in coroutines.ToList())
                if (!c.owner || !c.owner.gameObject.active) coroutines.Remove(c);
                else if (Time.frameCount >= c.wakeFrame && now >= c.wakeTime && !Step(c)) coroutines.Remove(c);
            // Each behaviour gets OnGUI once per frame here, whereas Unity calls it once for every
            // GUI event, Layout and Repaint included.
            GUI.Reset();
            foreach (var b in Behaviours(b => b.started))
            {
                GUI.BeginCall();
                Call(b, "OnGUI", null);
            }
            foreach (var d in pendingDestroy.Where(d => d.due <= now).ToList())
            {
                pendingDestroy.Remove(d);
                if (d.target) d.target.DestroyNow();
            }
            Input.EndFrame();
        }

        static List<GameObject> Active() => objects.Where(g => g.active).ToList();

        // The enabled behaviours of the active objects that are at the given stage.
        static List<MonoBehaviour> Behaviours(Func<MonoBehaviour, bool> stage) =>
            Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled && stage(b)).ToList();

        internal static void Wake(GameObject go)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                if (!b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake", null);
                    Call(b, "Main", null);
                }
        }

        // Runs a coroutine to its next yield; false once it has ended.
        internal static bool Step(Coroutine c)
        {
            if (!c.routine.MoveNext()) return false;
            c.wakeFrame = Time.frameCount + 1;
            // Only WaitForSeconds is understood. Any other yielded value, a nested routine
            // included, just waits one frame, unlike Unity, which also waits on nested coroutines
            // and end-of-frame yields.
            c.wakeTime = c.routine.Current is WaitForSeconds w ? now + w.seconds : 0;
            return true;
        }

        // Calls the method of that name on every MonoBehaviour of the object; true if one had it.
        internal static bool Send(GameObject go, string name, object value)
        {
            bool received = false;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                if (Find(b.GetType(), name) != null)
                {
                    received = true;
                    Call(b, name, value);
                }
            return received;
        }

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        static object Call(MonoBehaviour b, string name, object value)
        {
            MethodInfo m = Find(b.GetType(), name);
            if (m == null) return null;
            try
            {
                return m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                // The script's exception is rethrown and stops the whole frame. Unity would log it
                // and go on with the other scripts.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }
}
