// Stand-in for Unity's input: the host's pointer presses, moves and releases on a named object, as one touch.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public static class Input
    {
        static bool held, down, up;
        static Vector3 last_position;
        static readonly Queue<bool> presses = new Queue<bool>();
        /// <summary>The object the host's pointer names.</summary>
        internal static GameObject target;
        /// <summary>More fingers than the pointer (a pinch), when given.</summary>
        internal static Touch[] extra_touches = new Touch[0];
        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration { get; set; }

        /// <summary>Queues a press (true) or release (false) of the pointer for the next frame.</summary>
        public static void Press(bool pressed) { presses.Enqueue(pressed); }

        /// <summary>Takes the next press or release, and sends the pointer's messages to its object as Unity and NGUI do.</summary>
        internal static void BeginFrame()
        {
            if (presses.Count > 0)
            {
                var p = presses.Dequeue();
                down = p && !held;
                up = !p && held;
                held = p;
            }
            var go = target;
            if (go == null) return;
            if (down)
            {
                go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
                go.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
            }
            else if (held)
            {
                go.SendMessage("OnMouseDrag", SendMessageOptions.DontRequireReceiver);
                go.SendMessage("OnDrag", (Vector2)(mousePosition - last_position), SendMessageOptions.DontRequireReceiver);
            }
            if (up && go)
            {
                go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
                go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                go.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
                go.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
            }
        }
        internal static void EndFrame() { down = up = false; last_position = mousePosition; }

        /// <summary>"Mouse X" and "Mouse Y": the pointer's movement this frame.</summary>
        public static float GetAxis(string axis)
        {
            var d = mousePosition - last_position;
            return axis == "Mouse X" ? d.x * 0.1f : axis == "Mouse Y" ? d.y * 0.1f : 0f;
        }

        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static int touchCount { get { return (held || up ? 1 : 0) + extra_touches.Length; } }
        public static Touch GetTouch(int index)
        {
            if (index > 0 || !(held || up)) return extra_touches[held || up ? index - 1 : index];
            var moved = mousePosition != last_position;
            return new Touch
            {
                position = mousePosition,
                phase = down ? TouchPhase.Began : up ? TouchPhase.Ended : moved ? TouchPhase.Moved : TouchPhase.Stationary
            };
        }
    }
}
