// Plain stand-in for the Standard Assets virtual input, not the real one: the host sets buttons and axes,
// the scripts read them. Down and Up are true during the one frame after they are set.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly HashSet<string> held = new HashSet<string>();
        static readonly HashSet<string> down = new HashSet<string>();
        static readonly HashSet<string> up = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetButton(string name) => held.Contains(name);
        public static bool GetButtonDown(string name) => down.Contains(name);
        public static bool GetButtonUp(string name) => up.Contains(name);
        public static float GetAxisRaw(string name) => axes.TryGetValue(name, out float v) ? v : 0;

        public static void SetButtonDown(string name)
        {
            held.Add(name);
            down.Add(name);
        }

        public static void SetButtonUp(string name)
        {
            held.Remove(name);
            up.Add(name);
        }

        public static void SetAxis(string name, float value) => axes[name] = value;

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }
    }
}
