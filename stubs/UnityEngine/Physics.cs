// Stand-in for the Unity engine: plain physics. A collider is an axis-aligned box centred on its
// transform; rays hit the nearest non-trigger box they enter; a trigger that starts to overlap another
// collider sends OnTriggerEnter to its behaviours each fixed step.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1 }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// The box's extent comes from size alone; Unity scales a box collider by the transform's
        /// lossy scale, which this stub ignores.
        /// </summary>
        internal Vector3 Min { get { return transform.position - size / 2; } }
        internal Vector3 Max { get { return transform.position + size / 2; } }
    }

    public class BoxCollider : Collider { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        /// <summary>Of a unit mass: an impulse adds to the velocity at once, a force over a fixed step.</summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            velocity += mode == ForceMode.Impulse ? force : force * Time.fixedDeltaTime;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        internal static readonly HashSet<KeyValuePair<Collider, Collider>> overlaps = new HashSet<KeyValuePair<Collider, Collider>>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float best = maxDistance;
            foreach (Collider c in Engine.Live<Collider>())
            {
                float t;
                // Triggers are always skipped here, while Unity's raycasts hit triggers by default
                // unless queriesHitTriggers is turned off.
                if (!c.isTrigger && (layerMask & (1 << c.gameObject.layer)) != 0 && Enter(origin, d, c, out t) && t <= best)
                {
                    best = t;
                    hitInfo = new RaycastHit { collider = c, point = origin + d * t, distance = t };
                }
            }
            return hitInfo.collider != null;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            return Raycast(start, end - start, out hitInfo, Vector3.Distance(start, end));
        }

        /// <summary>Where the ray enters the box; a ray that starts inside does not hit it.</summary>
        static bool Enter(Vector3 o, Vector3 d, Collider c, out float t)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            float[] origin = { o.x, o.y, o.z }, dir = { d.x, d.y, d.z };
            Vector3 lo = c.Min, hi = c.Max;
            float[] min = { lo.x, lo.y, lo.z }, max = { hi.x, hi.y, hi.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dir[i]) < 1e-8f)
                {
                    if (origin[i] < min[i] || origin[i] > max[i])
                    {
                        t = 0;
                        return false;
                    }
                    continue;
                }
                float a = (min[i] - origin[i]) / dir[i], b = (max[i] - origin[i]) / dir[i];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            t = near;
            return near <= far && near >= 0;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
            return amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y && amax.y >= bmin.y && amin.z <= bmax.z && amax.z >= bmin.z;
        }

        internal static void Step()
        {
            List<Collider> live = Engine.Live<Collider>().ToList();
            // Only the trigger's own behaviours get OnTriggerEnter, and no Rigidbody is needed;
            // Unity sends the message to both objects and needs a Rigidbody on one of them. No
            // OnTriggerStay or OnTriggerExit is sent.
            foreach (Collider trigger in live.Where(c => c.isTrigger))
                foreach (Collider other in live)
                {
                    if (other == trigger || other.gameObject == trigger.gameObject)
                        continue;
                    KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(trigger, other);
                    if (!Overlap(trigger, other))
                        overlaps.Remove(pair);
                    else if (overlaps.Add(pair))
                        foreach (MonoBehaviour b in trigger.gameObject.GetComponents<MonoBehaviour>())
                            Engine.Send(b, "OnTriggerEnter", other);
                }
        }
    }
}
