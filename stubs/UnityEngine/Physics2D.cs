// A plain stand-in for Unity's engine (UnityEngine), not the engine: 2D physics kept plain (bodies move by velocity and gravity,
// axis-aligned boxes overlap and send trigger/collision messages, rays hit boxes); no solver, no joints' physics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics2D
    {
        static readonly HashSet<int> ignored = new HashSet<int>();
        static Dictionary<(int, int), (Collider2D a, Collider2D b)> pairs = new Dictionary<(int, int), (Collider2D a, Collider2D b)>();

        static readonly Vector2 gravity = new Vector2(0f, -9.81f);
        /// <summary>
        /// These are only stored; Simulate never reads either count, whereas Unity's solver runs
        /// that many velocity and position passes per step.
        /// </summary>
        public static int velocityIterations { get; set; }
        public static int positionIterations { get; set; }

        static Physics2D() => Reset();
        internal static void Reset()
        {
            velocityIterations = 8;
            positionIterations = 3;
            ignored.Clear();
            pairs.Clear();
        }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore) ignored.Add(Key(layer1, layer2)); else ignored.Remove(Key(layer1, layer2));
        }
        public static bool GetIgnoreLayerCollision(int layer1, int layer2) => ignored.Contains(Key(layer1, layer2));
        static int Key(int a, int b) => Math.Min(a, b) * 32 + Math.Max(a, b);

        static Collider2D[] Colliders() => Object.components.OfType<Collider2D>().Where(c => c.go.live && c.enabled).ToArray();

        // The nearest enabled collider (triggers too) in the mask whose box the ray crosses; a ray starting inside hits at distance 0.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -1)
        {
            Vector2 dir = direction.normalized;
            var best = new RaycastHit2D();
            float bestDistance = float.PositiveInfinity;
            foreach (var c in Colliders())
            {
                // The default mask of -1 lets layer 2 through; Unity's default raycast mask leaves
                // out its Ignore Raycast layer, which is layer 2.
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds b = c.bounds;
                float[] o = { origin.x, origin.y }, d = { dir.x, dir.y }, lo = { b.min.x, b.min.y }, hi = { b.max.x, b.max.y };
                float near = 0f, far = distance;
                bool hit = true;
                for (int k = 0; k < 2 && hit; k++)
                {
                    if (Math.Abs(d[k]) < 1e-9f) { hit = o[k] >= lo[k] && o[k] <= hi[k]; continue; }
                    float t1 = (lo[k] - o[k]) / d[k], t2 = (hi[k] - o[k]) / d[k];
                    if (t1 > t2) (t1, t2) = (t2, t1);
                    if (t1 > near) near = t1;
                    far = Math.Min(far, t2);
                    hit = near <= far;
                }
                if (!hit || near >= bestDistance) continue;
                bestDistance = near;
                best = new RaycastHit2D { collider = c, point = origin + dir * near, distance = near };
            }
            return best;
        }

        // One step: bodies move, then overlapping pairs get Enter/Stay, and pairs that stopped overlapping get Exit.
        internal static void Simulate(float dt)
        {
            foreach (var rb in Object.components.OfType<Rigidbody2D>().ToArray())
            {
                if (!rb.go.live) continue;
                // Force is added as if every body had a mass of 1; Unity divides it by the body's
                // mass.
                if (!rb.isKinematic) rb.velocity += (gravity * rb.gravityScale + rb.force) * dt;
                if (rb.moveTo.HasValue) rb.position = rb.moveTo.Value;
                else if (rb.velocity != Vector2.zero) rb.position += rb.velocity * dt;
                rb.force = Vector2.zero;
                rb.moveTo = null;
            }
            var cols = Colliders();
            var now = new Dictionary<(int, int), (Collider2D a, Collider2D b)>();
            for (int i = 0; i < cols.Length; i++)
                for (int j = i + 1; j < cols.Length; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    // Here a pair needs no Rigidbody2D on either collider; Unity sends no trigger
                    // or collision messages for a pair unless at least one of them has a
                    // Rigidbody2D.
                    if (a.go != b.go && !GetIgnoreLayerCollision(a.go.layer, b.go.layer) && Overlap(a.bounds, b.bounds).HasValue)
                        now[(a.id, b.id)] = (a, b);
                }
            var old = pairs;
            pairs = now;
            foreach (var p in now) Notify(p.Value.a, p.Value.b, old.ContainsKey(p.Key) ? "Stay2D" : "Enter2D");
            foreach (var p in old)
                if (!now.ContainsKey(p.Key)) Notify(p.Value.a, p.Value.b, "Exit2D");
        }

        // The overlap of two boxes, if it has a positive area.
        static Rect? Overlap(Bounds a, Bounds b)
        {
            float x0 = Math.Max(a.min.x, b.min.x), x1 = Math.Min(a.max.x, b.max.x), y0 = Math.Max(a.min.y, b.min.y), y1 = Math.Min(a.max.y, b.max.y);
            return x1 > x0 && y1 > y0 ? new Rect(x0, y0, x1 - x0, y1 - y0) : (Rect?)null;
        }

        static void Notify(Collider2D a, Collider2D b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            Send(a, b, phase, trigger);
            Send(b, a, phase, trigger);
        }

        // To every MonoBehaviour of the collider's object, enabled or not, as Unity does; a destroyed
        // collider gets nothing, but the one it leaves behind gets its Exit.
        static void Send(Collider2D self, Collider2D other, string phase, bool trigger)
        {
            if (self.destroyed || !self.go.live) return;
            object arg = other;
            if (!trigger)
            {
                // Unity reports the actual contact points, each with a normal; here a colliding
                // pair gets one point, the centre of the overlap box, with no normal.
                Rect? r = phase == "Exit2D" ? null : Overlap(self.bounds, other.bounds);
                arg = new Collision2D
                {
                    collider = other,
                    contacts = r.HasValue ? new[] { new ContactPoint2D { point = r.Value.center } } : new ContactPoint2D[0]
                };
            }
            foreach (var c in self.go.comps.ToArray())
                if (c is MonoBehaviour && !c.destroyed) Component.Call(c, (trigger ? "OnTrigger" : "OnCollision") + phase, arg, true);
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public ContactPoint2D[] contacts { get; internal set; }
    }

    public sealed class Rigidbody2D : Component
    {
        internal Vector2 force;
        internal Vector2? moveTo;
        public Vector2 velocity { get; set; }
        public bool isKinematic { get; set; }
        public float gravityScale { get; set; } = 1f;
        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }
        public void AddForce(Vector2 force) => this.force += force;
        public void MovePosition(Vector2 position) => moveTo = position;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        internal virtual Vector2 Size => Vector2.zero;
        // The world box from position, lossy scale, offset and size; rotation is ignored.
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale, p = transform.position;
                return new Bounds(new Vector3(p.x + offset.x * s.x, p.y + offset.y * s.y, p.z), new Vector3(Math.Abs(Size.x * s.x), Math.Abs(Size.y * s.y), 0f));
            }
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        internal override Vector2 Size => size;
    }

    public sealed class HingeJoint2D : Behaviour
    {
        public Vector2 anchor { get; set; }
        public Vector2 connectedAnchor { get; set; }
        public Rigidbody2D connectedBody { get; set; }
    }

    // The 3D collider, only a parameter type here.
    public class Collider : Component { }
}
