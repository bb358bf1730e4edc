// Stand-in for the Unity engine (not the engine itself): the host side, for the example and the
// tests only. It loads scenes from registered builders, runs frames of 1/30 s, moves the pointer,
// presses keys, and keeps what a player would see (the last frame's GUI calls) and what happened
// (log lines, sounds heard, links opened, scenes loaded).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static readonly List<string> events = new List<string>(), screen = new List<string>();
        public static string prefsFile = "playerprefs.txt";
        public static bool quit;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static int nextScene = -1;
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>A delayed call: a message by name (Invoke), a Destroy, or a coroutine's next step.</summary>
        internal class Timer
        {
            public float due, repeat;
            public int frame;
            public MonoBehaviour owner;
            public string method;
            public Action action;
        }

        /// <summary>Starts afresh: empty scene, frame 0, pointer up, preferences read again from the file.</summary>
        public static void Begin(int width, int height, RuntimePlatform platform, string preferences)
        {
            Screen.width = width;
            Screen.height = height;
            Screen.lockCursor = false;
            Application.platform = platform;
            prefsFile = preferences;
            PlayerPrefs.Forget();
            AudioListener.volume = 1f;
            Time.frameCount = 0;
            quit = false;
            Input.held = false;
            events.Clear();
            screen.Clear();
            EndFrame();
        }

        /// <summary>A prefab: an object kept out of the scene, to be copied by Instantiate.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name);
            objects.Remove(prefab);
            return prefab;
        }

        public static void Load(int scene)
        {
            nextScene = -1;
            objects.Clear();
            timers.Clear();
            Application.loadedLevel = scene;
            events.Add("scene loaded " + scene);
            scenes[scene]();
        }

        public static void Press(float x, float y)
        {
            Input.held = Input.pressed = true;
            Input.at = Input.pressedAt = new Vector2(x, y);
        }

        public static void Move(float dx, float dy)
        {
            Input.moved = new Vector2(dx, dy);
            Input.at = new Vector2(Input.at.x + dx, Input.at.y + dy);
        }

        public static void Release()
        {
            Input.held = false;
            Input.released = true;
        }

        public static void Key(KeyCode key) => Input.key = key;

        /// <summary>The clips of the sources that play while their objects are active and the volume is up.</summary>
        public static IEnumerable<string> Playing() => objects.Where(o => o.activeInHierarchy && AudioListener.volume > 0f)
            .Select(o => o.GetComponent<AudioSource>()).Where(s => s != null && s.enabled && s.clip != null).Select(s => s.clip.name);

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames && !quit; i++)
                Frame();
        }

        private static void Frame()
        {
            Time.frameCount++;
            GameObject[] scene = objects.ToArray();
            foreach (MonoBehaviour behaviour in Live(scene).Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in Live(scene))
                Send(behaviour, "Update");
            foreach (Timer timer in timers.ToArray())
            {
                if (!timers.Contains(timer) || timer.frame >= Time.frameCount || timer.due > Time.time + 0.0001f)
                    continue;
                if (timer.repeat > 0f && timer.owner != null && !timer.owner.gameObject.destroyed)
                    timer.due += timer.repeat;
                else
                    timers.Remove(timer);
                if (timer.owner == null)
                    timer.action();
                else if (!timer.owner.gameObject.destroyed)
                    Send(timer.owner, timer.method);
            }
            foreach (MonoBehaviour behaviour in Live(scene))
                Send(behaviour, "LateUpdate");
            screen.Clear();
            foreach (MonoBehaviour behaviour in Live(scene))
                Send(behaviour, "OnGUI");
            EndFrame();
            if (nextScene >= 0)
                Load(nextScene);
        }

        private static void EndFrame()
        {
            Input.pressed = Input.released = false;
            Input.moved = new Vector2(0f, 0f);
            Input.key = KeyCode.None;
        }

        /// <summary>The enabled scripts of the active objects, checked as the frame goes on.</summary>
        private static IEnumerable<MonoBehaviour> Live(GameObject[] scene) =>
            scene.SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray()).Where(b => b.enabled && b.gameObject.activeInHierarchy);

        /// <summary>Runs a coroutine to its next yield; it resumes on a later frame, after its WaitForSeconds.</summary>
        internal static void Resume(IEnumerator routine, MonoBehaviour owner)
        {
            if (routine.MoveNext())
            {
                float wait = routine.Current is WaitForSeconds seconds ? seconds.seconds : 0f;
                timers.Add(new Timer { due = Time.time + wait, frame = Time.frameCount, action = () => { if (!owner.gameObject.destroyed) Resume(routine, owner); } });
            }
        }

        /// <summary>Calls a message method by name, as the engine does; an error is logged and the frame goes on.</summary>
        internal static void Send(Component target, string method)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo info))
                methods[(type, method)] = info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            try
            {
                info?.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                events.Add("error " + e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + type.Name + "." + method);
            }
        }
    }
}
