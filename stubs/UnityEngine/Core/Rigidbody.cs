// Stand-in for the Unity engine: Rigidbody, a body moved each physics step by gravity and its velocities.
using System;

namespace UnityEngine
{
    public sealed class Rigidbody : Component
    {
        private Vector3 linearVelocity;
        private Vector3 spin;
        private bool sleeping;

        public Vector3 velocity
        {
            get => linearVelocity;
            set
            {
                linearVelocity = value;
                sleeping = false;
            }
        }

        /// <summary>Radians per second about each axis.</summary>
        public Vector3 angularVelocity
        {
            get => spin;
            set
            {
                spin = value;
                sleeping = false;
            }
        }

        public float mass { get; set; } = 1f;

        public float drag { get; set; }

        public float angularDrag { get; set; } = 0.05f;

        public bool isKinematic { get; set; }

        public bool useGravity { get; set; } = true;

        public float maxAngularVelocity { get; set; } = 7f;

        public RigidbodyConstraints constraints { get; set; }

        public Vector3 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        public Quaternion rotation
        {
            get => transform.rotation;
            set => transform.rotation = value;
        }

        public void MovePosition(Vector3 position)
        {
            transform.position = position;
        }

        public void MoveRotation(Quaternion rotation)
        {
            transform.rotation = rotation;
        }

        /// <summary>Stops it until a force or a velocity wakes it.</summary>
        public void Sleep()
        {
            linearVelocity = Vector3.zero;
            spin = Vector3.zero;
            sleeping = true;
        }

        public void WakeUp()
        {
            sleeping = false;
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic)
            {
                velocity = linearVelocity + Change(force, mode);
            }
        }

        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force)
        {
            AddForce(new Vector3(x, y, z), mode);
        }

        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            AddForce(transform.rotation * force, mode);
        }

        /// <summary>The body's inertia is taken as its mass about every axis.</summary>
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic)
            {
                angularVelocity = spin + Change(torque, mode);
            }
        }

        public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force)
        {
            AddTorque(new Vector3(x, y, z), mode);
        }

        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            AddTorque(transform.rotation * torque, mode);
        }

        /// <summary>Pushes away from the point (seen upwardsModifier below it), falling off linearly to nothing at the radius.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            float distance = Vector3.Distance(position, explosionPosition);
            if (explosionRadius > 0f && distance > explosionRadius)
            {
                return;
            }
            Vector3 direction = (position - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
            if (direction == Vector3.zero)
            {
                direction = Vector3.up;
            }
            float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
            AddForce(direction * (explosionForce * falloff), mode);
        }

        private Vector3 Change(Vector3 amount, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force:
                    return amount * (Time.fixedDeltaTime / mass);
                case ForceMode.Acceleration:
                    return amount * Time.fixedDeltaTime;
                case ForceMode.Impulse:
                    return amount / mass;
                default:
                    return amount;
            }
        }

        /// <summary>One physics step: gravity, drag, the angular limit and constraints, then position and rotation move.</summary>
        internal void Integrate(float dt)
        {
            if (isKinematic || sleeping)
            {
                return;
            }
            if (useGravity)
            {
                linearVelocity += Physics.gravity * dt;
            }
            linearVelocity *= Math.Max(0f, 1f - drag * dt);
            spin *= Math.Max(0f, 1f - angularDrag * dt);
            if (spin.magnitude > maxAngularVelocity)
            {
                spin = spin.normalized * maxAngularVelocity;
            }
            linearVelocity = Freeze(linearVelocity, RigidbodyConstraints.FreezePositionX);
            spin = Freeze(spin, RigidbodyConstraints.FreezeRotationX);
            transform.position += linearVelocity * dt;
            if (spin != Vector3.zero)
            {
                transform.rotation = Quaternion.AngleAxis(spin.magnitude * dt * (float)(180.0 / Math.PI), spin.normalized) * transform.rotation;
            }
        }

        /// <summary>Zeroes the axes frozen by the three flags starting at firstAxis.</summary>
        private Vector3 Freeze(Vector3 v, RigidbodyConstraints firstAxis)
        {
            int flags = (int)constraints / (int)firstAxis;
            return new Vector3((flags & 1) != 0 ? 0f : v.x, (flags & 2) != 0 ? 0f : v.y, (flags & 4) != 0 ? 0f : v.z);
        }
    }
}
