// Stand-in for the Unity engine: the loop that a host drives in place of the engine's player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly HashSet<int> mouseDown = new HashSet<int>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static int frameCount;
        private static bool building;
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// True once the game called Application.Quit.
        /// </summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>
        /// Builds objects as a scene file would: their fields are set first, then every Awake runs.
        /// </summary>
        public static void Build(Action builder)
        {
            building = true;
            try
            {
                builder();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in objects.ToList()) AwakeTree(go);
        }

        /// <summary>
        /// Makes an object a prefab asset: out of the scene, never woken, only copied by Instantiate.
        /// </summary>
        public static T Prefab<T>(T obj) where T : Object
        {
            GameObject go = obj as GameObject ?? (obj as Component).gameObject;
            go.prefab = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children) Prefab(child.gameObject);
            return obj;
        }

        /// <summary>
        /// Adds a scene to the build list; its index is the order of registration. A scene without a
        /// builder loads empty.
        /// </summary>
        public static void RegisterScene(string name, Action builder) => scenes.Add((name, builder));

        public static void PressKey(KeyCode key) => keysDown.Add(key);
        public static void PressMouseButton(int button) => mouseDown.Add(button);
        public static void SetAxis(string axis, float value) => axes[axis] = value;

        /// <summary>
        /// One frame: Start for new behaviours, Update, coroutines, then destroys and a scene load.
        /// Keys and buttons pressed before it count as pressed in this frame only.
        /// </summary>
        public static void Frame(float seconds = 0.02f)
        {
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            var behaviours = LiveBehaviours();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                Invoke(b, "Start");
            }
            foreach (MonoBehaviour b in behaviours.Where(b => Alive(b))) Invoke(b, "Update");
            foreach (Coroutine c in coroutines.ToList()) c.Resume();
            coroutines.RemoveAll(c => c.done);
            keysDown.Clear();
            mouseDown.Clear();
            EndOfFrame();
        }

        /// <summary>
        /// One physics step: FixedUpdate, then forces and moves of the rigid bodies. Like Unity, it
        /// does nothing while Time.timeScale is 0.
        /// </summary>
        public static void PhysicsStep()
        {
            if (Time.timeScale == 0) return;
            float frameDelta = Time.deltaTime;
            Time.deltaTime = Time.fixedDeltaTime;
            foreach (MonoBehaviour b in LiveBehaviours().Where(b => b.started && Alive(b))) Invoke(b, "FixedUpdate");
            foreach (Rigidbody2D rb in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList())
            {
                rb.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = frameDelta;
        }

        /// <summary>
        /// Drops every object, asset, scene, key and setting: a new start for the next run.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList()) DestroyNow(go);
            objects.Clear();
            pendingDestroy.Clear();
            coroutines.Clear();
            scenes.Clear();
            keysDown.Clear();
            mouseDown.Clear();
            axes.Clear();
            Resources.cache.Clear();
            SceneManager.Reset();
            Time.timeScale = 1;
            Time.time = 0;
            Time.deltaTime = 0;
            QuitRequested = false;
            Screen.SetResolution(1920, 1080, false);
            QualitySettings.level = 0;
        }

        internal static void AwakeTree(GameObject go)
        {
            if (building || go.prefab || !go.activeInHierarchy) return;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                Invoke(b, "Awake");
            }
            foreach (Transform child in go.transform.children.ToList()) AwakeTree(child.gameObject);
        }

        private static List<MonoBehaviour> LiveBehaviours() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>())
                .Where(b => b.awoken && b.enabled).ToList();

        private static bool Alive(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        /// <summary>
        /// Calls a script's message method, as the engine does; an exception is logged and the
        /// loop goes on.
        /// </summary>
        internal static void Invoke(MonoBehaviour target, string methodName, object argument = null)
        {
            MethodInfo method = FindMethod(target.GetType(), methodName);
            if (method == null) return;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        private static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            }
            return methods[(type, name)] = found;
        }

        private static void EndOfFrame()
        {
            foreach (Object obj in pendingDestroy.ToList()) DestroyNow(obj);
            pendingDestroy.Clear();
            SceneManager.Advance();
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) DestroyNow(c);
                go.transform.parent = null;
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b && b.awoken) Invoke(b, "OnDestroy");
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class Coroutine
    {
        private readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        private float resumeAt;
        private int stepFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        /// <summary>
        /// Runs to the next yield: null waits a frame, WaitForSeconds waits in scaled time.
        /// </summary>
        internal void Step()
        {
            stepFrame = Host.frameCount;
            if (!routine.MoveNext())
            {
                done = true;
                return;
            }
            resumeAt = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : Time.time;
        }

        internal void Resume()
        {
            if (done) return;
            // A coroutine stops with its object, as in Unity.
            if (Object.IsNull(owner) || !owner.gameObject.activeInHierarchy)
            {
                done = true;
                return;
            }
            if (stepFrame == Host.frameCount || Time.time < resumeAt) return;
            try
            {
                Step();
            }
            catch (Exception e)
            {
                done = true;
                Debug.LogException(e);
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get; internal set; }
    }

    /// <summary>
    /// Only these keys exist here, and their numbers are not Unity's KeyCode values.
    /// </summary>
    public enum KeyCode
    {
        None,
        E,
        F,
        G,
        I,
        M,
        Escape,
        F12,
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Host.keysDown.Contains(key);
        public static bool GetMouseButtonDown(int button) => Host.mouseDown.Contains(button);
        public static float GetAxisRaw(string axisName) => Host.axes.TryGetValue(axisName, out float v) ? v : 0;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
    }

    public static class Application
    {
        /// <summary>
        /// The folder named by the environment variable GAME_DATA_PATH, else game-data in the
        /// system's temporary folder.
        /// </summary>
        public static string dataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-data");
                // Unlike Unity, whose dataPath is the game's own data folder, each read here
                // creates the folder if it is missing.
                System.IO.Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            // Unity closes the player here. This stub only logs and sets QuitRequested, so the run
            // goes on.
            Host.QuitRequested = true;
        }
    }

    public struct Resolution
    {
        public int width;
        public int height;
        public int refreshRate;
    }

    public static class Screen
    {
        /// <summary>
        /// The list is fixed at three entries, unlike Unity, which reports the monitor's supported
        /// modes.
        /// </summary>
        public static Resolution[] resolutions { get; } =
        {
            new Resolution { width = 1280, height = 720, refreshRate = 60 },
            new Resolution { width = 1600, height = 900, refreshRate = 60 },
            new Resolution { width = 1920, height = 1080, refreshRate = 60 },
        };
        public static Resolution currentResolution { get; private set; } = resolutions[2];
        public static bool fullScreen { get; set; }
        public static int width => currentResolution.width;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // Here SetResolution also changes currentResolution. In windowed mode Unity's
            // currentResolution reports the desktop instead.
            currentResolution = new Resolution { width = width, height = height, refreshRate = currentResolution.refreshRate };
            fullScreen = fullscreen;
        }
    }

    public static class QualitySettings
    {
        internal static int level;

        public static void SetQualityLevel(int index) => level = index;
        public static int GetQualityLevel() => level;
    }
}
