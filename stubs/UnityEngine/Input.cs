// Stand-in for UnityEngine.Input: it reads the mouse, touch and key state that the host or a test sets.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Escape = 27, Space = 32, Q = 113, T = 116 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly bool[] buttons = new bool[3], buttonsDown = new bool[3], buttonsUp = new bool[3];
        static readonly List<Touch> touches = new List<Touch>();

        public static Vector3 mousePosition { get; set; }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetMouseButton(int button) { return buttons[button]; }
        public static bool GetMouseButtonDown(int button) { return buttonsDown[button]; }
        public static bool GetMouseButtonUp(int button) { return buttonsUp[button]; }

        // What the host and the tests set: a key pressed this frame, a mouse button, the touches (the first one moves the mouse).
        public static void PressKey(KeyCode key) { keysDown.Add(key); }
        public static void SetMouseButton(int button, bool pressed)
        {
            if (pressed && !buttons[button]) buttonsDown[button] = true;
            if (!pressed && buttons[button]) buttonsUp[button] = true;
            buttons[button] = pressed;
        }
        public static void SetTouches(params Touch[] current)
        {
            touches.Clear();
            touches.AddRange(current);
            if (current.Length > 0) mousePosition = current[0].position;
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            for (int i = 0; i < 3; i++) buttonsDown[i] = buttonsUp[i] = false;
        }

        internal static void Reset()
        {
            EndFrame();
            for (int i = 0; i < 3; i++) buttons[i] = false;
            touches.Clear();
            mousePosition = Vector3.zero;
        }
    }
}
