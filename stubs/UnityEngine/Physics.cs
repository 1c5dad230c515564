// Plain stand-in for part of the Unity engine: physics components (Rigidbody, colliders, joints,
// Collision). There is no gravity and no collision detection; contacts come from Host.Collide and
// Host.Trigger.
// Written for this project from Unity's documented behaviour; it is not Unity's code.

namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
        VelocityChange = 2,
        Acceleration = 5
    }

    public class Rigidbody : Component
    {
        Vector3 angularVelocityField;
        float maxAngularVelocityField = 7f;

        public float mass = 1f;
        public float drag;
        public bool isKinematic;
        // Stored only: there is no gravity here.
        public bool useGravity = true;

        public Vector3 velocity { get; set; }

        // Radians per second, clamped to maxAngularVelocity.
        public Vector3 angularVelocity
        {
            get { return angularVelocityField; }
            set
            {
                float m = value.magnitude;
                angularVelocityField = m > maxAngularVelocityField ? value / m * maxAngularVelocityField : value;
            }
        }

        public float maxAngularVelocity
        {
            get { return maxAngularVelocityField; }
            set
            {
                maxAngularVelocityField = value;
                angularVelocity = angularVelocityField;
            }
        }

        // The velocity change over one fixed step; for torque the mass stands for the inertia.
        Vector3 Change(Vector3 amount, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Acceleration:
                    return amount * Time.fixedDeltaTime;
                case ForceMode.Impulse:
                    return amount / mass;
                case ForceMode.VelocityChange:
                    return amount;
                default:
                    return amount / mass * Time.fixedDeltaTime;
            }
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic)
                velocity += Change(force, mode);
        }

        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic)
                angularVelocity += Change(torque, mode);
        }

        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            AddForce(force, mode);
            AddTorque(Vector3.Cross(position - transform.position, force), mode);
        }

        // Along the direction from the explosion, scaled by 1 - distance / radius; none outside.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius,
            float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            float distance = Vector3.Distance(transform.position, explosionPosition);
            if (explosionRadius > 0f && distance > explosionRadius)
                return;
            float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
            Vector3 direction = (transform.position - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
            AddForce(direction * (explosionForce * falloff), mode);
        }

        // One fixed step of motion, in world space; drag slows the body down.
        internal void Move(float dt)
        {
            if (isKinematic)
                return;
            velocity *= Mathf.Max(0f, 1f - drag * dt);
            Transform t = transform;
            t.position += velocity * dt;
            float spin = angularVelocityField.magnitude;
            if (spin > 0f)
                t.rotation = (Quaternion.AngleAxis(spin * dt * Mathf.Rad2Deg, angularVelocityField / spin) * t.rotation).Normalized();
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public Vector3 relativeVelocity { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }
    }

    // No physical effect.
    public class Joint : Component
    {
        public Rigidbody connectedBody { get; set; }
    }

    public class FixedJoint : Joint
    {
    }
}
