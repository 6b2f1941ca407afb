// Stand-in for the engine's physics, written for this project from what its scripts and host
// call: boxes that do not turn, forces, gravity, and bodies that stop where they meet a collider.
// It is not the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A box given by its transform's position and localScale.
    /// </summary>
    public class Collider : Component
    {
        internal Vector3 min { get { return transform.position - transform.localScale / 2; } }
        internal Vector3 max { get { return transform.position + transform.localScale / 2; } }

        // The body it belongs to: the Rigidbody on its object or the nearest one above it.
        internal Rigidbody body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() != null)
                        return t.GetComponent<Rigidbody>();
                return null;
            }
        }

        internal Vector3 ClosestPoint(Vector3 p)
        {
            Vector3 lo = min, hi = max;
            return new Vector3(Math.Clamp(p.x, lo.x, hi.x), Math.Clamp(p.y, lo.y, hi.y), Math.Clamp(p.z, lo.z, hi.z));
        }

        internal bool Overlaps(Collider other, float margin)
        {
            for (int i = 0; i < 3; i++)
                if (min[i] >= other.max[i] + margin || max[i] <= other.min[i] - margin)
                    return false;
            return true;
        }
    }

    public class Rigidbody : Component
    {
        internal Vector3 force;
        internal Vector3 torque;

        public float mass = 1;
        public float angularDrag = 0.05f;
        public Vector3 velocity;
        public Vector3 angularVelocity;

        public void AddForce(Vector3 f)
        {
            force += f;
        }

        public void AddRelativeTorque(Vector3 t)
        {
            torque += transform.rotation * t;
        }
    }

    /// <summary>
    /// Held locked: the body stays at connectedAnchor in the connected body's space, and forces on
    /// it move the pair.
    /// </summary>
    public class ConfigurableJoint : Component
    {
        public Rigidbody connectedBody;
        public Vector3 connectedAnchor;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public ContactPoint[] contacts;
    }

    public static class Physics
    {
        const float Touch = 0.05f;

        static HashSet<(Collider, Collider)> s_contacts = new HashSet<(Collider, Collider)>();

        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0
                && (c.ClosestPoint(position) - position).magnitude <= radius).ToArray();
        }

        static Collider[] Colliders()
        {
            return Engine.objects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<Collider>()).Where(c => c != null).ToArray();
        }

        internal static void Simulate(float dt)
        {
            Collider[] colliders = Colliders();
            Rigidbody[] bodies = Engine.objects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<Rigidbody>()).Where(b => b != null).ToArray();
            HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

            foreach (Rigidbody rb in bodies)
            {
                ConfigurableJoint joint = rb.GetComponent<ConfigurableJoint>();
                if (joint != null)
                {
                    joint.connectedBody.force += rb.force;
                    rb.force = Vector3.zero;
                }
            }
            foreach (Rigidbody rb in bodies.Where(b => b.GetComponent<ConfigurableJoint>() == null))
            {
                // A force changes the velocity by force x step / mass; gravity pulls.
                rb.velocity += (rb.force / rb.mass + gravity) * dt;
                // Torque is divided by mass here, not by an inertia tensor as in Unity, so the
                // size of the box does not change how it turns.
                rb.angularVelocity = (rb.angularVelocity + rb.torque / rb.mass * dt) * Math.Max(0, 1 - rb.angularDrag * dt);
                rb.force = rb.torque = Vector3.zero;
                if (rb.angularVelocity.magnitude > 0)
                    rb.transform.rotation = Quaternion.AngleAxis(rb.angularVelocity.magnitude * dt * Mathf.Rad2Deg, rb.angularVelocity) * rb.transform.rotation;

                Collider[] own = colliders.Where(c => c.body == rb).ToArray();
                for (int axis = 0; axis < 3; axis++)
                {
                    Vector3 step = Vector3.zero;
                    step[axis] = rb.velocity[axis] * dt;
                    if (step[axis] == 0)
                        continue;
                    rb.transform.position += step;
                    foreach (Collider c in own)
                        foreach (Collider other in colliders.Where(o => !own.Contains(o)))
                            if (c.Overlaps(other, -0.0001f))
                            {
                                // The body stops on what it ran into.
                                Vector3 back = Vector3.zero;
                                back[axis] = step[axis] > 0 ? other.min[axis] - c.max[axis] : other.max[axis] - c.min[axis];
                                rb.transform.position += back;
                                // The whole velocity is cleared, not just the part that points
                                // into the collider, and there is no bounce or sliding as in
                                // Unity's contact response.
                                rb.velocity = Vector3.zero;
                                Touched(c, other, contacts);
                            }
                }
            }
            foreach (Rigidbody rb in bodies)
            {
                ConfigurableJoint joint = rb.GetComponent<ConfigurableJoint>();
                if (joint != null)
                {
                    Transform connected = joint.connectedBody.transform;
                    rb.transform.position = connected.position + connected.rotation * joint.connectedAnchor;
                    rb.transform.rotation = connected.rotation;
                    rb.velocity = joint.connectedBody.velocity;
                }
            }
            foreach ((Collider, Collider) pair in s_contacts)
                if (pair.Item1 && pair.Item2 && pair.Item1.Overlaps(pair.Item2, Touch))
                    contacts.Add(pair);
            s_contacts = contacts;
        }

        // Both objects, and the bodies they belong to, get OnCollisionEnter once per contact.
        static void Touched(Collider a, Collider b, HashSet<(Collider, Collider)> contacts)
        {
            (Collider, Collider) pair = a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);
            contacts.Add(pair);
            if (s_contacts.Contains(pair))
                return;
            Collision collision = new Collision { contacts = new[] { new ContactPoint { point = b.ClosestPoint(a.transform.position) } } };
            foreach (Collider c in new[] { a, b })
            {
                // Only OnCollisionEnter is sent; Unity would also send OnCollisionStay and
                // OnCollisionExit, and this stub never does.
                Engine.Send(c.gameObject, "OnCollisionEnter", collision);
                if (c.body != null && c.body.gameObject != c.gameObject)
                    Engine.Send(c.body.gameObject, "OnCollisionEnter", collision);
            }
        }
    }
}
