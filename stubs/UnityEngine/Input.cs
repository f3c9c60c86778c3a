// Stand-in of the Unity engine (not Unity's code): time, input, and the raycasts against collider bounds.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float fixedTime { get; internal set; }
    }

    public static class Input
    {
        // Buttons held, with the frames they stay held; those pressed and released in this frame.
        internal static readonly Dictionary<string, int> held = new Dictionary<string, int>();
        internal static readonly HashSet<string> pressedNow = new HashSet<string>();
        internal static readonly HashSet<string> releasedNow = new HashSet<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly bool[] mouseHeld = new bool[3];
        internal static readonly bool[] mouseDownNow = new bool[3];
        internal static readonly bool[] mouseUpNow = new bool[3];

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// A button name that was never pressed gives false in this stub, unlike Unity, which
        /// throws ArgumentException for a name not set up in the Input Manager.
        /// </summary>
        public static bool GetButton(string buttonName) { return held.ContainsKey(buttonName); }
        public static bool GetButtonDown(string buttonName) { return pressedNow.Contains(buttonName); }
        public static bool GetButtonUp(string buttonName) { return releasedNow.Contains(buttonName); }
        /// <summary>
        /// An unknown axis gives 0 in this stub, unlike Unity, which throws ArgumentException. The
        /// value is returned as set, with no smoothing.
        /// </summary>
        public static float GetAxis(string axisName) { float v; axes.TryGetValue(axisName, out v); return v; }
        public static bool GetMouseButton(int button) { return mouseHeld[button]; }
        public static bool GetMouseButtonDown(int button) { return mouseDownNow[button]; }
        public static bool GetMouseButtonUp(int button) { return mouseUpNow[button]; }

        // Called after each frame: held buttons count down, this frame's edges clear.
        internal static void EndFrame()
        {
            pressedNow.Clear();
            releasedNow.Clear();
            foreach (string b in held.Keys.ToList())
            {
                if (--held[b] <= 0) { held.Remove(b); releasedNow.Add(b); }
            }
            for (int i = 0; i < 3; i++) { mouseDownNow[i] = false; mouseUpNow[i] = false; }
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Transform transform { get; internal set; }
        internal float distance;
    }

    public struct RaycastHit2D
    {
        public Transform transform { get; internal set; }
        public static implicit operator bool(RaycastHit2D hit) { return hit.transform != null; }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask = -5)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = -5)
        {
            RaycastHit hit;
            return Raycast(origin, direction, out hit, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -5)
        {
            hitInfo = Hits(origin, direction, maxDistance, layerMask).FirstOrDefault();
            return hitInfo.transform != null;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = -5)
        {
            return Hits(ray.origin, ray.direction, maxDistance, layerMask).ToArray();
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = -5)
        {
            return Hits(origin, direction, maxDistance, layerMask).ToArray();
        }

        // The 3D colliders on the mask's layers whose bounds the ray crosses, nearest first.
        static IEnumerable<RaycastHit> Hits(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            Vector3 d = direction.normalized;
            var hits = new List<RaycastHit>();
            foreach (Collider c in Engine.FindAll(typeof(Collider)).Cast<Collider>().Where(c => c.enabled && (layerMask & (1 << c.go.layer)) != 0))
            {
                Vector3 min, max;
                Engine.Bounds(c, out min, out max);
                float t;
                if (Engine.RayBox(origin, d, min, max, out t) && t <= maxDistance)
                    hits.Add(new RaycastHit { point = origin + d * t, transform = c.transform, distance = t });
            }
            return hits.OrderBy(h => h.distance);
        }
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
        {
            if (ignore) { ignored.Add((collider1, collider2)); ignored.Add((collider2, collider1)); }
            else { ignored.Remove((collider1, collider2)); ignored.Remove((collider2, collider1)); }
        }

        // A 2D ray in x/y; a ray with no x/y direction tests the point itself.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity)
        {
            Vector2 d = direction;
            d.Normalize();
            Collider2D best = null;
            float bestT = float.PositiveInfinity;
            foreach (Collider2D c in Engine.FindAll(typeof(Collider2D)).Cast<Collider2D>().Where(c => c.enabled))
            {
                Vector3 min, max;
                Engine.Bounds(c, out min, out max);
                min.z = -1; max.z = 1;
                float t;
                if (Engine.RayBox(new Vector3(origin.x, origin.y, 0), new Vector3(d.x, d.y, 0), min, max, out t, true) && t <= distance && t < bestT)
                {
                    best = c;
                    bestT = t;
                }
            }
            return new RaycastHit2D { transform = best?.transform };
        }
    }
}
