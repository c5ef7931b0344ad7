// Stand-in for the Unity engine's player loop. Unity has no such class: the host calls Frame()
// where Unity would run a frame, and Press() where a player would press a key.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(Object target, float delay)> destroys = new List<(Object, float)>();
        static readonly List<(MonoBehaviour owner, string method, float delay)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
        static int loading, frameCount;

        /// <summary>Holds the key down during the next frame only.</summary>
        public static void Press(KeyCode key) { keysPressed.Add(key); }

        /// <summary>
        /// Runs one frame of 1/60 s in scaled time: physics (not while time stands still), then the
        /// host's input (a button press, as Unity's event system handles it), Start, Update, timers,
        /// coroutines, LateUpdate, destroys and a requested scene load.
        /// </summary>
        public static void Frame(Action input = null)
        {
            frameCount++;
            keysDown.Clear();
            keysDown.UnionWith(keysPressed);
            keysPressed.Clear();
            if (Time.timeScale > 0f) Physics.Step();
            input?.Invoke();
            float dt = Time.deltaTime;

            foreach (var b in Behaviours())
            {
                if (b.started || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in Behaviours())
                if (b.started && b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");

            foreach (var inv in invokes.ToArray())
            {
                invokes.Remove(inv);
                if (!inv.owner) continue;
                if (inv.delay - dt > 0f) invokes.Add((inv.owner, inv.method, inv.delay - dt));
                else Call(inv.owner, inv.method);
            }
            foreach (var co in coroutines.ToArray())
            {
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
                if (co.startFrame == frameCount || (co.wait -= dt) > 0f) continue;
                Step(co);
            }

            foreach (var b in Behaviours())
                if (b.started && b.enabled && b.gameObject.activeInHierarchy) Call(b, "LateUpdate");

            foreach (var d in destroys.ToArray())
            {
                destroys.Remove(d);
                if (d.delay - dt > 0f) destroys.Add((d.target, d.delay - dt));
                else DestroyNow(d.target);
            }
            SceneManager.LoadPending();
        }

        /// <summary>Destroys every object, kept ones too, and forgets every timer: a fresh engine.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray()) DestroyNow(go);
            destroys.Clear();
            invokes.Clear();
            coroutines.Clear();
            keysPressed.Clear();
            keysDown.Clear();
            Physics.contacts.Clear();
            Time.timeScale = 1f;
            AudioListener.volume = 1f;
        }

        /// <summary>Every object that is active in its hierarchy, for the host to show.</summary>
        public static List<GameObject> ActiveObjects() { return objects.Where(g => g.activeInHierarchy).ToList(); }

        static MonoBehaviour[] Behaviours() { return Object.FindObjectsOfType<MonoBehaviour>(true); }

        internal static void BeginLoad() { loading++; }

        internal static void EndLoad()
        {
            loading--;
            foreach (var go in objects.ToArray()) Wake(go);
        }

        /// <summary>Awake, once, for the scripts of an object that is active (deferred while a scene loads).</summary>
        internal static void Wake(GameObject go)
        {
            if (loading > 0 || !go.activeInHierarchy) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (b.awoken || b.destroyed) continue;
                b.awoken = true;
                Call(b, "Awake");
            }
            for (int i = 0; i < go.transform.childCount; i++) Wake(go.transform.GetChild(i).gameObject);
        }

        internal static void Destroy(Object target, float delay)
        {
            if (target) destroys.Add((target, delay));
        }

        internal static void DestroyNow(Object target)
        {
            if (!target) return;
            target.destroyed = true;
            if (target is Component c)
            {
                c.gameObject.components.Remove(c);
                return;
            }
            var go = (GameObject)target;
            foreach (var comp in go.components) comp.destroyed = true;
            for (int i = go.transform.childCount - 1; i >= 0; i--) DestroyNow(go.transform.GetChild(i).gameObject);
            go.transform.SetParent(null);
            objects.Remove(go);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
        {
            invokes.Add((owner, method, delay));
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { routine = routine, owner = owner, startFrame = frameCount };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more) { coroutines.Remove(co); return; }
            co.wait = co.routine.Current is WaitForSeconds w ? w.seconds : 0f;
        }

        /// <summary>Calls a script's method by name, private ones too, as Unity's messages do; an exception is printed.</summary>
        internal static void Call(MonoBehaviour target, string name, params object[] args)
        {
            var key = (target.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var t = target.GetType(); method == null && t != null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                methods[key] = method;
            }
            if (method == null) return;
            try { method.Invoke(target, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        static void Report(Exception e)
        {
            Debug.Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
        }
    }
}
