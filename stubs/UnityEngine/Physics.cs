// Stand-in for the Unity engine (not the engine itself): colliders, rays, overlaps, contact messages
// and rigidbodies, written from what the scripts in src/ call.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class Collider2D : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);
    }

    public struct RaycastHit
    {
        public float distance;
        public Collider collider;
    }

    public struct ContactPoint
    {
        public Vector3 normal;
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;
    }

    public enum ForceMode
    {
        Force, Impulse
    }

    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionZ = 8
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        /// <summary>
        /// Moves the object at once in this stub, whereas Unity applies MovePosition during the
        /// next physics step.
        /// </summary>
        public void MovePosition(Vector3 position) { transform.position = position; }
        /// <summary>
        /// Both modes add the whole vector to velocity here, ignoring mass and the time step; in
        /// Unity, Force is scaled by the step over the mass and Impulse by one over the mass.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) { velocity += force; }
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 } };
        int mask;

        public int value { get { return mask; } set { mask = value; } }

        public static implicit operator int(LayerMask m) { return m.mask; }
        public static implicit operator LayerMask(int value) { return new LayerMask { mask = value }; }

        /// <summary>Each layer name gets its own number the first time it is named.</summary>
        public static int NameToLayer(string layerName)
        {
            // A name that was never defined gets the next free number in this stub, where Unity
            // returns -1 for an unknown layer.
            if (!layers.TryGetValue(layerName, out int layer))
            {
                layer = layers.Count;
                layers[layerName] = layer;
            }
            return layer;
        }

        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (string n in layerNames)
            {
                m |= 1 << NameToLayer(n);
            }
            return m;
        }
    }

    /// <summary>
    /// Colliders are axis-aligned boxes scaled by the object's scale. There is no solver that pushes
    /// bodies apart: the scripts move their objects and read the contacts.
    /// </summary>
    public static class Physics
    {
        /// <summary>The pairs that overlapped at the last step, and whether they met as triggers.</summary>
        internal static readonly Dictionary<(Component, Component), bool> contacts = new Dictionary<(Component, Component), bool>();
        static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();

        /// <summary>The project's layer collision settings: colliders on these two layers never meet.</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            ignoredLayers.Add((layer1, layer2));
            ignoredLayers.Add((layer2, layer1));
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            return Raycast(origin, direction, out RaycastHit hit, maxDistance, layerMask);
        }

        /// <summary>The nearest collider on the mask within the distance; a box holding the origin is left out.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            Vector3 d = direction.normalized;
            if (d == Vector3.zero)
            {
                return false;
            }
            foreach (Collider c in Colliders<Collider>(layerMask))
            {
                Bounds(c, out Vector3 min, out Vector3 max);
                float near = 0f, far = maxDistance;
                bool inside = true;
                for (int i = 0; i < 3; i++)
                {
                    float o = Get(origin, i), lo = Get(min, i), hi = Get(max, i);
                    inside &= o > lo && o < hi;
                    if (Get(d, i) == 0f)
                    {
                        far = o < lo || o > hi ? -1f : far;
                        continue;
                    }
                    float t1 = (lo - o) / Get(d, i), t2 = (hi - o) / Get(d, i);
                    near = System.Math.Max(near, System.Math.Min(t1, t2));
                    far = System.Math.Min(far, System.Math.Max(t1, t2));
                }
                if (!inside && near <= far && near < hitInfo.distance)
                {
                    hitInfo = new RaycastHit { distance = near, collider = c };
                }
            }
            return hitInfo.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Colliders<Collider>(~0).FindAll(c =>
            {
                Bounds(c, out Vector3 min, out Vector3 max);
                Vector3 closest = new Vector3(System.Math.Clamp(position.x, min.x, max.x), System.Math.Clamp(position.y, min.y, max.y), System.Math.Clamp(position.z, min.z, max.z));
                return (closest - position).sqrMagnitude <= radius * radius;
            }).ToArray();
        }

        /// <summary>The box is taken axis-aligned; the orientation is not used.</summary>
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask)
        {
            return Colliders<Collider>(layerMask).FindAll(c =>
            {
                Bounds(c, out Vector3 min, out Vector3 max);
                return Overlap(center - halfExtents, center + halfExtents, min, max);
            }).ToArray();
        }

        /// <summary>
        /// One fixed step: rigidbodies move by their velocity, then each pair of colliders that starts
        /// or stops overlapping gets its Enter or Exit messages.
        /// </summary>
        internal static void Simulate()
        {
            foreach (Rigidbody rb in Colliders<Rigidbody>(~0))
            {
                Vector3 v = rb.velocity;
                if (rb.constraints == RigidbodyConstraints.FreezePositionZ)
                {
                    v.z = 0f;
                }
                // Only velocity moves the body here; no gravity is added, though Unity rigidbodies
                // fall under gravity by default.
                rb.transform.position += v * Time.deltaTime;
            }
            List<Component> all = Colliders<Component>(~0).FindAll(c => c is Collider || c is Collider2D);
            Vector3[] min = new Vector3[all.Count], max = new Vector3[all.Count];
            for (int i = 0; i < all.Count; i++)
            {
                Bounds(all[i], out min[i], out max[i]);
            }
            HashSet<(Component, Component)> touching = new HashSet<(Component, Component)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Component a = all[i], b = all[j];
                    // Overlapping colliders meet here even when neither object has a Rigidbody,
                    // which Unity needs on at least one of them before it sends contact messages.
                    if ((a is Collider) != (b is Collider) || !Overlap(min[i], max[i], min[j], max[j]) || Related(a.transform, b.transform) || ignoredLayers.Contains((a.gameObject.layer, b.gameObject.layer)))
                    {
                        continue;
                    }
                    touching.Add((a, b));
                    // Only Enter and Exit messages are sent in this stub; Unity also sends Stay
                    // messages on each step while a pair keeps touching.
                    if (!contacts.ContainsKey((a, b)))
                    {
                        bool trigger = IsTrigger(a) || IsTrigger(b);
                        contacts[(a, b)] = trigger;
                        Touch(a, b, trigger, "Enter");
                    }
                }
            }
            foreach (KeyValuePair<(Component, Component), bool> pair in new List<KeyValuePair<(Component, Component), bool>>(contacts))
            {
                if (!touching.Contains(pair.Key))
                {
                    contacts.Remove(pair.Key);
                    if (all.Contains(pair.Key.Item1) && all.Contains(pair.Key.Item2))
                    {
                        Touch(pair.Key.Item1, pair.Key.Item2, pair.Value, "Exit");
                    }
                }
            }
        }

        static void Touch(Component a, Component b, bool trigger, string phase)
        {
            // For 2D boxes this stub sends only OnTriggerEnter2D, whereas Unity also sends trigger
            // exit and 2D collision messages.
            if (a is Collider2D)
            {
                if (trigger && phase == "Enter")
                {
                    Send(a, "OnTriggerEnter2D", b);
                    Send(b, "OnTriggerEnter2D", a);
                }
            }
            else if (trigger)
            {
                Send(a, "OnTrigger" + phase, b);
                Send(b, "OnTrigger" + phase, a);
            }
            else
            {
                Send(a, "OnCollision" + phase, Meet(a, b));
                Send(b, "OnCollision" + phase, Meet(b, a));
            }
        }

        static void Send(Component receiver, string message, object argument)
        {
            foreach (Component c in receiver.gameObject.components.ToArray())
            {
                if (c is MonoBehaviour)
                {
                    Host.Call(c, message, argument);
                }
            }
        }

        /// <summary>The contact normal points from the other collider toward the receiver, along the axis of least overlap.</summary>
        static Collision Meet(Component receiver, Component other)
        {
            Bounds(receiver, out Vector3 minA, out Vector3 maxA);
            Bounds(other, out Vector3 minB, out Vector3 maxB);
            int axis = 0;
            float least = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float overlap = System.Math.Min(Get(maxA, i), Get(maxB, i)) - System.Math.Max(Get(minA, i), Get(minB, i));
                if (overlap < least)
                {
                    least = overlap;
                    axis = i;
                }
            }
            float side = Get(minA, axis) + Get(maxA, axis) >= Get(minB, axis) + Get(maxB, axis) ? 1f : -1f;
            Vector3 normal = new Vector3(axis == 0 ? side : 0f, axis == 1 ? side : 0f, axis == 2 ? side : 0f);
            return new Collision { gameObject = other.gameObject, contacts = new[] { new ContactPoint { normal = normal } } };
        }

        /// <summary>The enabled components of type T on active scene objects whose layer is on the mask.</summary>
        static List<T> Colliders<T>(int layerMask) where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject o in Host.objects)
            {
                if (!o.destroyed && o.activeInHierarchy && (layerMask & (1 << o.layer)) != 0)
                {
                    foreach (Component c in o.components)
                    {
                        if (c is T t && !c.destroyed && !(c is Collider c3 && !c3.enabled) && !(c is Collider2D c2 && !c2.enabled))
                        {
                            found.Add(t);
                        }
                    }
                }
            }
            return found;
        }

        static bool IsTrigger(Component c)
        {
            return c is Collider c3 ? c3.isTrigger : ((Collider2D)c).isTrigger;
        }

        static bool Related(Transform a, Transform b)
        {
            for (Transform t = a; t != null; t = t.parent)
            {
                if (t == b)
                {
                    return true;
                }
            }
            for (Transform t = b.parent; t != null; t = t.parent)
            {
                if (t == a)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>A collider's box in world space; a 2D box reaches through every depth.</summary>
        static void Bounds(Component c, out Vector3 min, out Vector3 max)
        {
            Vector3 scale = c.transform.lossyScale;
            scale = new Vector3(System.Math.Abs(scale.x), System.Math.Abs(scale.y), System.Math.Abs(scale.z));
            Vector3 center, size;
            if (c is BoxCollider2D b2)
            {
                center = c.transform.position + Vector3.Scale(scale, b2.offset);
                size = Vector3.Scale(scale, b2.size) + new Vector3(0, 0, 1e9f);
            }
            else
            {
                BoxCollider b = (BoxCollider)c;
                center = c.transform.position + Vector3.Scale(scale, b.center);
                size = Vector3.Scale(scale, b.size);
            }
            min = center - size / 2;
            max = center + size / 2;
        }

        static bool Overlap(Vector3 minA, Vector3 maxA, Vector3 minB, Vector3 maxB)
        {
            return minA.x < maxB.x && minB.x < maxA.x && minA.y < maxB.y && minB.y < maxA.y && minA.z < maxB.z && minB.z < maxA.z;
        }

        static float Get(Vector3 v, int axis)
        {
            return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
        }
    }
}
