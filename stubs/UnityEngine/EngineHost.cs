// Stand-in for the Unity engine's player loop (not Unity API): the host steps frames, sends application events, loads scenes and hands in resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<KeyValuePair<float, Object>> delayedDestroys = new List<KeyValuePair<float, Object>>();
        internal static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static readonly HashSet<string> missing = new HashSet<string>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static int suppress, makingAsset;
        static bool inEof;

        public static string LastOpenedUrl { get; internal set; }

        public static void Step(float deltaTime = 1f / 60f)
        {
            Time.Advance(deltaTime);
            foreach (MonoBehaviour mb in pendingStart.ToList())
            {
                pendingStart.Remove(mb);
                if (mb.destroyed || mb.started || !mb.enabledField || !mb.go.activeInHierarchy) continue;
                mb.started = true;
                Call(mb, "Start");
            }
            Each("Update", true);
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done || c.wait is WaitForEndOfFrame || c.wait is Coroutine || c.yieldFrame >= Time.frameCount) continue;
                if (c.wait is WaitForSeconds && Time.timeD < c.resumeAt) continue;
                Advance(c);
            }
            Each("LateUpdate", true);
            // Physics2D.Step runs once per frame here, after LateUpdate and with the frame's time
            // step, whereas Unity steps physics on a fixed timestep before Update, which may run
            // several times or not at all in one frame.
            Physics2D.Step();
            inEof = true;
            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && c.wait is WaitForEndOfFrame && (c.yieldFrame < Time.frameCount || !c.yieldAtEof)) Advance(c);
            inEof = false;
            foreach (KeyValuePair<float, Object> d in delayedDestroys.ToList())
                if (Time.time >= d.Key) { delayedDestroys.Remove(d); destroyQueue.Add(d.Value); }
            while (destroyQueue.Count > 0)
            {
                Object o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
            Input.EndFrame();
        }

        public static void Run(float seconds, float deltaTime = 1f / 60f)
        {
            int n = Math.Max(1, (int)Math.Ceiling(seconds / deltaTime - 1e-4));
            for (int i = 0; i < n; i++) Step(deltaTime);
        }

        public static void SendApplicationPause(bool paused) { Each("OnApplicationPause", false, paused); }
        public static void SendApplicationQuit() { Each("OnApplicationQuit", false); }

        public static void RegisterScene(int index, Action build) { scenes[index] = build; }
        public static void LoadScene(int index)
        {
            // The roots in the scene list are destroyed and the new scene is built at once, inside
            // this call, whereas Unity does not load a scene within the call but later in its
            // frame loop.
            DestroyRoots();
            Action build;
            if (scenes.TryGetValue(index, out build)) build();
            else Debug.LogError("Scene with build index " + index + " couldn't be loaded: no builder registered.");
        }

        public static void ClearScene()
        {
            DestroyRoots();
            scene.Clear(); destroyQueue.Clear(); delayedDestroys.Clear(); pendingStart.Clear(); coroutines.Clear();
            Physics2D.Reset();
            Time.Reset();
            Input.Reset();
            LastOpenedUrl = null;
        }

        public static void SetMouse(Vector3 position, bool button0) { Input.mouse = position; Input.buttons[0] = button0; }
        public static void SetKey(KeyCode key, bool down) { if (down) Input.keys.Add(key); else Input.keys.Remove(key); }
        public static void Seed(int seed) { Random.rng = new System.Random(seed); }

        public static void PutResource(string path, Object asset)
        {
            missing.Remove(path);
            resources[path] = asset;
            GameObject g = asset as GameObject;
            if (g != null) foreach (GameObject x in g.Tree(true)) { x.asset = true; scene.Remove(x); pendingStart.RemoveAll(m => m.go == x); }
        }

        // Resources.Load(path) gives null, as for a file not in the build, until something is put there.
        public static void PutMissing(string path) { missing.Add(path); }

        // --- engine internals ---

        static void DestroyRoots()
        {
            foreach (GameObject g in scene.Where(g => g.transform.parent == null).ToList()) DestroyNow(g);
        }

        static void Each(string message, bool running, params object[] args)
        {
            foreach (GameObject g in scene.ToList())
                foreach (Component c in g.components.ToList())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb.destroyed || !g.activeInHierarchy) continue;
                    if (running && (!mb.started || !mb.enabledField)) continue;
                    Call(mb, message, args);
                }
        }

        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            string key = type.AssemblyQualifiedName + ":" + name + ":" + argc;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argc && !m.IsGenericMethodDefinition);
            return methods[key] = found;
        }

        internal static bool Call(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, args.Length);
            if (m == null && args.Length > 0) { m = FindMethod(mb.GetType(), name, 0); args = new object[0]; }
            if (m == null) return false;
            try
            {
                object r = m.Invoke(mb, args.Length == 0 ? null : args);
                if (r is IEnumerator) StartCo(mb, (IEnumerator)r);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return true;
        }

        internal static bool SendTo(GameObject g, string name, object value)
        {
            if (g.asset || !g.activeInHierarchy) return false;
            bool any = false;
            foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                if (!mb.destroyed) any |= value == null ? Call(mb, name) || Call(mb, name, new object[] { null }) : Call(mb, name, value);
            return any;
        }

        // A component became enabled on an active object: Awake once, then OnEnable and a pending Start.
        internal static void Enable(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || suppress > 0 || c.go.asset || c.destroyed) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
                if (mb.destroyed || !mb.go.activeInHierarchy) return;
            }
            if (!mb.enabledField) return;
            Call(mb, "OnEnable");
            if (!mb.started && !pendingStart.Contains(mb)) pendingStart.Add(mb);
        }

        internal static void Disable(Component c, bool deactivation)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || c.go.asset || !mb.awoken) return;
            if (mb.enabledField) Call(mb, "OnDisable");
            if (deactivation) StopCos(mb);
        }

        internal static void Activated(GameObject go)
        {
            foreach (GameObject g in go.Tree(false).ToList())
                foreach (Component c in g.components.ToList())
                    if (g.activeInHierarchy) Enable(c);
        }

        static IEnumerable<GameObject> ActiveSubtree(GameObject go)
        {
            yield return go;
            foreach (Transform ch in go.transform.children.ToList())
                if (ch.gameObject.active) foreach (GameObject g in ActiveSubtree(ch.gameObject)) yield return g;
        }

        internal static void Deactivated(GameObject go)
        {
            foreach (GameObject g in ActiveSubtree(go).ToList())
                foreach (Component c in g.components.ToList()) Disable(c, true);
        }

        internal static void DestroyNow(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return;
            GameObject go = o as GameObject;
            Component comp = o as Component;
            if (go != null)
            {
                List<GameObject> all = go.Tree(true).ToList();
                if (go.activeInHierarchy) Deactivated(go);
                foreach (GameObject g in all)
                    foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                        if (mb.awoken && !g.asset) Call(mb, "OnDestroy");
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                foreach (GameObject g in all)
                {
                    scene.Remove(g);
                    g.destroyed = true;
                    foreach (Component c in g.components) Forget(c);
                }
            }
            else if (comp is Transform) Debug.LogError("Destroying the transform component is not allowed.");
            else if (comp != null)
            {
                if (comp.go.activeInHierarchy && comp is Behaviour) Disable(comp, true);
                MonoBehaviour mb = comp as MonoBehaviour;
                if (mb != null && mb.awoken && !comp.go.asset) Call(mb, "OnDestroy");
                comp.go.components.Remove(comp);
                Forget(comp);
            }
            else o.destroyed = true;
        }

        static void Forget(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                StopCos(mb);
                pendingStart.RemoveAll(x => x == (object)mb);
            }
            c.destroyed = true;
        }

        internal static Coroutine StartCo(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) return null;
            if (mb.go.asset || !mb.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = mb, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCos(MonoBehaviour mb)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == (object)mb).ToList()) { c.done = true; coroutines.Remove(c); }
        }

        static void Advance(Coroutine c)
        {
            if (c.done) return;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (c.done) return;
            if (!more)
            {
                c.done = true;
                coroutines.Remove(c);
                Coroutine w = c.waiter;
                if (w != null && !w.done && w.wait == (object)c) Advance(w);
                return;
            }
            object y = c.routine.Current;
            if (y is IEnumerator) y = StartCo(c.owner, (IEnumerator)y);
            c.wait = y;
            c.yieldFrame = Time.frameCount;
            c.yieldAtEof = inEof;
            if (y is WaitForSeconds) c.resumeAt = Time.timeD + ((WaitForSeconds)y).seconds;
            Coroutine child = y as Coroutine;
            if (child != null) { if (child.done) c.wait = null; else child.waiter = c; }
        }
    }
}
