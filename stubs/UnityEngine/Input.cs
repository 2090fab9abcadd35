// Stand-in for the Unity engine: the input device, which the host sets each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { UpArrow, DownArrow, Joystick1Button0, Joystick1Button1, Joystick1Button4, Joystick1Button5 }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
        static Dictionary<string, float> axes = new Dictionary<string, float>();

        // Host side: the keys held and the axis values of the coming frame.
        public static void Set(IEnumerable<KeyCode> keys, IDictionary<string, float> axisValues)
        {
            before = held;
            held = new HashSet<KeyCode>(keys);
            axes = new Dictionary<string, float>(axisValues);
        }

        internal static void Reset()
        {
            held.Clear();
            before.Clear();
            axes.Clear();
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);

        public static bool GetKeyUp(KeyCode key) => before.Contains(key) && !held.Contains(key);

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
    }
}
