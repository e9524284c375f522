// Stand-in for Unity's UnityEngine.Input: keys, mouse buttons (KeyCode.Mouse0..) and the wheel
// as the Host's commands feed them: a key is down in the first frame it is held.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();
        private static readonly Dictionary<KeyCode, int> pressed = new Dictionary<KeyCode, int>();
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        private static float wheel, nextWheel;

        public static Vector3 mousePosition { get; }
        public static Vector2 mouseScrollDelta { get { return new Vector2(0f, wheel); } }

        public static bool GetKey(KeyCode key) { return held.ContainsKey(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }

        // Unity's "Mouse ScrollWheel" axis gives a tenth of the wheel's turn.
        public static float GetAxis(string axisName) { return axisName == "Mouse ScrollWheel" ? wheel * 0.1f : 0f; }

        // Holds the key for the next n frames (Host commands).
        internal static void Press(KeyCode key, int frames) { pressed[key] = frames; }

        internal static void Scroll(float y) { nextWheel = y; }

        internal static void BeginFrame()
        {
            down.Clear();
            foreach (KeyValuePair<KeyCode, int> p in pressed)
            {
                if (!held.ContainsKey(p.Key))
                    down.Add(p.Key);
                held[p.Key] = p.Value;
            }
            pressed.Clear();
            wheel = nextWheel;
            nextWheel = 0f;
        }

        internal static void EndFrame()
        {
            foreach (KeyCode k in new List<KeyCode>(held.Keys))
                if (--held[k] <= 0)
                    held.Remove(k);
        }
    }
}
