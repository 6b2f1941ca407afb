// Stand-in for the engine's player loop and scene loading, written for this project. It is not
// part of the engine's API: the host and the tests drive it, one fixed frame per call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly List<Routine> coroutines = new List<Routine>();
        internal static string sceneToLoad;

        /// <summary>
        /// What the player would see in the console and hear: prints and the sounds that started.
        /// </summary>
        public static readonly List<string> log = new List<string>();

        /// <summary>
        /// Destroys every object, as at the start of the program. Time goes on.
        /// </summary>
        public static void Clear()
        {
            foreach (GameObject go in objects.ToArray())
                Remove(go);
            destroys.Clear();
            timers.Clear();
            coroutines.Clear();
            log.Clear();
            sceneToLoad = null;
        }

        public static void Frame()
        {
            foreach (MonoBehaviour b in Behaviours())
                if (!b.awoken)
                    b.Wake();
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && Runs(b))
                {
                    b.started = true;
                    b.Call("Start");
                }
            Run("FixedUpdate");
            Physics.Simulate(Time.deltaTime);
            Run("Update");

            foreach (Routine r in coroutines.ToArray())
            {
                if (!Runs(r.owner))
                    coroutines.Remove(r);
                else if (r.frame <= Time.frameCount)
                {
                    r.frame = Time.frameCount + 1;
                    if (!r.routine.MoveNext())
                        coroutines.Remove(r);
                }
            }
            foreach (Timer t in timers.ToArray())
                if (t.due <= Time.time)
                {
                    timers.Remove(t);
                    if (t.owner)
                        t.owner.Call(t.method);
                }
            foreach (KeyValuePair<Object, float> d in destroys.ToArray())
                if (d.Value <= Time.time)
                {
                    destroys.Remove(d);
                    Remove(d.Key);
                }

            // As in the engine, a scene loads at the end of the frame: every object not kept by
            // DontDestroyOnLoad goes, and the new scene is built.
            if (sceneToLoad != null)
            {
                foreach (GameObject go in objects.ToArray())
                    if (go.transform.parent == null && !go.keptOnLoad)
                        Remove(go);
                string scene = sceneToLoad;
                sceneToLoad = null;
                SceneManagement.SceneManager.sceneBuilder(scene);
            }
            Time.frameCount++;
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.SelectMany(go => go.components).OfType<MonoBehaviour>().Where(b => b.gameObject.activeInHierarchy).ToArray();
        }

        static bool Runs(MonoBehaviour b)
        {
            return b && b.gameObject.activeInHierarchy;
        }

        static void Run(string method)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && Runs(b))
                    b.Call(method);
        }

        internal static void Send(GameObject go, string method, object arg)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
                if (Runs(b))
                    b.Call(method, arg);
        }

        static void Remove(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                objects.Remove(go);
                foreach (Component c in go.components)
                    c.destroyed = true;
                foreach (Transform child in go.transform.children.ToArray())
                    Remove(child.gameObject);
            }
            else
                ((Component)obj).gameObject.components.Remove((Component)obj);
        }
    }

    public static class Time
    {
        public const float deltaTime = 0.02f;

        public static int frameCount { get; internal set; } = 1;

        public static float time
        {
            get { return frameCount * deltaTime; }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Stand-in only: the host builds the named scene here, as the engine would load it.
        /// </summary>
        public static System.Action<string> sceneBuilder;

        public static void LoadScene(string sceneName)
        {
            Engine.sceneToLoad = sceneName;
        }
    }
}
