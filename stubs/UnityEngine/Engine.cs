// Stand-in for the Unity engine (not the real engine): the frame loop, scenes, time, input and the
// host-side calls a program makes to drive it (run frames, set input, register scene builders).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
    public static class EngineHost
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static readonly List<Behaviour> pendingAwake = new List<Behaviour>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly FrameContext context = new FrameContext();
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static string sceneToLoad;
        static int building;
        internal static bool buildingAsset;
        internal static int buildingClone;
        static float fixedTime;
        static double nextFrameAt;

        public static int FrameRate = 60;
        // When false, frames run as fast as they can (Time still advances a frame at a time).
        public static bool RealTime = true;
        public static bool PointerOverUI;
        public static bool Quitting { get; private set; }
        public static string ActiveScene { get; private set; } = "";

        // The first object in the loaded scenes with this name, active or not.
        public static GameObject Find(string name) => objects.FirstOrDefault(g => g.name == name && !g.isAsset && !g.destroyed);

        public static void RegisterScene(string name, Action build) => sceneBuilders[name] = build;

        // Destroys every object and clears time, input and scenes, as a fresh start of the player.
        public static void Reset()
        {
            SynchronizationContext.SetSynchronizationContext(context);
            context.Clear();
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear(); behaviours.Clear(); destroyQueue.Clear(); pendingAwake.Clear(); touching.Clear();
            sceneBuilders.Clear(); sceneToLoad = null; ActiveScene = ""; Quitting = false;
            Time.time = 0; Time.frameCount = 0; fixedTime = 0;
            Input.Reset();
            PointerOverUI = false;
        }

        // Objects made inside build sit in the scene; their messages start once build returns,
        // as when Unity loads a scene its fields are already set.
        public static void Build(Action build)
        {
            building++;
            try { build(); }
            finally { building--; }
            if (building == 0) FlushAwake();
        }

        // A prefab asset: outside every scene, it gets no messages.
        public static GameObject Prefab(Func<GameObject> build)
        {
            bool was = buildingAsset;
            buildingAsset = true;
            try { return build(); }
            finally { buildingAsset = was; }
        }

        public static void LoadFirstScene(string name)
        {
            SynchronizationContext.SetSynchronizationContext(context);
            SceneManagement.SceneManager.LoadScene(name);
            ProcessSceneLoad();
        }

        public static void RunFrames(int count) { for (int i = 0; i < count && !Quitting; i++) RunFrame(); }

        public static void RunFrame()
        {
            SynchronizationContext.SetSynchronizationContext(context);
            if (RealTime)
            {
                double now = clock.Elapsed.TotalSeconds;
                if (nextFrameAt > now) Thread.Sleep(TimeSpan.FromSeconds(nextFrameAt - now));
                nextFrameAt = Math.Max(nextFrameAt, now) + 1.0 / FrameRate;
            }
            Time.frameCount++;
            // Time advances by exactly 1/FrameRate each frame, even when a frame runs late or
            // RealTime is false; Unity measures the real time between frames.
            Time.unscaledDelta = 1f / FrameRate;
            Time.time += Time.unscaledDelta;
            Input.BeginFrame();

            foreach (Behaviour b in Live()) if (!b.started && b.isActiveAndEnabled) { b.started = true; Send(b, "Start"); }
            Time.inFixed = true;
            while (fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                fixedTime += Time.fixedDeltaTime;
                foreach (Behaviour b in Live()) if (b.started && b.isActiveAndEnabled) Send(b, "FixedUpdate");
                CheckTriggers();
            }
            Time.inFixed = false;
            foreach (Behaviour b in Live()) if (b.started && b.isActiveAndEnabled) Send(b, "Update");
            foreach (Behaviour b in Live())
                if (b is MonoBehaviour m && m.gameObject.activeInHierarchy)
                {
                    foreach (Coroutine c in m.coroutines.ToArray()) c.Step();
                    m.coroutines.RemoveAll(c => c.done);
                }
            context.Pump();
            foreach (Behaviour b in Live()) if (b.started && b.isActiveAndEnabled) Send(b, "LateUpdate");
            EndFrame();
        }

        internal static void Quit()
        {
            foreach (Behaviour b in Live()) if (b.awoken) Send(b, "OnApplicationQuit");
            Quitting = true;
        }

        internal static List<T> LiveOf<T>() =>
            objects.Where(g => !g.isAsset && !g.destroyed).SelectMany(g => g.components).OfType<T>().ToList();

        static List<Behaviour> Live() => behaviours.Where(b => !b.destroyed && !b.gameObject.isAsset).ToList();

        internal static void Send(Behaviour b, string message, params object[] args)
        {
            var method = Messages.Find(b.GetType(), message);
            if (method == null) return;
            try { method.Invoke(b, method.GetParameters().Length == 0 ? null : args); }
            catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void Register(GameObject go) => objects.Add(go);

        internal static void ComponentAdded(Component c)
        {
            if (!(c is Behaviour b)) return;
            behaviours.Add(b);
            if (c.gameObject.isAsset || buildingClone > 0) return;
            if (building > 0) pendingAwake.Add(b);
            else Wake(b);
        }

        static void FlushAwake()
        {
            var list = pendingAwake.ToList();
            pendingAwake.Clear();
            foreach (Behaviour b in list) if (!b.destroyed) Wake(b);
        }

        static void Wake(Behaviour b)
        {
            if (!b.gameObject.activeInHierarchy || b.gameObject.isAsset) return;
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.enabled && b.gameObject.activeInHierarchy && !b.destroyed) Send(b, "OnEnable");
        }

        internal static void Awaken(GameObject root)
        {
            foreach (Behaviour b in Tree(root).SelectMany(g => g.components).OfType<Behaviour>().ToList())
                if (building > 0) pendingAwake.Add(b); else Wake(b);
        }

        internal static void MakeAsset(GameObject go)
        {
            foreach (GameObject g in Tree(go)) g.isAsset = true;
        }

        static IEnumerable<GameObject> Tree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

        internal static Dictionary<GameObject, bool> ActiveStates(GameObject go) =>
            go == null ? null : Tree(go).ToDictionary(g => g, g => g.activeInHierarchy);

        internal static void ActiveChanged(GameObject go, Dictionary<GameObject, bool> before)
        {
            if (go == null || go.isAsset) return;
            foreach (var pair in before)
            {
                bool now = pair.Key.activeInHierarchy;
                if (now == pair.Value) continue;
                foreach (Behaviour b in pair.Key.components.OfType<Behaviour>().ToList())
                {
                    if (b.destroyed || pendingAwake.Contains(b)) continue;
                    if (now) Wake(b);
                    else if (b.awoken && b.enabled) Send(b, "OnDisable");
                    if (!now && b is MonoBehaviour m) m.StopAllCoroutines();
                }
            }
        }

        internal static void QueueDestroy(Object obj)
        {
            if (obj.destroyQueued) return;
            obj.destroyQueued = true;
            destroyQueue.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) DestroyNow(c);
                go.transform.parent?.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b)
                {
                    if (b.awoken && b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnDisable");
                    if (b.awoken) Send(b, "OnDestroy");
                    behaviours.Remove(b);
                    if (b is MonoBehaviour m) m.StopAllCoroutines();
                }
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        static void EndFrame()
        {
            while (destroyQueue.Count > 0)
            {
                var list = destroyQueue.ToList();
                destroyQueue.Clear();
                foreach (Object o in list) DestroyNow(o);
            }
            ProcessSceneLoad();
        }

        static void ProcessSceneLoad()
        {
            if (sceneToLoad == null) return;
            string name = sceneToLoad;
            sceneToLoad = null;
            // The scene's objects are destroyed before the name is checked, so an unregistered
            // scene leaves nothing loaded; Unity reports such a scene at the LoadScene call and
            // keeps the current one.
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.persistent && !g.isAsset).ToList()) DestroyNow(go);
            ActiveScene = name;
            if (!sceneBuilders.TryGetValue(name, out Action build)) { Debug.LogError("Scene '" + name + "' couldn't be loaded"); return; }
            Build(build);
        }

        internal static void RequestScene(string name) => sceneToLoad = name;

        // OnTriggerEnter / OnTriggerExit when a CharacterController's position enters or leaves a
        // trigger collider's bounds.
        static void CheckTriggers()
        {
            var controllers = LiveOf<CharacterController>().Where(c => c.isActiveAndEnabled).ToList();
            var triggers = LiveOf<Collider>().Where(c => c.isTrigger && c.isActiveAndEnabled).ToList();
            foreach (var t in triggers)
                foreach (var cc in controllers)
                {
                    // Only the controller's position is tested, not its capsule; Unity counts the
                    // overlap of the two volumes, so there a trigger is entered sooner and left
                    // later.
                    bool inside = t.Contains(cc.transform.position), was = touching.Contains((t, cc));
                    if (inside == was) continue;
                    if (inside) touching.Add((t, cc)); else touching.Remove((t, cc));
                    string message = inside ? "OnTriggerEnter" : "OnTriggerExit";
                    foreach (Behaviour b in t.gameObject.components.OfType<Behaviour>().ToList()) Send(b, message, cc);
                    foreach (Behaviour b in cc.gameObject.components.OfType<Behaviour>().ToList()) Send(b, message, t);
                }
            touching.RemoveWhere(p => p.Item1.destroyed || p.Item2.destroyed);
        }

        // A single-thread context pumped each frame, so async code continues on the frame thread.
        sealed class FrameContext : SynchronizationContext
        {
            readonly ConcurrentQueue<(SendOrPostCallback, object)> queue = new ConcurrentQueue<(SendOrPostCallback, object)>();
            public override void Post(SendOrPostCallback d, object state) => queue.Enqueue((d, state));
            public override void Send(SendOrPostCallback d, object state) => d(state);
            public override SynchronizationContext CreateCopy() => this;
            internal void Clear() { while (queue.TryDequeue(out _)) { } }
            internal void Pump()
            {
                for (int n = queue.Count; n > 0 && queue.TryDequeue(out var item); n--)
                {
                    try { item.Item1(item.Item2); }
                    catch (Exception e) { Debug.LogException(e); }
                }
            }
        }
    }

    public static class Time
    {
        internal static bool inFixed;
        internal static float unscaledDelta = 1f / 60;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float deltaTime => inFixed ? fixedDeltaTime : unscaledDelta;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), last = new HashSet<KeyCode>(), now = new HashSet<KeyCode>();
        static Vector2 mouseDelta, pendingDelta;

        // Host side: which keys and mouse buttons (KeyCode.Mouse0..2) are held, and the mouse
        // movement of the next frames.
        public static void SetKey(KeyCode key, bool down) { if (down) held.Add(key); else held.Remove(key); }
        public static void SetMouseDelta(Vector2 delta) => pendingDelta = delta;

        internal static void Reset() { held.Clear(); last.Clear(); now.Clear(); mouseDelta = pendingDelta = Vector2.zero; }
        internal static void BeginFrame()
        {
            last.Clear(); last.UnionWith(now);
            now.Clear(); now.UnionWith(held);
            mouseDelta = pendingDelta;
        }

        static KeyCode Parse(string name) => Enum.TryParse(name.Replace(" ", ""), true, out KeyCode k) ? k : throw new ArgumentException("Input Key named: " + name + " is unknown");
        public static bool GetKey(KeyCode key) => now.Contains(key);
        public static bool GetKeyDown(KeyCode key) => now.Contains(key) && !last.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !now.Contains(key) && last.Contains(key);
        public static bool GetKey(string name) => GetKey(Parse(name));
        public static bool GetKeyDown(string name) => GetKeyDown(Parse(name));
        public static bool GetKeyUp(string name) => GetKeyUp(Parse(name));
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
        /// <summary>
        /// Same as GetAxisRaw here; Unity smooths keyboard axes in GetAxis, so its values ramp
        /// between 0 and 1 instead of jumping.
        /// </summary>
        public static float GetAxis(string axisName) => GetAxisRaw(axisName);
        public static float GetAxisRaw(string axisName)
        {
            float Pair(KeyCode plus, KeyCode plus2, KeyCode minus, KeyCode minus2) =>
                (GetKey(plus) || GetKey(plus2) ? 1 : 0) - (GetKey(minus) || GetKey(minus2) ? 1 : 0);
            switch (axisName)
            {
                case "Horizontal": return Pair(KeyCode.D, KeyCode.RightArrow, KeyCode.A, KeyCode.LeftArrow);
                case "Vertical": return Pair(KeyCode.W, KeyCode.UpArrow, KeyCode.S, KeyCode.DownArrow);
                case "Mouse X": return mouseDelta.x;
                case "Mouse Y": return mouseDelta.y;
                default: throw new ArgumentException("Input Axis " + axisName + " is not setup.");
            }
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        LeftBracket = 91, Backslash = 92, RightBracket = 93,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        static void Write(LogType type, string text)
        {
            Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            Application.Raise(text, type);
        }
        public static void Log(object message) => Write(LogType.Log, message?.ToString() ?? "Null");
        public static void LogError(object message) => Write(LogType.Error, message?.ToString() ?? "Null");
        /// <summary>
        /// Writes only the type name and message; Unity also logs the exception's stack trace.
        /// </summary>
        public static void LogException(Exception e) => Write(LogType.Exception, e.GetType().Name + ": " + e.Message);
        /// <summary>
        /// Draws nothing; Unity shows the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        /// <summary>
        /// Draws nothing; Unity draws the sphere in the Scene view.
        /// </summary>
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        /// <summary>
        /// The stack trace argument is always empty here; Unity passes the trace of the logging
        /// call.
        /// </summary>
        internal static void Raise(string text, LogType type) => logMessageReceived?.Invoke(text, "", type);
        public static void Quit() => EngineHost.Quit();
    }

    namespace SceneManagement
    {
        public static class SceneManager
        {
            public static void LoadScene(string sceneName) => EngineHost.RequestScene(sceneName);
        }
    }

    public enum CursorLockMode { None, Locked, Confined }
    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
    }

    public struct Resolution
    {
        public int width, height, refreshRate;
        public override string ToString() => width + " x " + height + " @ " + refreshRate + "Hz";
    }

    public static class Screen
    {
        public static bool fullScreen { get; set; } = true;
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static Resolution[] resolutions { get; set; } =
        {
            new Resolution { width = 1280, height = 720, refreshRate = 60 },
            new Resolution { width = 1920, height = 1080, refreshRate = 60 },
        };
        /// <summary>
        /// Takes effect at once here; Unity applies a resolution change when the current frame
        /// ends.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; fullScreen = fullscreen; }
    }

    public static class QualitySettings
    {
        public static int masterTextureLimit { get; set; }
        public static int antiAliasing { get; set; }
        public static int vSyncCount { get; set; }
    }

    public struct RaycastHit
    {
        public Transform transform { get; set; }
        public Vector3 point { get; set; }
        public float distance { get; set; }
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
        // No colliders take part in casts here: a cast hits nothing.
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            return false;
        }
    }
}

namespace UnityEngine.Networking { internal static class Namespace { } }
namespace UnityEngine.Animations { internal static class Namespace { } }
