// Stand-in for UnityEngine.Canvas (Unity engine API): holds how its UI would be drawn. A root
// canvas in ScreenSpaceCamera mode with a worldCamera is kept in front of that camera each frame
// (plane distance 100), one pixel to 2 x orthographicSize / Screen.height world units, its size
// the screen's, as Unity does; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
        const float PlaneDistance = 100;

        public RenderMode renderMode;
        public Camera worldCamera;
        public string sortingLayerName = "Default";
        public int sortingOrder;

        static readonly List<Canvas> s_All = new List<Canvas>();

        public Canvas() { s_All.Add(this); }

        internal bool IsRoot
        {
            get
            {
                for (Transform t = transform.m_Parent; t != null; t = t.m_Parent)
                    if (t.gameObject.GetComponent<Canvas>() != null) return false;
                return true;
            }
        }

        // The camera that maps this canvas to the screen, or null when its world position is in
        // screen pixels (overlay, or ScreenSpaceCamera without a camera).
        internal Camera ScreenCamera => renderMode == RenderMode.WorldSpace ? Camera.main : renderMode == RenderMode.ScreenSpaceCamera ? worldCamera : null;

        internal static void Reset()
        {
            s_All.Clear();
            Engine.s_FixedHooks.Add(DriveAll);
            Engine.s_UpdateHooks.Add(DriveAll);
        }

        internal static void DriveAll()
        {
            s_All.RemoveAll(c => c.m_Destroyed);
            foreach (Canvas c in s_All.ToArray())
            {
                if (c.renderMode != RenderMode.ScreenSpaceCamera || c.worldCamera == null || !c.isActiveAndEnabled || !c.IsRoot) continue;
                Transform cam = c.worldCamera.transform;
                var rt = (RectTransform)c.transform;
                float s = 2 * c.worldCamera.orthographicSize / Screen.height;
                rt.sizeDelta = new Vector2(Screen.width, Screen.height);
                rt.localScale = new Vector3(s, s, s);
                rt.rotation = cam.rotation;
                rt.position = cam.position + cam.forward * PlaneDistance;
            }
        }
    }
}
