// Stand-in for UnityEngine.RaycastHit2D (Unity engine API): what a 2D query hit; the default value
// (no collider) means no hit.
namespace UnityEngine
{
    public struct RaycastHit2D
    {
        internal Collider2D m_Collider;

        public Collider2D collider => m_Collider;
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }
        public float fraction { get; internal set; }
        public Transform transform => m_Collider != null ? m_Collider.transform : null;
    }
}
