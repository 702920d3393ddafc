// Stand-in for UnityEngine.Physics2D (Unity engine API): point, ray, box and circle queries over
// the colliders in the world (triggers included; a query may start inside a collider, and a cast
// of distance 0 is an overlap test), body movement each fixed step, and OnTriggerEnter2D/
// OnTriggerExit2D between a trigger and another collider when one of them has a moving
// Rigidbody2D and the layer pair is not ignored in ProjectSettings.json.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics2D
    {
        const int DefaultRaycastLayers = ~(1 << 2);

        public static Vector2 gravity { get; set; }

        internal static readonly List<Collider2D> s_Colliders = new List<Collider2D>();
        internal static readonly List<Rigidbody2D> s_Bodies = new List<Rigidbody2D>();
        static readonly HashSet<(Collider2D, Collider2D)> s_Touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset()
        {
            gravity = new Vector2(0, -9.81f);
            s_Colliders.Clear(); s_Bodies.Clear(); s_Touching.Clear();
            Engine.s_FixedHooks.Add(Simulate);
        }

        // --- queries ----------------------------------------------------------------------------

        static List<Collider2D> Live(int layerMask)
        {
            s_Colliders.RemoveAll(c => c.m_Destroyed);
            var live = new List<Collider2D>();
            foreach (Collider2D c in s_Colliders)
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.isActiveAndEnabled) live.Add(c);
            return live;
        }

        public static Collider2D[] OverlapPointAll(Vector2 point) =>
            Live(DefaultRaycastLayers).Where(c => c.WorldShape().Contains(point)).ToArray();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            List<RaycastHit2D> hits = RayHits(origin, direction, distance, layerMask);
            return hits.Count > 0 ? hits[0] : default(RaycastHit2D);
        }

        public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance) =>
            Fill(RayHits(origin, direction, distance, DefaultRaycastLayers), results);

        public static int BoxCastNonAlloc(Vector2 origin, Vector2 size, float angle, Vector2 direction, RaycastHit2D[] results, float distance, int layerMask)
        {
            Quaternion q = Quaternion.Euler(0, 0, angle);
            Vector2 h = size / 2;
            var pts = new Vector2[] { new Vector2(-h.x, -h.y), new Vector2(h.x, -h.y), new Vector2(h.x, h.y), new Vector2(-h.x, h.y) };
            for (int i = 0; i < 4; i++) pts[i] = origin + (Vector2)(q * pts[i]);
            return Fill(CastHits(Collider2D.Shape.Polygon(pts), Mathf.Min(size.x, size.y), direction, distance, layerMask), results);
        }

        public static int CircleCastNonAlloc(Vector2 origin, float radius, Vector2 direction, RaycastHit2D[] results, float distance) =>
            CircleCastNonAlloc(origin, radius, direction, results, distance, DefaultRaycastLayers);
        public static int CircleCastNonAlloc(Vector2 origin, float radius, Vector2 direction, RaycastHit2D[] results, float distance, int layerMask) =>
            Fill(CastHits(Collider2D.Shape.Circle(origin, radius), radius * 2, direction, distance, layerMask), results);

        static int Fill(List<RaycastHit2D> hits, RaycastHit2D[] results)
        {
            int n = Math.Min(hits.Count, results.Length);
            for (int i = 0; i < n; i++) results[i] = hits[i];
            return n;
        }

        /// <summary>
        /// Only the collider, point, distance and fraction are filled here; no surface normal is
        /// computed, whereas Unity reports the surface normal of every hit.
        /// </summary>
        static RaycastHit2D Hit(Collider2D c, Vector2 point, float at, float distance) =>
            new RaycastHit2D { m_Collider = c, point = point, distance = at, fraction = distance > 0 ? at / distance : 0 };

        static List<RaycastHit2D> RayHits(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hits = new List<RaycastHit2D>();
            Vector2 dir = direction.normalized;
            foreach (Collider2D c in Live(layerMask))
            {
                Collider2D.Shape shape = c.WorldShape();
                float t = dir == Vector2.zero ? (shape.Contains(origin) ? 0 : -1) : shape.Ray(origin, dir);
                if (t >= 0 && t <= distance) hits.Add(Hit(c, origin + dir * t, t, distance));
            }
            return hits.OrderBy(h => h.distance).ToList();
        }

        // A cast moves the shape along the direction; the sweep is sampled and the first contact
        // refined by halving.
        static List<RaycastHit2D> CastHits(Collider2D.Shape shape, float extent, Vector2 direction, float distance, int layerMask)
        {
            var hits = new List<RaycastHit2D>();
            Vector2 dir = direction.normalized;
            if (dir == Vector2.zero) distance = 0;
            float step = Mathf.Max(Mathf.Max(extent / 4, distance / 200), 0.01f);
            foreach (Collider2D c in Live(layerMask))
            {
                Collider2D.Shape target = c.WorldShape();
                float hit = shape.Overlaps(target) ? 0 : -1;
                for (float prev = 0, t = Mathf.Min(step, distance); hit < 0 && prev < distance; prev = t, t = Mathf.Min(t + step, distance))
                {
                    if (!shape.Moved(dir * t).Overlaps(target)) continue;
                    float lo = prev, hi = t;
                    for (int i = 0; i < 12; i++) { float mid = (lo + hi) / 2; if (shape.Moved(dir * mid).Overlaps(target)) hi = mid; else lo = mid; }
                    hit = hi;
                }
                // For casts, the point recorded is where the swept shape's centre is at first
                // contact. Unity's cast hit point is the contact point on the collider's surface,
                // and it reports the shape's position separately as the centroid.
                if (hit >= 0) hits.Add(Hit(c, shape.center + dir * hit, hit, distance));
            }
            return hits.OrderBy(h => h.distance).ToList();
        }

        // --- simulation -------------------------------------------------------------------------

        static void Simulate()
        {
            s_Bodies.RemoveAll(b => b.m_Destroyed);
            foreach (Rigidbody2D rb in s_Bodies.ToArray())
                if (!rb.m_Destroyed && rb.gameObject.activeInHierarchy) rb.Step(Time.fixedDeltaTime);
            UpdateTriggers();
        }

        static bool IgnoredPair(int layer1, int layer2) =>
            Engine.s_IgnoredLayerPairs.Contains((layer1, layer2)) || Engine.s_IgnoredLayerPairs.Contains((layer2, layer1));

        static void UpdateTriggers()
        {
            List<Collider2D> live = Live(~0);
            var shapes = new Collider2D.Shape[live.Count];
            var bodies = new Rigidbody2D[live.Count];
            var moving = new bool[live.Count];
            for (int i = 0; i < live.Count; i++)
            {
                shapes[i] = live[i].WorldShape();
                bodies[i] = live[i].attachedRigidbody;
                moving[i] = bodies[i] != null && bodies[i].bodyType != RigidbodyType2D.Static;
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    if (!a.isTrigger && !b.isTrigger || !moving[i] && !moving[j]) continue;
                    if (shapes[i].max.x < shapes[j].min.x || shapes[j].max.x < shapes[i].min.x || shapes[i].max.y < shapes[j].min.y || shapes[j].max.y < shapes[i].min.y) continue;
                    if (bodies[i] != null && ReferenceEquals(bodies[i], bodies[j])) continue;
                    if (IgnoredPair(a.gameObject.layer, b.gameObject.layer)) continue;
                    if (shapes[i].Overlaps(shapes[j])) now.Add((a, b));
                }
            foreach (var pair in s_Touching.ToArray())
                if (!now.Contains(pair))
                {
                    s_Touching.Remove(pair);
                    Send(pair.Item1, pair.Item2, "OnTriggerExit2D");
                }
            foreach (var pair in now)
                if (s_Touching.Add(pair)) Send(pair.Item1, pair.Item2, "OnTriggerEnter2D");
        }

        static void Send(Collider2D a, Collider2D b, string message)
        {
            Deliver(a, b, message);
            Deliver(b, a, message);
        }

        // The message goes to the scripts on the collider's object and on its body's object.
        static void Deliver(Collider2D to, Collider2D other, string message)
        {
            if (to.m_Destroyed || Object.IsNull(other)) return;
            Engine.SendToScripts(to.gameObject, message, other);
            Rigidbody2D rb = to.attachedRigidbody;
            if (rb != null && rb.gameObject != to.gameObject) Engine.SendToScripts(rb.gameObject, message, other);
        }
    }
}
