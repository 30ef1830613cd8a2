// Stand-in for Unity Standard Assets' CrossPlatformInputManager: virtual axes set and read back by name.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static void SetAxis(string name, float value) { axes[name ?? ""] = value; }

        /// <summary>The value last set for the axis, 0 when none was set.</summary>
        public static float GetAxis(string name)
        {
            float value;
            return axes.TryGetValue(name ?? "", out value) ? value : 0f;
        }

        internal static void HostReset() { axes.Clear(); }
    }
}
