// Stand-in for UnityEngine.Input: what Host fed for the current frame (keys, touches, mouse).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Home = 278, End = 279, Mouse0 = 323, Mouse1, Mouse2 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_fedKeys = new HashSet<KeyCode>(), s_keys = new HashSet<KeyCode>();
        static readonly List<Touch> s_fedTouches = new List<Touch>();
        static Touch[] s_touches = new Touch[0];
        static bool s_fedMouse, s_mouse, s_mouseBefore;

        public static Vector3 mousePosition { get; private set; }
        public static Touch[] touches { get { return (Touch[])s_touches.Clone(); } }
        public static int touchCount { get { return s_touches.Length; } }
        public static Touch GetTouch(int index) { return s_touches[index]; }
        public static bool multiTouchEnabled { get; set; }
        public static bool anyKeyDown { get { return s_keys.Count > 0; } }

        public static bool GetKeyDown(KeyCode key) { return s_keys.Contains(key); }
        /// <summary>
        /// A fed key counts as held only in the frame it was fed, just as with GetKeyDown. Unity
        /// keeps GetKey true for as long as the key stays pressed.
        /// </summary>
        public static bool GetKey(KeyCode key) { return s_keys.Contains(key); }
        /// <summary>
        /// Always false in this stub, whereas Unity reports true in the frame a key is released.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetMouseButton(int button) { return button == 0 && s_mouse; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_mouse && !s_mouseBefore; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !s_mouse && s_mouseBefore; }

        /// <summary>Host: a key pressed for the next frame.</summary>
        public static void FeedKey(KeyCode key) { s_fedKeys.Add(key); }
        /// <summary>Host: the touches (and the mouse, following the first touch) for the next frame.</summary>
        public static void FeedTouches(params Touch[] fed)
        {
            s_fedTouches.AddRange(fed);
            if (fed.Length > 0)
            {
                mousePosition = new Vector3(fed[0].position.x, fed[0].position.y, 0f);
                s_fedMouse = fed[0].phase != TouchPhase.Ended && fed[0].phase != TouchPhase.Canceled;
            }
        }

        internal static void BeginFrame()
        {
            s_keys.Clear(); s_keys.UnionWith(s_fedKeys); s_fedKeys.Clear();
            s_touches = s_fedTouches.ToArray(); s_fedTouches.Clear();
            s_mouseBefore = s_mouse; s_mouse = s_fedMouse;
        }
    }
}
