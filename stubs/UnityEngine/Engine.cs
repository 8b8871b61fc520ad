// Stand-in for the game engine's player loop and its static services (time, input, cursor,
// application, log). It runs the scripts frame by frame; the host drives it with Frame and Run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        // One frame lasts this much unscaled time.
        public const float Step = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<GameObject> toDestroy = new List<GameObject>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static double now;
        static int frame;
        internal static bool inFrame;
        internal static int pendingScene = -1;
        internal static AsyncOperation loading;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double wake;
            public int frame;
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Step); i > 0 && !Application.hasQuit; i--)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            inFrame = true;
            frame++;
            // Every frame lasts exactly Step times the time scale, unlike Unity, where deltaTime
            // follows the real time each frame took.
            Time.deltaTime = Step * Time.timeScale;
            now += Time.deltaTime;
            Time.time = (float)now;
            foreach (var script in Scripts())
            {
                if (!script.started)
                {
                    script.started = true;
                    script.Call("Start");
                }
            }
            foreach (var go in Active())
            {
                foreach (var component in go.components.ToArray())
                {
                    // Rigidbodies and agents move once per frame by that frame's deltaTime, unlike
                    // Unity, which moves rigidbodies in fixed physics steps.
                    component.Simulate(Time.deltaTime);
                }
            }
            Touch();
            foreach (var script in Scripts())
            {
                script.Call("Update");
            }
            foreach (var routine in routines.ToArray())
            {
                if (routine.owner.gameObject.destroyed || !routine.owner.gameObject.activeSelf)
                {
                    routines.Remove(routine);
                }
                else if (frame > routine.frame && now + 1e-4 >= routine.wake)
                {
                    routines.Remove(routine);
                    Advance(routine);
                }
            }
            foreach (var go in toDestroy)
            {
                go.destroyed = true;
                objects.Remove(go);
            }
            toDestroy.Clear();
            Input.EndFrame();
            // An async load reports progress up to 0.9 over several frames, then activates.
            if (loading != null && loading.progress < 0.9f)
            {
                loading.progress = Math.Min(0.9f, loading.progress + 0.15f);
            }
            else if (loading != null)
            {
                loading.isDone = true;
                pendingScene = loading.scene;
            }
            inFrame = false;
            if (pendingScene >= 0)
            {
                SceneManager.Open(pendingScene);
            }
        }

        // Clears every object, routine and setting, as a fresh start of the player does.
        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            toDestroy.Clear();
            touching.Clear();
            now = 0;
            frame = 0;
            pendingScene = -1;
            loading = null;
            Time.timeScale = 1;
            Time.deltaTime = 0;
            Time.time = 0;
            Input.axes.Clear();
            Input.buttons.Clear();
            Input.EndFrame();
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            Application.hasQuit = false;
            SceneManager.buildList.Clear();
        }

        static IEnumerable<GameObject> Active() => objects.Where(go => go.activeSelf).ToArray();

        // Checked when each script's turn comes, so one deactivated earlier in the frame is skipped.
        static IEnumerable<MonoBehaviour> Scripts()
        {
            foreach (var go in Active())
            {
                foreach (var component in go.components.ToArray())
                {
                    if (go.activeSelf && component is MonoBehaviour script && script.enabled)
                    {
                        yield return script;
                    }
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Advance(new Routine { owner = owner, body = body });
            return new Coroutine();
        }

        // Runs the routine to its next yield: null resumes next frame, WaitForSeconds after that
        // much scaled time.
        static void Advance(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                return;
            }
            routine.frame = frame;
            routine.wake = now + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
            routines.Add(routine);
        }

        // Sends OnTriggerEnter to every script of both objects when two colliders start to overlap.
        static void Touch()
        {
            var colliders = Active().SelectMany(go => go.components.OfType<Collider>()).ToList();
            var overlapping = new HashSet<(Collider, Collider)>();
            var entered = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var pair = (colliders[i], colliders[j]);
                    // Any two colliders on different active objects count here, with no trigger
                    // flag or rigidbody needed. In Unity, OnTriggerEnter needs a trigger collider
                    // and a rigidbody on at least one side. No OnTriggerExit is ever sent here.
                    if (colliders[i].gameObject != colliders[j].gameObject &&
                        Vector3.Distance(colliders[i].transform.position, colliders[j].transform.position) < colliders[i].radius + colliders[j].radius)
                    {
                        overlapping.Add(pair);
                        if (!touching.Contains(pair))
                        {
                            entered.Add(pair);
                        }
                    }
                }
            }
            touching = overlapping;
            foreach (var (a, b) in entered)
            {
                a.gameObject.Send("OnTriggerEnter", b);
                b.gameObject.Send("OnTriggerEnter", a);
            }
        }

        internal static void Destroy(GameObject go) => toDestroy.Add(go);
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public enum KeyCode { E, Escape }

    // The host sets what the player presses; a key press or click counts in the next frame only.
    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<string> buttons = new HashSet<string>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<int> mouseDown = new HashSet<int>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
        public static bool GetButton(string buttonName) => buttons.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetMouseButtonDown(int button) => mouseDown.Contains(button);
        public static void Press(KeyCode key) => keysDown.Add(key);
        public static void Click(int button) => mouseDown.Add(button);

        internal static void EndFrame()
        {
            keysDown.Clear();
            mouseDown.Clear();
        }
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Application
    {
        public static bool hasQuit;
        public static void Quit() => hasQuit = true;
    }

    // The player log goes to standard error. Nothing is drawn, so a debug ray is dropped.
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180);
        public const float Rad2Deg = (float)(180 / Math.PI);
        public static float Clamp(float value, float min, float max) => Math.Max(min, Math.Min(max, value));
        public static float Clamp01(float value) => Clamp(value, 0, 1);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Coroutine { }

    public class AsyncOperation
    {
        internal int scene;
        public float progress;
        public bool isDone;
    }

    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// Keeps neither bound, unlike Unity's RangeAttribute, which stores them in its min and max
        /// fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }
}
