// Stand-in for Unity's UnityEngine.Input, Touch, TouchPhase and KeyCode (plain C# replacement, not Unity): the state the host sets.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unity's TouchPhase also has Moved, with the value 1, which is not named here, so a touch
    /// carried over by NextFrame goes only from Began to Stationary.
    /// </summary>
    public enum TouchPhase
    {
        Began = 0,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public int fingerId { get; set; }

        public Vector2 position { get; set; }

        public TouchPhase phase { get; set; }
    }

    /// <summary>
    /// Only LeftShift is defined, with Unity's value 304, while Unity's KeyCode names every key.
    /// </summary>
    public enum KeyCode
    {
        LeftShift = 304
    }

    public static class Input
    {
        static Touch[] touchList = new Touch[0];
        static Touch[] pendingTouches;
        static Vector3 pendingMouse;
        static bool pendingHeld, held, wasHeld;
        static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }

        public static int touchCount { get { return touchList.Length; } }

        public static Touch GetTouch(int index)
        {
            return touchList[index];
        }

        // Only the left button (0) is driven by the host; a touch drives it too, as on a phone.
        public static bool GetMouseButton(int button) { return button == 0 && held; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }

        public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }

        public static bool GetKey(KeyCode key) { return keys.Contains(key); }

        internal static void SetTouches(Touch[] value)
        {
            pendingTouches = value;
            if (value.Length > 0)
            {
                pendingMouse = value[0].position;
                pendingHeld = value[0].phase != TouchPhase.Ended && value[0].phase != TouchPhase.Canceled;
            }
            else
            {
                pendingHeld = false;
            }
        }

        internal static void SetMouse(Vector3 position, bool down)
        {
            pendingMouse = position;
            pendingHeld = down;
        }

        internal static void SetKey(KeyCode key, bool down)
        {
            if (down)
            {
                pendingKeys.Add(key);
            }
            else
            {
                pendingKeys.Remove(key);
            }
        }

        // The frame's input: what the host set, or else last frame's touches moved on (Began to Stationary, Ended ones gone).
        internal static void NextFrame()
        {
            if (pendingTouches != null)
            {
                touchList = pendingTouches;
                pendingTouches = null;
            }
            else
            {
                var next = new List<Touch>();
                foreach (Touch t in touchList)
                {
                    if (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
                    {
                        Touch moved = t;
                        moved.phase = TouchPhase.Stationary;
                        next.Add(moved);
                    }
                }
                touchList = next.ToArray();
            }
            wasHeld = held;
            held = pendingHeld;
            mousePosition = pendingMouse;
            keys.Clear();
            keys.UnionWith(pendingKeys);
        }

        internal static void Reset()
        {
            touchList = new Touch[0];
            pendingTouches = null;
            pendingMouse = mousePosition = Vector3.zero;
            pendingHeld = held = wasHeld = false;
            pendingKeys.Clear();
            keys.Clear();
        }
    }
}
