// Stand-in for the game engine's input (UnityEngine.Input): the host feeds keys, mouse buttons and mouse axes
// for the next frame; a key's down and up are seen in that one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None, W, A, S, D, R, Space, Escape }

    public static class Input
    {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        static readonly HashSet<int> buttons = new HashSet<int>(), buttonsDown = new HashSet<int>(), buttonsUp = new HashSet<int>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
        public static bool GetMouseButtonDown(int button) => buttonsDown.Contains(button);
        public static bool GetMouseButtonUp(int button) => buttonsUp.Contains(button);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;

        public static void SetKey(KeyCode key, bool down)
        {
            if (down ? keys.Add(key) : keys.Remove(key)) (down ? keysDown : keysUp).Add(key);
        }

        public static void SetMouseButton(int button, bool down)
        {
            if (down ? buttons.Add(button) : buttons.Remove(button)) (down ? buttonsDown : buttonsUp).Add(button);
        }

        /// <summary>"Mouse X" or "Mouse Y" for the next frame.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        internal static void EndFrame()
        {
            keysDown.Clear(); keysUp.Clear(); buttonsDown.Clear(); buttonsUp.Clear(); axes.Clear();
        }

        internal static void Clear()
        {
            EndFrame(); keys.Clear(); buttons.Clear();
        }
    }
}
