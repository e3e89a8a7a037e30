// Stand-in for the Unity engine's 2D physics (UnityEngine.Collider2D, BoxCollider2D, Physics2D): axis-aligned boxes in world space, no bodies or forces.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        internal virtual Vector2 LocalSize { get { return Vector2.one; } }

        internal void Box(out Vector2 min, out Vector2 max)
        {
            // Only the object's own local scale counts and rotation is ignored; Unity sizes and
            // turns the box by the full world transform.
            Vector3 s = transform.localScale;
            Vector2 c = transform.position;
            Vector2 half = new Vector2(LocalSize.x * Mathf.Abs(s.x), LocalSize.y * Mathf.Abs(s.y)) / 2f;
            min = c - half;
            max = c + half;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 LocalSize { get { return size; } }
    }

    public static class Physics2D
    {
        static HashSet<KeyValuePair<Collider2D, Collider2D>> touching = new HashSet<KeyValuePair<Collider2D, Collider2D>>();

        static List<Collider2D> Live()
        {
            return EngineHost.scene.Where(g => !g.destroyed && g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Collider2D>()).Where(c => !c.destroyed && c.enabled).ToList();
        }

        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            Vector2 min, max;
            return Live().Where(c => { c.Box(out min, out max); return point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y; }).ToArray();
        }

        internal static void Step()
        {
            List<Collider2D> all = Live();
            HashSet<KeyValuePair<Collider2D, Collider2D>> now = new HashSet<KeyValuePair<Collider2D, Collider2D>>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject) continue;
                    Vector2 amin, amax, bmin, bmax;
                    a.Box(out amin, out amax);
                    b.Box(out bmin, out bmax);
                    if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y) continue;
                    KeyValuePair<Collider2D, Collider2D> p = new KeyValuePair<Collider2D, Collider2D>(a, b);
                    now.Add(p);
                    if (touching.Contains(p)) continue;
                    // Enter messages go to any overlapping pair, with no trigger flag or
                    // Rigidbody2D needed as in Unity, and no stay or exit messages are sent.
                    EngineHost.SendTo(a.gameObject, "OnTriggerEnter2D", b);
                    EngineHost.SendTo(b.gameObject, "OnTriggerEnter2D", a);
                }
            touching = now;
        }

        internal static void Reset() { touching.Clear(); }
    }
}
