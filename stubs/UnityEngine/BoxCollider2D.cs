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
            Vector3 p = t.position, s = t.lossyScale;
            Quaternion q = t.rotation;
            Vector2 h = size / 2;
            Vector2 Corner(float x, float y) => p + q * new Vector3(s.x * (offset.x + x), s.y * (offset.y + y), 0);
            return Shape.Polygon(new Vector2[] { Corner(-h.x, -h.y), Corner(h.x, -h.y), Corner(h.x, h.y), Corner(-h.x, h.y) });
        }
    }
}
