// Stand-in for the Unity engine, only what the game's scripts use: keyboard keys and mouse axes.
// The host sets them for one frame, in the keyboard's and the mouse's place.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Alpha1,
        Alpha2
    }

    public static class Input
    {
        static Dictionary<KeyCode, int> keys = new Dictionary<KeyCode, int>();
        static Dictionary<string, KeyValuePair<float, int>> axes = new Dictionary<string, KeyValuePair<float, int>>();

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.TryGetValue(key, out int frame) && frame == Engine.frames;
        }

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out KeyValuePair<float, int> a) && a.Value == Engine.frames ? a.Key : 0f;
        }

        /// <summary>
        /// Presses key for the next frame.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            keys[key] = Engine.frames;
        }

        /// <summary>
        /// Holds the axis at value for the next frame.
        /// </summary>
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = new KeyValuePair<float, int>(value, Engine.frames);
        }
    }
}
