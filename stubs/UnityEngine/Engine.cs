// Stand-in for the Unity engine: the player loop that runs the scripts, frame by frame, the way
// Unity calls them, with keyboard input and game time. Engine.Frame, Input.Press and Input.Release
// are the host's side, which the start and the tests call in place of Unity's.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        // the active scene's objects
        internal static List<GameObject> objects = new List<GameObject>();

        /// <summary>
        /// Runs frames of a fixed 0.02 s: a pending scene load, Start, FixedUpdate and a physics
        /// step, Update, coroutines, animators and sounds, then game time moves on.
        /// </summary>
        public static void Frame(int count = 1)
        {
            for (int i = 0; i < count; i++)
            {
                SceneManager.LoadPendingScene();
                foreach (MonoBehaviour behaviour in Active<MonoBehaviour>().Where(b => !b.started))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
                Started().ForEach(b => Send(b, "FixedUpdate"));
                Physics2D.Step();
                Started().ForEach(b => Send(b, "Update"));
                Started().ForEach(b => b.StepCoroutines());
                Active<Animator>().ForEach(a => a.Step());
                Active<AudioSource>().ForEach(s => s.Step());
                Time.frameCount++;
                Input.down.Clear();
            }
        }

        private static List<MonoBehaviour> Started()
        {
            return Active<MonoBehaviour>().FindAll(b => b.started);
        }

        internal static List<T> Active<T>()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
        }

        /// <summary>
        /// Calls Unity's message, a method of the behaviour found by name, if its object is active.
        /// </summary>
        internal static void Send(Component component, string message, params object[] args)
        {
            MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && component.gameObject.activeInHierarchy)
            {
                method.Invoke(component, args);
            }
        }

        /// <summary>
        /// Awake for each component of an active scene object, and of its children, not awoken yet.
        /// </summary>
        internal static void Awaken(GameObject gameObject)
        {
            if (!gameObject.inScene || !gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in gameObject.components.Where(c => !c.awoken).ToList())
            {
                component.awoken = true;
                Send(component, "Awake");
            }
            gameObject.transform.children.ForEach(c => Awaken(c.gameObject));
        }
    }

    public static class Input
    {
        private static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        // host: the key goes down, and stays held until released
        public static void Press(KeyCode key)
        {
            if (held.Add(key))
            {
                down.Add(key);
            }
        }

        public static void Release(KeyCode key)
        {
            held.Remove(key);
        }
    }

    public static class Time
    {
        public const float deltaTime = 0.02f;
        public static int frameCount { get; internal set; }

        public static float time
        {
            get { return frameCount * deltaTime; }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.Error.WriteLine(message);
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
        private static Scene activeScene;
        private static string pendingScene;

        // host: lays out the objects of each scene that loads, since scenes are not written
        public static event System.Action<Scene> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return activeScene;
        }

        /// <summary>
        /// Takes effect at the next frame, as in Unity.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            pendingScene = sceneName;
        }

        internal static void LoadPendingScene()
        {
            if (pendingScene == null)
            {
                return;
            }
            activeScene = new Scene { name = pendingScene };
            pendingScene = null;
            Engine.objects.Clear();
            Physics2D.touching.Clear();
            sceneLoaded?.Invoke(activeScene);
        }
    }
}
