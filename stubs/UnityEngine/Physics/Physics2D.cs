// Stand-in for the Unity engine (not rebuilt): plain 2D physics for the game's scripts.
// The fixed step (Simulate, called by the frame loop) and the queries by layer mask.

using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics2D
    {
        /// <summary>Every layer but "Ignore Raycast", as Unity's default query mask.</summary>
        public const int DefaultRaycastLayers = ~(1 << 2);

        /// <summary>Within this gap a resting contact goes on, so it does not enter again.</summary>
        const float Skin = 0.01f;

        public static Vector2 gravity = new Vector2(0f, -9.81f);

        // Every collider and body made, in creation order (destroyed ones are dropped on use).
        internal static readonly List<Collider2D> _allColliders = new List<Collider2D>();
        internal static readonly List<Rigidbody2D> _allBodies = new List<Rigidbody2D>();

        // Body collider and other collider of each contact of the last step.
        static HashSet<(Collider2D, Collider2D)> _contacts = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// One fixed step: moves the bodies, then pushes each dynamic body out of the solid
        /// colliders it overlaps and sends the enter messages of the contacts that are new.
        /// </summary>
        public static void Simulate(float step)
        {
            List<Collider2D> colliders = Colliders();
            _allBodies.RemoveAll(b => b._destroyed);
            List<Rigidbody2D> bodies = _allBodies.FindAll(b => b.gameObject.activeInHierarchy);
            foreach (Rigidbody2D body in bodies)
                Move(body, step);
            // Shapes and bodies once a step; a body pushed out below moves its own shapes again.
            var bodyOf = new Dictionary<Collider2D, Rigidbody2D>();
            foreach (Collider2D c in colliders)
            {
                c.UpdateShape();
                bodyOf[c] = c.attachedRigidbody;
            }

            var contacts = new HashSet<(Collider2D, Collider2D)>();
            var messages = new List<(GameObject, string, object)>();
            foreach (Rigidbody2D body in bodies)
            {
                foreach (Collider2D a in colliders)
                {
                    if (bodyOf[a] != body)
                        continue;
                    foreach (Collider2D b in colliders)
                    {
                        // A pair of two bodies is met from both sides; the first one counts.
                        if (b == a || bodyOf[b] == body || contacts.Contains((b, a)))
                            continue;
                        Vector2 normal, point;
                        float depth = Contact(a, b, out normal, out point);
                        bool trigger = a.isTrigger || b.isTrigger;
                        if (depth <= (trigger ? 0f : -Skin))
                            continue;
                        contacts.Add((a, b));
                        bool isNew = !_contacts.Contains((a, b)) && !_contacts.Contains((b, a));
                        if (trigger)
                        {
                            if (isNew)
                            {
                                messages.Add((a.gameObject, "OnTriggerEnter2D", b));
                                messages.Add((b.gameObject, "OnTriggerEnter2D", a));
                            }
                            continue;
                        }

                        if (depth > 0f)
                        {
                            body.position += normal * depth;
                            float into = Vector2.Dot(body.velocity, normal);
                            if (into < 0f)
                                body.velocity -= normal * into;
                            foreach (Collider2D c in colliders)
                            {
                                if (bodyOf[c] == body)
                                    c.UpdateShape();
                            }
                        }
                        if (isNew)
                        {
                            messages.Add((a.gameObject, "OnCollisionEnter2D", Collision(b, point, normal)));
                            messages.Add((b.gameObject, "OnCollisionEnter2D", Collision(a, point, -normal)));
                        }
                    }
                }
            }
            _contacts = contacts;

            foreach ((GameObject target, string message, object value) in messages)
                target.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity,
            int layerMask = DefaultRaycastLayers)
        {
            return Cast(origin, 0f, direction, distance, layerMask);
        }

        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction,
            float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(origin, radius, direction, distance, layerMask);
        }

        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers)
        {
            return OverlapCircle(point, 0f, layerMask);
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            foreach (Collider2D c in Queried(layerMask))
            {
                if (Gap(c, point) <= radius)
                    return c;
            }
            return null;
        }

        /// <summary>How far the point is from the collider's shape (0 or less inside it).</summary>
        static float Gap(Collider2D c, Vector2 point)
        {
            Vector2 d = point - c._center;
            Vector2 outside = d - Clamp(d, c._half);
            return outside.magnitude - c._radius;
        }

        static Vector2 Nearest(Collider2D c, Vector2 point)
        {
            Vector2 d = point - c._center;
            Vector2 outside = d - Clamp(d, c._half);
            return outside.magnitude <= c._radius ? point : c._center + d - outside + outside.normalized * c._radius;
        }

        /// <summary>Enabled colliders of active objects.</summary>
        static List<Collider2D> Colliders()
        {
            _allColliders.RemoveAll(c => c._destroyed);
            return _allColliders.FindAll(c => c.enabled && c.gameObject.activeInHierarchy);
        }

        /// <summary>The colliders a query sees, with their shapes placed.</summary>
        static IEnumerable<Collider2D> Queried(int layerMask)
        {
            foreach (Collider2D c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                    continue;
                c.UpdateShape();
                yield return c;
            }
        }

        static void Move(Rigidbody2D body, float step)
        {
            body.velocity += (gravity * body.gravityScale + body._force / body.mass) * step;
            body.velocity *= 1f / (1f + step * body.drag);
            body._force = Vector2.zero;
            if (body._target.HasValue)
                body.position = body._target.Value;
            else
                body.position += body.velocity * step;
            body._target = null;
        }

        static Collision2D Collision(Collider2D other, Vector2 point, Vector2 normal)
        {
            return new Collision2D
            {
                collider = other,
                contacts = new[] { new ContactPoint2D { point = point, normal = normal } }
            };
        }

        /// <summary>
        /// Overlap depth of a with b (negative: the gap between them), the normal out of b toward
        /// a, and the contact point on b's surface. Both shapes are rounded boxes, so the test is
        /// a's centre against b's centre with the half sizes and radii added.
        /// </summary>
        static float Contact(Collider2D a, Collider2D b, out Vector2 normal, out Vector2 point)
        {
            Vector2 d = a._center - b._center;
            Vector2 half = a._half + b._half;
            Vector2 outside = d - Clamp(d, half);
            float depth;
            if (outside != Vector2.zero)
            {
                float gap = outside.magnitude;
                normal = outside / gap;
                depth = a._radius + b._radius - gap;
            }
            else
            {
                // The centres' boxes overlap: out along the axis of the least overlap.
                float x = half.x - Mathf.Abs(d.x), y = half.y - Mathf.Abs(d.y);
                normal = x < y ? new Vector2(Mathf.Sign(d.x), 0f) : new Vector2(0f, Mathf.Sign(d.y));
                depth = a._radius + b._radius + Mathf.Min(x, y);
            }

            if (normal.x == 0f || normal.y == 0f)
            {
                // On a face: across it, the middle of where the two boxes meet.
                float mx = (Mathf.Max(a._center.x - a._half.x, b._center.x - b._half.x)
                            + Mathf.Min(a._center.x + a._half.x, b._center.x + b._half.x)) / 2f;
                float my = (Mathf.Max(a._center.y - a._half.y, b._center.y - b._half.y)
                            + Mathf.Min(a._center.y + a._half.y, b._center.y + b._half.y)) / 2f;
                point = normal.x != 0f
                    ? new Vector2(b._center.x + normal.x * (b._half.x + b._radius), my)
                    : new Vector2(mx, b._center.y + normal.y * (b._half.y + b._radius));
            }
            else
            {
                point = b._center + Clamp(d, b._half) + normal * b._radius;
            }
            return depth;
        }

        /// <summary>The nearest hit of a circle (radius 0: a ray) moved from origin along direction.</summary>
        static RaycastHit2D Cast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
        {
            direction = direction.normalized;
            RaycastHit2D nearest = new RaycastHit2D();
            foreach (Collider2D c in Queried(layerMask))
            {
                float t;
                Vector2 normal;
                if (Gap(c, origin) <= radius)
                {
                    t = 0f;
                    normal = -direction;
                }
                else if (!Sweep(origin - c._center, direction, c._half, c._radius + radius, out t, out normal))
                {
                    continue;
                }
                if (t > distance || (nearest.collider && t >= nearest.distance))
                    continue;

                Vector2 centre = origin + direction * t;
                nearest.collider = c;
                nearest.distance = t;
                nearest.fraction = float.IsInfinity(distance) ? 0f : t / distance;
                nearest.normal = normal;
                // Starting inside: the collider's point nearest the origin (the origin itself
                // when it is inside); else the circle's point touching the surface.
                nearest.point = t == 0f ? Nearest(c, origin) : centre - normal * radius;
            }
            return nearest;
        }

        /// <summary>
        /// Where a ray from d (relative to the shape's centre) along dir first meets a box of the
        /// given half size rounded by radius, when it starts outside it.
        /// </summary>
        static bool Sweep(Vector2 d, Vector2 dir, Vector2 half, float radius, out float t, out Vector2 normal)
        {
            t = 0f;
            normal = Vector2.zero;
            Vector2 outer = half + Vector2.one * radius;
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            bool enterOnX = false;
            if (!Slab(d.x, dir.x, outer.x, ref enter, ref exit, ref enterOnX, true)
                || !Slab(d.y, dir.y, outer.y, ref enter, ref exit, ref enterOnX, false)
                || enter > exit || exit < 0f)
            {
                return false;
            }
            enter = Mathf.Max(enter, 0f);
            Vector2 p = d + dir * enter;
            if (radius > 0f && Mathf.Abs(p.x) > half.x && Mathf.Abs(p.y) > half.y)
            {
                // At a rounded corner: the ray against the circle around the box's corner.
                Vector2 corner = new Vector2(Mathf.Sign(p.x) * half.x, Mathf.Sign(p.y) * half.y);
                Vector2 m = d - corner;
                float b = Vector2.Dot(m, dir), c = Vector2.Dot(m, m) - radius * radius;
                float disc = b * b - c;
                if (disc < 0f)
                    return false;
                t = -b - Mathf.Sqrt(disc);
                if (t < 0f)
                    return false;
                normal = (m + dir * t) / radius;
                return true;
            }
            t = enter;
            normal = enterOnX ? new Vector2(Mathf.Sign(p.x), 0f) : new Vector2(0f, Mathf.Sign(p.y));
            return true;
        }

        /// <summary>Narrows the ray's [enter, exit] to the slab |x| <= extent on one axis.</summary>
        static bool Slab(float start, float dir, float extent, ref float enter, ref float exit, ref bool enterOnX, bool isX)
        {
            if (dir == 0f)
                return Mathf.Abs(start) <= extent;
            float t1 = (-extent - start) / dir, t2 = (extent - start) / dir;
            if (Mathf.Min(t1, t2) > enter)
            {
                enter = Mathf.Min(t1, t2);
                enterOnX = isX;
            }
            exit = Mathf.Min(exit, Mathf.Max(t1, t2));
            return true;
        }

        static Vector2 Clamp(Vector2 v, Vector2 half)
        {
            return new Vector2(Mathf.Clamp(v.x, -half.x, half.x), Mathf.Clamp(v.y, -half.y, half.y));
        }
    }
}
