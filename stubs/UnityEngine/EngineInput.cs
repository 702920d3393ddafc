// Part of the Unity stand-in, the Engine's input side (no Unity counterpart): the driver calls that
// press buttons, touch and drag the screen and press keys, each over whole frames, and the
// read-out of the UI tree. It also starts the other stand-ins' per-run state.
using System;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static partial class Engine
    {
        /// <summary>Frames between the press and the release of a Drag.</summary>
        public const int DragMoveFrames = 10;

        static void StartStandIns()
        {
            Input.Reset(); Physics2D.Reset(); Canvas.Reset();
            DG.Tweening.DOTween.Reset(); Spine.Unity.SkeletonAnimation.Reset();
            if (!s_Describers.Contains(DescribeWorldParts)) s_Describers.Add(DescribeWorldParts);
        }

        // Runs one frame in which the action happens at the point where Unity's EventSystem would
        // act: after the scripts' Update.
        static void FrameWith(Action during)
        {
            Action once = null;
            once = () => { s_UpdateHooks.Remove(once); during(); };
            s_UpdateHooks.Insert(0, once);
            Frame();
        }

        // A path under the "UIRoot"-tagged canvas ("HomeSceneMainMenuView/play"), else a
        // GameObject.Find path; only active objects count.
        static GameObject FindPath(string path)
        {
            GameObject root = GameObject.FindWithTag("UIRoot");
            Transform t = root != null ? root.transform.Find(path) : null;
            return t != null && t.gameObject.activeInHierarchy ? t.gameObject : GameObject.Find(path);
        }

        /// <summary>Clicks the active, interactable Button at the path: one frame in which its onClick
        /// runs. False (and no frame) when there is no such button.</summary>
        public static bool Click(string path)
        {
            GameObject go = FindPath(path);
            Button button = go != null ? go.GetComponent<Button>() : null;
            if (button == null || !button.IsInteractable())
            {
                Write("Driver", $"click: no active, interactable button at '{path}'");
                return false;
            }
            FrameWith(() => { if (button.IsInteractable()) button.onClick.Invoke(); });
            return true;
        }

        /// <summary>Presses the object at the path: one frame in which its IPointerDownHandler
        /// components get OnPointerDown. False (and no frame) when it has none.</summary>
        public static bool Press(string path)
        {
            GameObject go = FindPath(path);
            if (go == null || go.GetComponents<IPointerDownHandler>().Length == 0)
            {
                Write("Driver", $"press: no active pointer-down handler at '{path}'");
                return false;
            }
            Vector2 p = ScreenPoint(go);
            FrameWith(() => SendPointerDown(go, p));
            return true;
        }

        /// <summary>A touch (finger 0) and left mouse press at a screen point: a press frame, then a
        /// release frame. Only what lies on top is touched: a button is clicked when the touch goes
        /// down and up on it.</summary>
        public static void Tap(float x, float y)
        {
            var p = new Vector2(x, y);
            PointerDown(p);
            PointerUp(p);
        }

        /// <summary>Tap at the screen point of the object at the path.</summary>
        public static void Tap(string path) { Vector2 p = ScreenPoint(path); Tap(p.x, p.y); }

        /// <summary>A touch and mouse drag between screen points: a press frame, DragMoveFrames frames
        /// of movement, then a release frame.</summary>
        public static void Drag(float x1, float y1, float x2, float y2) => Drag(new Vector2(x1, y1), new Vector2(x2, y2));
        public static void Drag(string fromPath, float x2, float y2) => Drag(ScreenPoint(fromPath), new Vector2(x2, y2));
        public static void Drag(float x1, float y1, string toPath) => Drag(new Vector2(x1, y1), ScreenPoint(toPath));
        public static void Drag(string fromPath, string toPath) => Drag(ScreenPoint(fromPath), ScreenPoint(toPath));

        static void Drag(Vector2 from, Vector2 to)
        {
            PointerDown(from);
            Vector2 last = from;
            for (int i = 1; i <= DragMoveFrames; i++)
            {
                Vector2 p = Vector2.Lerp(from, to, (float)i / DragMoveFrames);
                Input.mousePosition = p;
                Input.SetTouch(new Touch { fingerId = 0, position = p, deltaPosition = p - last, phase = TouchPhase.Moved });
                last = p;
                Frame();
            }
            PointerUp(to);
        }

        /// <summary>Holds a key down for one frame; it reads as released (GetKeyUp) in the next.</summary>
        public static void Key(KeyCode key)
        {
            Input.Press(key);
            Frame();
            Input.Release(key);
        }

        // The button that the current touch went down on; it is clicked when the touch ends on it.
        static Button s_Pressed;

        static void PointerDown(Vector2 p)
        {
            Input.mousePosition = p;
            Input.Press(KeyCode.Mouse0);
            Input.SetTouch(new Touch { fingerId = 0, position = p, phase = TouchPhase.Began });
            FrameWith(() =>
            {
                GameObject hit = RaycastTarget(p);
                GameObject handler = Above<IPointerDownHandler>(hit);
                if (handler != null) SendPointerDown(handler, p);
                s_Pressed = Above<Button>(hit)?.GetComponent<Button>();
            });
        }

        static void PointerUp(Vector2 p)
        {
            Input.mousePosition = p;
            Input.Release(KeyCode.Mouse0);
            Input.SetTouch(new Touch { fingerId = 0, position = p, phase = TouchPhase.Ended });
            FrameWith(() =>
            {
                Button released = Above<Button>(RaycastTarget(p))?.GetComponent<Button>();
                if (released != null && released == s_Pressed && released.IsInteractable()) released.onClick.Invoke();
                s_Pressed = null;
            });
        }

        static void SendPointerDown(GameObject go, Vector2 p)
        {
            var data = new PointerEventData { position = p, pointerId = 0 };
            foreach (IPointerDownHandler h in go.GetComponents<IPointerDownHandler>())
                if (!(h is Behaviour b) || b.isActiveAndEnabled) h.OnPointerDown(data);
        }

        // What a touch lands on, as Unity's graphic raycast finds it: the topmost (last drawn)
        // active object with an enabled Image or Text on a screen canvas (the units' world-space
        // canvases are labels that take no touches) whose rect holds the point, unless an
        // ICanvasRaycastFilter on it or above it lets the point through.
        static GameObject RaycastTarget(Vector2 p)
        {
            GameObject found = null;
            foreach (GameObject go in AllGameObjects())
                if (go.activeInHierarchy && RootCanvas(go) is Canvas canvas && canvas.renderMode != RenderMode.WorldSpace
                    && Array.Exists(go.GetComponents<Graphic>(), g => g.enabled) && ScreenRect(go).Contains(p) && PassesFilters(go, p, canvas.ScreenCamera))
                    found = go;
            return found;
        }

        static bool PassesFilters(GameObject go, Vector2 p, Camera cam)
        {
            for (Transform t = go.transform; t != null; t = t.m_Parent)
                foreach (ICanvasRaycastFilter filter in t.gameObject.GetComponents<ICanvasRaycastFilter>())
                    if (!(filter is Behaviour b && !b.isActiveAndEnabled) && !filter.IsRaycastLocationValid(p, cam)) return false;
            return true;
        }

        // The first object from the hit upwards that has a T, as Unity's events bubble up.
        static GameObject Above<T>(GameObject hit)
        {
            for (Transform t = hit != null ? hit.transform : null; t != null; t = t.m_Parent)
                if (t.gameObject.GetComponents<T>().Length > 0) return t.gameObject;
            return null;
        }

        static Canvas RootCanvas(GameObject go)
        {
            Canvas root = null;
            for (Transform t = go.transform; t != null; t = t.m_Parent)
                if (t.gameObject.GetComponent<Canvas>() is Canvas c && c != null) root = c;
            return root;
        }

        static Vector2 ToScreen(Canvas canvas, Vector3 world)
        {
            if (canvas != null && canvas.ScreenCamera == null) return world;
            Camera cam = canvas != null ? canvas.ScreenCamera : Camera.main;
            return cam != null ? (Vector2)cam.WorldToScreenPoint(world) : (Vector2)world;
        }

        // A UI object's rect on the screen: its rect around the pivot, scaled by lossyScale.
        internal static Rect ScreenRect(GameObject go)
        {
            var rt = (RectTransform)go.transform;
            Canvas canvas = RootCanvas(go);
            Vector3 s = rt.lossyScale, pos = rt.position;
            Rect r = rt.rect;
            Vector2 a = ToScreen(canvas, pos + new Vector3(r.xMin * s.x, r.yMin * s.y, 0));
            Vector2 b = ToScreen(canvas, pos + new Vector3(r.xMax * s.x, r.yMax * s.y, 0));
            return new Rect(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Abs(b.x - a.x), Mathf.Abs(b.y - a.y));
        }

        static Vector2 ScreenPoint(GameObject go) => go.transform is RectTransform ? ScreenRect(go).center : ToScreen(null, go.transform.position);

        /// <summary>The screen point of the active object at the path (Click's path rules): a world
        /// object's position through Camera.main, a UI object's rect centre.</summary>
        public static Vector2 ScreenPoint(string path)
        {
            GameObject go = FindPath(path) ?? throw new ArgumentException($"no active object at '{path}'");
            Canvas.DriveAll();
            return ScreenPoint(go);
        }

        // --- read-outs ------------------------------------------------------------------------

        /// <summary>The active UI tree under the "UIRoot"-tagged canvas, one object a line, indented
        /// by depth: its name, then each Text's text in quotes, each Image's sprite (img=NAME, with
        /// fill=F when not all of it shows) and each Button's state ([button], or [button off] when it is
        /// not interactable).</summary>
        public static string UI()
        {
            var sb = new StringBuilder();
            GameObject root = GameObject.FindWithTag("UIRoot");
            if (root != null) DescribeUI(root, 0, sb);
            return sb.ToString();
        }

        static void DescribeUI(GameObject go, int depth, StringBuilder sb)
        {
            sb.Append(new string(' ', depth * 2)).Append(go.name).Append(DescribeUIParts(go)).AppendLine();
            foreach (Transform t in go.transform.m_Children.ToArray())
                if (t.gameObject.activeInHierarchy) DescribeUI(t.gameObject, depth + 1, sb);
        }

        static string DescribeUIParts(GameObject go)
        {
            var sb = new StringBuilder();
            foreach (Component c in go.m_Components)
            {
                if (c.m_Destroyed) continue;
                if (c is Text text && text.enabled) sb.Append(" \"").Append((text.text ?? "").Replace("\n", "\\n")).Append('"');
                else if (c is Image image && image.enabled)
                {
                    sb.Append(" img=").Append(image.sprite != null ? image.sprite.name : "none");
                    if (image.fillAmount < 1) sb.Append($" fill={image.fillAmount:F2}");
                }
                else if (c is Button button) sb.Append(button.IsInteractable() ? " [button]" : " [button off]");
            }
            return sb.ToString();
        }

        // World read-out: the sprite a SpriteRenderer shows, and texts on world canvases.
        static string DescribeWorldParts(GameObject go)
        {
            var sb = new StringBuilder();
            foreach (Component c in go.m_Components)
            {
                if (c.m_Destroyed) continue;
                if (c is SpriteRenderer r && r.enabled && r.sprite != null) sb.Append(" sprite=").Append(r.sprite.name);
                else if (c is Text text && text.enabled) sb.Append(" \"").Append((text.text ?? "").Replace("\n", "\\n")).Append('"');
                else if (c is ParticleSystem) sb.Append(" particles");
            }
            return sb.Length > 0 ? sb.ToString(1, sb.Length - 1) : null;
        }
    }
}
