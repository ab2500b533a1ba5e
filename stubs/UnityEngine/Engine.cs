// Stand-in for the Unity engine's frame loop, input and clock: the host runs frames through
// Engine.Frame and presses keys through Engine.SetKey.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static double time;
        static readonly HashSet<KeyCode> pendingDown = new HashSet<KeyCode>(), pendingUp = new HashSet<KeyCode>();

        /// <summary>
        /// One frame: Start for scripts not started yet, Update for enabled scripts on active
        /// objects, then the coroutines whose wait has passed.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            Input.down = new HashSet<KeyCode>(pendingDown);
            Input.up = new HashSet<KeyCode>(pendingUp);
            pendingDown.Clear();
            pendingUp.Clear();
            foreach (Behaviour b in Live())
            {
                if (b.started || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                b.started = true;
                b.Call("Start", false, null);
            }
            foreach (Behaviour b in Live())
            {
                if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) b.Call("Update", false, null);
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (time >= c.wakeAt && !c.Step()) coroutines.Remove(c);
            }
            Input.down.Clear();
            Input.up.Clear();
        }

        static List<Behaviour> Live()
        {
            var live = new List<Behaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components) if (c is Behaviour && ((Behaviour)c).awoken) live.Add((Behaviour)c);
            }
            return live;
        }

        /// <summary>Presses (down) or releases a key for the next frame.</summary>
        public static void SetKey(KeyCode key, bool down)
        {
            (down ? pendingDown : pendingUp).Add(key);
        }

        /// <summary>A fresh start: every object destroyed, the clock, keys and quit request cleared.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) Object.Destroy(go);
            objects.Clear();
            coroutines.Clear();
            time = 0;
            pendingDown.Clear();
            pendingUp.Clear();
            Application.hasQuit = false;
        }
    }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Application
    {
        public static string persistentDataPath { get; set; }

        /// <summary>Set by Quit; the host's loop ends on it.</summary>
        public static bool hasQuit { get; internal set; }

        public static void Quit() { hasQuit = true; }

        /// <summary>No browser or store here: the address is printed.</summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { System.Console.WriteLine(message); }
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) { return (int)System.Math.Floor(f); }
        public static float Floor(float f) { return (float)System.Math.Floor(f); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * System.Math.Clamp(t, 0f, 1f); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
    }
}
