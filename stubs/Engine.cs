// Stand-in for the game engine, which is not on these machines and is not rebuilt: only the members
// that the scripts and the example host call. Nothing is drawn or heard. Engine is the host's side:
// it registers the scene builders, runs frames and presses keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool Gone => destroyed;
        static bool Dead(Object o) => ReferenceEquals(o, null) || o.Gone;
        // A destroyed object equals null and is false, as in the engine.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || Dead(a) && Dead(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        public static void DontDestroyOnLoad(Object target)
        {
            ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
        }
    }

    public class GameObject : Object
    {
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            activeSelf = value;
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().Where(s => s.awoken).ToList())
                Engine.Call(script, value ? "OnEnable" : "OnDisable");
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool Gone => gameObject.destroyed;
    }

    public class Transform : Component
    {
        public Vector3 position, eulerAngles;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        // Calls the named method of this script once that many seconds of scaled time have passed.
        public void Invoke(string methodName, float time) => Engine.timers.Add(new Engine.Timer { script = this, method = methodName, left = time });

        // Runs the routine to its first yield now, and a step a frame after that.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                Engine.routines.Add((this, routine));
        }
    }

    public class AudioSource : Component
    {
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        // The engine refuses to play a source whose object was destroyed.
        public void Play() => isPlaying = this ? true : throw new InvalidOperationException("the AudioSource was destroyed");
    }

    public class AsyncOperation
    {
        // While allowSceneActivation is false a loaded scene waits at progress 0.9, not done.
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation = true;
        internal string scene;
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
    }

    // Kept in memory for the run; a missing key reads 0, 0f or "".
    public static class PlayerPrefs
    {
        public static readonly SortedDictionary<string, object> saved = new SortedDictionary<string, object>();
        static T Get<T>(string key, T none) => saved.TryGetValue(key, out object value) && value is T found ? found : none;
        public static int GetInt(string key) => Get(key, 0);
        public static float GetFloat(string key) => Get(key, 0f);
        public static string GetString(string key) => Get(key, "");
        public static void SetInt(string key, int value) => saved[key] = value;
        public static void SetFloat(string key, float value) => saved[key] = value;
        public static void SetString(string key, string value) => saved[key] = value;
        public static bool HasKey(string key) => saved.ContainsKey(key);
        public static void DeleteAll() => saved.Clear();
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static KeyCode? down;
        public static bool GetKeyDown(KeyCode key) => down == key;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static int loadedLevel => Engine.scenes.FindIndex(s => s.name == Engine.scene);
        public static void LoadLevel(string name) => Engine.next = name;
        public static void LoadLevel(int index) => Engine.next = Engine.scenes[index].name;

        // Loaded a frame later (progress 0.9); the scene replaces the loaded one once allowSceneActivation is true.
        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation load = new AsyncOperation { scene = name };
            Engine.loads.Add(load);
            return load;
        }

        public static void OpenURL(string url) => Console.WriteLine("open URL: " + url);

        public static void Quit()
        {
            Engine.Each(s => true, s => Engine.Call(s, "OnApplicationQuit"));
            Engine.quit = true;
        }
    }

    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static string scene;
        public static bool quit;
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static string next;
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly List<(MonoBehaviour script, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();

        internal class Timer
        {
            public MonoBehaviour script;
            public string method;
            public float left;
        }

        // Scenes are registered in build order.
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        // The key reads as down in the next frame.
        public static void Press(KeyCode key) => Input.down = key;

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Begin();
            Each(s => s.started, s => Call(s, "Update"));
            foreach (Timer timer in timers.ToList())
            {
                timer.left -= Time.deltaTime;
                if (timer.script && timer.left > 0)
                    continue;
                timers.Remove(timer);
                if (timer.script)
                    Call(timer.script, timer.method);
            }
            foreach ((MonoBehaviour script, IEnumerator routine) run in routines.ToList())
            {
                if (run.script && run.routine.Current is AsyncOperation load && !load.isDone)
                    continue;
                bool more = false;
                if (run.script)
                    Guard(() => more = run.routine.MoveNext());
                if (!more)
                    routines.Remove(run);
            }
            foreach (AsyncOperation load in loads.ToList())
            {
                if (load.progress >= 0.9f && load.allowSceneActivation)
                {
                    loads.Remove(load);
                    next = load.scene;
                    load.isDone = true;
                    load.progress = 1f;
                }
                else
                    load.progress = 0.9f;
            }
            Input.down = null;
            if (next == null)
                return;
            Load();
            Begin();
        }

        // Awake (and OnEnable) for each new script of an active object, all before any Start, so a
        // loaded scene is ready before the next click.
        static void Begin()
        {
            Each(s => !s.awoken, s => { s.awoken = true; Call(s, "Awake"); Call(s, "OnEnable"); });
            Each(s => s.awoken && !s.started, s => { s.started = true; Call(s, "Start"); });
        }

        // Destroys the loaded scene's objects, all but those kept, and builds the next one.
        static void Load()
        {
            foreach (GameObject o in objects.Where(o => !o.kept).ToList())
            {
                o.SetActive(false);
                o.destroyed = true;
            }
            objects.RemoveAll(o => o.destroyed);
            scene = next;
            next = null;
            scenes.Find(s => s.name == scene).build();
        }

        // Acts on each live script of an active object that is picked, as the list stands now.
        internal static void Each(Func<MonoBehaviour, bool> pick, Action<MonoBehaviour> act)
        {
            foreach (MonoBehaviour script in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
                if (script && script.gameObject.activeSelf && pick(script))
                    act(script);
        }

        // Calls a script's own method by name; what it throws is printed and the frame goes on.
        internal static void Call(MonoBehaviour script, string method)
        {
            MethodInfo found = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (found != null)
                Guard(() => found.Invoke(script, null));
        }

        static void Guard(Action act)
        {
            try
            {
                act();
            }
            catch (Exception e)
            {
                Console.WriteLine("exception: " + (e is TargetInvocationException ? e.InnerException : e));
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.next = sceneName;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public float fillAmount = 1f;
    }

    public class Button : Component
    {
    }
}
