// The host side of the engine stand-in, for example/ and the tests: it loads the built scene,
// runs frames of simulated time (Start, physics triggers, Update, Invoke, coroutines), feeds
// touches and keys, and sends the application's pause and quit messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 1f / 45f;

        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float time;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider> colliders = new List<Collider>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static readonly Queue<Touch[]> touchFrames = new Queue<Touch[]>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool loaded, endOfFrame;

        // Clears what the stand-ins hold between two scenes (the tests load one scene each).
        internal static event Action Resetting;

        // Everything the game logged as an error or exception since the scene was loaded.
        public static readonly List<string> Errors = new List<string>();
        public static int frameCount { get; private set; }

        // Unloads the scene and starts afresh, keeping PlayerPrefs in the given folder.
        public static void Reset(string prefsFolder)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.live) { b.live = false; Send(b, "OnDisable"); }
            objects.Clear(); behaviours.Clear(); colliders.Clear(); coroutines.Clear(); invokes.Clear();
            contacts.Clear(); touchFrames.Clear(); Errors.Clear();
            loaded = false;
            quitting = false;
            frameCount = 0;
            Time.Reset();
            Input.Reset();
            AudioListener.pause = false;
            Application.persistentDataPath = prefsFolder;
            PlayerPrefs.Load();
            if (Resetting != null) Resetting();
        }

        // The scene is loaded: every active behaviour gets Awake and OnEnable, in the order they were added.
        public static void Load()
        {
            loaded = true;
            foreach (MonoBehaviour b in behaviours.ToArray()) Refresh(b);
        }

        internal static void Refresh(GameObject go)
        {
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>()) Refresh(b);
            foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        static void Refresh(MonoBehaviour b)
        {
            if (!loaded) return;
            bool live = b.enabled && b.gameObject.activeInHierarchy;
            if (live == b.live) return;
            if (live) {
                b.live = true;
                if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
                if (b.live) Send(b, "OnEnable");
            } else {
                b.live = false;
                b.StopAllCoroutines();
                Send(b, "OnDisable");
            }
        }

        // Calls a message by name, private ones too; an exception is logged, as the engine does.
        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo method;
            if (!methods.TryGetValue((b.GetType(), message), out method)) {
                method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(b.GetType(), message)] = method;
            }
            if (method == null) return;
            try {
                method.Invoke(b, method.GetParameters().Length == 0 ? null : args);
            } catch (TargetInvocationException e) {
                Debug.LogException(e.InnerException);
            }
        }

        // Runs a coroutine to its next yield.
        internal static void Step(Coroutine c)
        {
            bool more;
            try {
                more = c.routine.MoveNext();
            } catch (Exception e) {
                Debug.LogException(e);
                more = false;
            }
            if (!more) { c.done = true; return; }
            c.waitingFor = c.routine.Current;
            // WaitForEndOfFrame waits for the end of this frame, or of the next one once this one has ended.
            c.yieldFrame = endOfFrame && c.waitingFor is WaitForEndOfFrame ? frameCount + 1 : frameCount;
            if (c.waitingFor is WaitForSeconds)
                c.resumeTime = Time.time + ((WaitForSeconds)c.waitingFor).seconds;
        }

        static bool Ready(Coroutine c)
        {
            object w = c.waitingFor;
            if (w is WaitForSeconds) return Time.time >= c.resumeTime - 1e-4f;
            if (w is Coroutine) return ((Coroutine)w).done;
            if (w is CustomYieldInstruction) return !((CustomYieldInstruction)w).keepWaiting;
            if (w is WaitForEndOfFrame) return endOfFrame && frameCount >= c.yieldFrame;
            return frameCount > c.yieldFrame;
        }

        // One frame: Start, physics triggers, Update, due invokes, the coroutines that may go on, then the end of the frame.
        public static void Frame()
        {
            frameCount++;
            Time.Advance(FrameTime);
            Input.NextFrame(touchFrames.Count > 0 ? touchFrames.Dequeue() : new Touch[0]);

            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.live && !b.started) { b.started = true; Send(b, "Start"); }
            if (Time.timeScale > 0) Physics.Step(contacts, out contacts);
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.live && b.started) Send(b, "Update");

            foreach (Invocation i in invokes.Where(i => i.time <= Time.time + 1e-4f).OrderBy(i => i.time).ToArray()) {
                if (!invokes.Remove(i)) continue;
                if (i.target.gameObject.activeInHierarchy) Send(i.target, i.method);
            }

            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && Ready(c)) Step(c);
            endOfFrame = true;
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.waitingFor is WaitForEndOfFrame && Ready(c)) Step(c);
            endOfFrame = false;
            coroutines.RemoveAll(c => c.done);
        }

        // Game time passes: frames of 1/45 s of real time, scaled by Time.timeScale.
        public static void Advance(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Frame();
        }

        // A finger touches the screen at the centre and lifts off (dx, dy) pixels away a frame later.
        public static void Swipe(float dx, float dy)
        {
            Vector2 start = new Vector2(Screen.width / 2, Screen.height / 2);
            touchFrames.Enqueue(new[] { new Touch { fingerId = 0, phase = TouchPhase.Began, position = start } });
            touchFrames.Enqueue(new[] { new Touch { fingerId = 0, phase = TouchPhase.Ended, position = start + new Vector2(dx, dy) } });
        }

        // A key goes down for the next frame (the phone's back key is Escape).
        public static void PressKey(KeyCode key) { Input.Press(key); }

        // The app goes to the background (true) or comes back (false).
        public static void SendApplicationPause(bool paused)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.live) Send(b, "OnApplicationPause", paused);
        }

        public static bool quitting { get; private set; }

        internal static void Quit()
        {
            if (quitting) return;
            quitting = true;
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.live) Send(b, "OnApplicationQuit");
        }
    }
}
