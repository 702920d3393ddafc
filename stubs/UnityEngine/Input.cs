// Stand-in for UnityEngine.Input (Unity engine API): keys, one mouse and touches, all set by the
// Engine driver (Engine.Tap, Drag, Key); the "down" and "up" states last one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
        static readonly List<Touch> s_Touches = new List<Touch>();

        public static Vector3 mousePosition { get; internal set; }
        public static bool anyKeyDown => s_Down.Count > 0;
        public static int touchCount => s_Touches.Count;

        public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);
        public static bool GetMouseButton(int button) => s_Held.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => s_Down.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => s_Up.Contains(KeyCode.Mouse0 + button);
        public static Touch GetTouch(int index) => s_Touches[index];

        internal static void Press(KeyCode key) { if (s_Held.Add(key)) s_Down.Add(key); }
        internal static void Release(KeyCode key) { if (s_Held.Remove(key)) s_Up.Add(key); }
        internal static void SetTouch(Touch touch) { s_Touches.Clear(); s_Touches.Add(touch); }

        // At the end of each frame: down/up states expire, a finished touch is gone and a new or
        // moved one stands still.
        static void EndFrame()
        {
            s_Down.Clear(); s_Up.Clear();
            s_Touches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < s_Touches.Count; i++)
            {
                Touch t = s_Touches[i];
                t.phase = TouchPhase.Stationary;
                t.deltaPosition = Vector2.zero;
                s_Touches[i] = t;
            }
        }

        internal static void Reset()
        {
            s_Held.Clear(); s_Down.Clear(); s_Up.Clear(); s_Touches.Clear();
            mousePosition = Vector3.zero;
            Engine.s_EndFrameHooks.Add(EndFrame);
        }
    }
}
