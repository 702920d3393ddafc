// Stand-in for UnityEngine.BoxCollider2D (Unity engine API): a box of the given size around the
// offset, turned and scaled with its transform.
namespace UnityEngine
{
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Shape WorldShape()
        {
            Transform t = transform;
            Vector2 h = size / 2;
            return Shape.Polygon(new Vector2[]
            {
                t.TransformPoint(offset + new Vector2(-h.x, -h.y)), t.TransformPoint(offset + new Vector2(h.x, -h.y)),
                t.TransformPoint(offset + new Vector2(h.x, h.y)), t.TransformPoint(offset + new Vector2(-h.x, h.y)),
            });
        }
    }
}
