// Stand-in for UnityEngine.CircleCollider2D (Unity engine API): a circle around the offset; its
// radius grows with the larger of the transform's x and y scale.
namespace UnityEngine
{
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Shape WorldShape()
        {
            Vector3 s = transform.lossyScale;
            return Shape.Circle(transform.TransformPoint(offset), radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)));
        }
    }
}
