// Stand-in for Unity: the player loop, as a static entry of the stand-in's own (Host) that the
// program standing for Unity's player calls once a frame, with Time, Input, SceneManager,
// Application, Debug, Cursor and Screen. Input and the display are set by the host, not read
// from a device.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static List<GameObject> objects = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static int frameCount;
        internal static string scene = "", nextScene;

        /// <summary>Called with the scene's name once a scene load has taken effect, to build it.</summary>
        public static Action<string> sceneLoaded;

        /// <summary>Set by Application.Quit: the host should stop.</summary>
        public static bool quit;

        /// <summary>
        /// One frame: Awake for new components on active objects, then Start, FixedUpdate, the
        /// physics step, Update and the coroutines; a scene load asked for takes effect at its end.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.BeginFrame();
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started && b.enabled))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            Each("FixedUpdate");
            Physics.Step();
            Each("Update");
            // A wait is over within a hair of its time, as float frame steps can fall just short.
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (coroutine.frame < frameCount && Time.time + 1e-4f >= coroutine.resumeTime && coroutine.owner.gameObject.activeInHierarchy)
                {
                    Resume(coroutine);
                }
            }
            Input.EndFrame();
            if (nextScene != null)
            {
                Load(nextScene);
            }
        }

        /// <summary>
        /// Unloads every object that DontDestroyOnLoad did not keep, then builds the named scene.
        /// </summary>
        public static void Load(string sceneName)
        {
            objects = objects.Where(Kept).ToList();
            coroutines.RemoveAll(c => !objects.Contains(c.owner.gameObject));
            scene = sceneName;
            nextScene = null;
            sceneLoaded?.Invoke(sceneName);
        }

        /// <summary>
        /// Empties the world: no objects, time at 0 running at scale 1, nothing held.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            Input.Clear();
            Physics.Clear();
            nextScene = null;
            quit = false;
        }

        private static bool Kept(GameObject gameObject) => gameObject.kept || (gameObject.transform.parent != null && Kept(gameObject.transform.parent.gameObject));

        private static List<MonoBehaviour> Behaviours() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        private static void Each(string method)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, method);
                }
            }
        }

        /// <summary>
        /// Sends a message to every behaviour of the object that has a method of that name.
        /// </summary>
        internal static void Send(GameObject target, string method, object argument)
        {
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList())
            {
                Call(behaviour, method, argument);
            }
        }

        private static void Call(MonoBehaviour behaviour, string name, params object[] arguments)
        {
            (Type, string) key = (behaviour.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                methods[key] = method = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                method?.Invoke(behaviour, arguments);
            }
            catch (TargetInvocationException exception)
            {
                // As in Unity, a script's exception is logged and the frame goes on.
                Console.Error.WriteLine(exception.InnerException);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Resume(coroutine);
            return coroutine;
        }

        private static void Resume(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                coroutines.Remove(coroutine);
                return;
            }
            coroutine.frame = frameCount;
            coroutine.resumeTime = coroutine.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static float timeScale = 1;
    }

    /// <summary>
    /// Buttons and keys share one set of names. What the host holds is read at the start of a frame.
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<string> pressed = new HashSet<string>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static HashSet<string> current = new HashSet<string>(), previous = new HashSet<string>();

        public static void Hold(string name) => pressed.Add(name);
        public static void Release(string name) => pressed.Remove(name);
        public static void SetAxis(string name, float value) => axes[name] = value;

        internal static void BeginFrame() => current = new HashSet<string>(pressed);
        internal static void EndFrame() => previous = current;

        internal static void Clear()
        {
            pressed.Clear();
            axes.Clear();
            current.Clear();
            previous.Clear();
        }

        public static bool anyKey => current.Count > 0;
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
        public static bool GetButton(string buttonName) => current.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => current.Contains(buttonName) && !previous.Contains(buttonName);
        public static bool GetButtonUp(string buttonName) => !current.Contains(buttonName) && previous.Contains(buttonName);
        public static bool GetKeyDown(string name) => GetButtonDown(name);
    }

    public static class Application
    {
        public static void Quit() => Host.quit = true;
    }

    public static class Debug
    {
        /// <summary>Writes a line to standard error, the player's log.</summary>
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public enum CursorLockMode
    {
        None,
        Locked,
        Confined
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public struct Resolution
    {
        public int width, height, refreshRate;
    }

    /// <summary>
    /// The display: its modes and current size are set by the host.
    /// </summary>
    public static class Screen
    {
        public static bool fullScreen;
        public static int width, height;
        public static Resolution[] resolutions = new Resolution[0];

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Host.nextScene = sceneName;

        public static Scene GetActiveScene() => new Scene { name = Host.scene };
    }
}
