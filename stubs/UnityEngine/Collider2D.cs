// Stand-in for UnityEngine.Collider2D (Unity engine API): the base of the 2D shapes. A collider
// takes part in queries and trigger messages while it is enabled on an active object.
using System;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        protected Collider2D() { Physics2D.s_Colliders.Add(this); }

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.m_Parent)
                    if (t.gameObject.GetComponent<Rigidbody2D>() is Rigidbody2D rb) return rb;
                return null;
            }
        }

        internal abstract Shape WorldShape();

        // A shape in world space: a circle, or a convex polygon with its corners in order, with
        // its bounding box.
        internal struct Shape
        {
            public bool circle;
            public Vector2 center;
            public float radius;
            public Vector2[] points;
            public Vector2 min, max;

            public static Shape Circle(Vector2 c, float r) => new Shape { circle = true, center = c, radius = r, min = c - new Vector2(r, r), max = c + new Vector2(r, r) };
            public static Shape Polygon(Vector2[] pts)
            {
                Vector2 c = Vector2.zero, min = pts[0], max = pts[0];
                foreach (Vector2 p in pts)
                {
                    c += p;
                    min = new Vector2(Math.Min(min.x, p.x), Math.Min(min.y, p.y));
                    max = new Vector2(Math.Max(max.x, p.x), Math.Max(max.y, p.y));
                }
                return new Shape { points = pts, center = c / pts.Length, min = min, max = max };
            }

            public Shape Moved(Vector2 d)
            {
                if (circle) return Circle(center + d, radius);
                var pts = new Vector2[points.Length];
                for (int i = 0; i < pts.Length; i++) pts[i] = points[i] + d;
                return Polygon(pts);
            }

            public bool Contains(Vector2 p)
            {
                if (p.x < min.x - 1e-6f || p.y < min.y - 1e-6f || p.x > max.x + 1e-6f || p.y > max.y + 1e-6f) return false;
                if (circle) return (p - center).sqrMagnitude <= radius * radius;
                // This stub tests points against the corners as a convex polygon, so a concave
                // outline is misjudged here and in Overlaps, while Unity splits concave polygon
                // colliders into convex pieces.
                float sign = 0;
                for (int i = 0; i < points.Length; i++)
                {
                    Vector2 a = points[i], b = points[(i + 1) % points.Length];
                    float cross = (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x);
                    if (Math.Abs(cross) < 1e-7f) continue;
                    if (sign == 0) sign = Math.Sign(cross);
                    else if (Math.Sign(cross) != sign) return false;
                }
                return true;
            }

            public bool Overlaps(Shape o)
            {
                if (max.x < o.min.x || o.max.x < min.x || max.y < o.min.y || o.max.y < min.y) return false;
                if (circle && o.circle) return (center - o.center).sqrMagnitude <= (radius + o.radius) * (radius + o.radius);
                if (circle) return o.Overlaps(this);
                if (o.circle)
                {
                    if (Contains(o.center)) return true;
                    for (int i = 0; i < points.Length; i++)
                        if (SegmentDistance(o.center, points[i], points[(i + 1) % points.Length]) <= o.radius) return true;
                    return false;
                }
                return !Separated(this, o) && !Separated(o, this);
            }

            // Separating axis test over the edge normals of a.
            static bool Separated(Shape a, Shape b)
            {
                for (int i = 0; i < a.points.Length; i++)
                {
                    Vector2 e = a.points[(i + 1) % a.points.Length] - a.points[i];
                    Vector2 n = new Vector2(-e.y, e.x);
                    if (n.sqrMagnitude < 1e-12f) continue;
                    Project(a, n, out float amin, out float amax);
                    Project(b, n, out float bmin, out float bmax);
                    if (amax < bmin || bmax < amin) return true;
                }
                return false;
            }

            static void Project(Shape s, Vector2 axis, out float min, out float max)
            {
                min = float.MaxValue; max = float.MinValue;
                foreach (Vector2 p in s.points) { float d = Vector2.Dot(p, axis); min = Math.Min(min, d); max = Math.Max(max, d); }
            }

            static float SegmentDistance(Vector2 p, Vector2 a, Vector2 b)
            {
                Vector2 ab = b - a;
                float t = ab.sqrMagnitude < 1e-12f ? 0 : Mathf.Clamp01(Vector2.Dot(p - a, ab) / ab.sqrMagnitude);
                return (p - (a + ab * t)).magnitude;
            }

            // Distance along the unit direction at which a ray from origin first meets the shape
            // (0 when it starts inside), or -1.
            public float Ray(Vector2 origin, Vector2 dir)
            {
                if (Contains(origin)) return 0;
                if (circle)
                {
                    Vector2 m = origin - center;
                    float b = Vector2.Dot(m, dir), c = m.sqrMagnitude - radius * radius, disc = b * b - c;
                    float t = disc < 0 ? -1 : -b - (float)Math.Sqrt(disc);
                    return t < 0 ? -1 : t;
                }
                float best = -1;
                for (int i = 0; i < points.Length; i++)
                {
                    Vector2 a = points[i], e = points[(i + 1) % points.Length] - a;
                    float den = dir.x * e.y - dir.y * e.x;
                    if (Math.Abs(den) < 1e-9f) continue;
                    Vector2 d = a - origin;
                    float t = (d.x * e.y - d.y * e.x) / den, u = (d.x * dir.y - d.y * dir.x) / den;
                    if (t >= 0 && u >= 0 && u <= 1 && (best < 0 || t < best)) best = t;
                }
                return best;
            }
        }
    }
}
