// Stand-in for Unity's input: the host's pointer presses and releases on a named object.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; internal set; }
        public Vector2 position { get; internal set; }
        public Vector2 deltaPosition { get; internal set; }
        public TouchPhase phase { get; internal set; }
        public int tapCount { get; internal set; }
    }

    public static class Input
    {
        static bool held, down, up;
        /// <summary>The object the host's pointer names.</summary>
        internal static GameObject target;
        static readonly Queue<bool> presses = new Queue<bool>();
        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration { get; set; }

        /// <summary>Queues a press (true) or release (false) of the pointer for the next frame.</summary>
        public static void Press(bool pressed) { presses.Enqueue(pressed); }

        static Vector3 last_position;

        internal static void BeginFrame()
        {
            if (presses.Count == 0) return;
            var p = presses.Dequeue();
            down = p && !held;
            up = !p && held;
            held = p;
        }
        internal static void EndFrame() { down = up = false; last_position = mousePosition; }

        /// <summary>"Mouse X" and "Mouse Y": the pointer's movement this frame.</summary>
        public static float GetAxis(string axis)
        {
            var d = mousePosition - last_position;
            return axis == "Mouse X" ? d.x * 0.1f : axis == "Mouse Y" ? d.y * 0.1f : 0f;
        }

        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static int touchCount { get { return held || up ? 1 : 0; } }
        public static Touch GetTouch(int index)
        {
            return new Touch { position = mousePosition, phase = down ? TouchPhase.Began : up ? TouchPhase.Ended : TouchPhase.Stationary, tapCount = 1 };
        }
    }
}
