// Stand-in for UnityEngine.Camera (Unity engine API): an orthographic camera that converts between
// screen and world points; nothing is drawn.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5;
        public float fieldOfView = 60;
        public Color backgroundColor = Color.black;
        public float depth;
        public int cullingMask = -1;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.AllGameObjects())
                    if (go.activeInHierarchy && go.m_Tag == "MainCamera" && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }

        public float aspect => (float)Screen.width / Screen.height;

        /// <summary>
        /// This stub always uses the orthographic mapping, even when orthographic is false, while
        /// Unity projects through fieldOfView for a perspective camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
                c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
                ((p.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, p.z - c.z);
        }
    }
}
