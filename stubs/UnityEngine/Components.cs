// Stand-in for the Unity engine: the components that src/ uses. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using NQuaternion = System.Numerics.Quaternion;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Vector3 localPosition;
        internal NQuaternion localRotation = NQuaternion.Identity;
        internal List<Transform> children = new List<Transform>();

        public Transform parent { get; internal set; }
        public Transform root => parent == null ? this : parent.root;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : new Quaternion(NQuaternion.Inverse(parent.rotation.q)) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => new Quaternion(parent == null ? localRotation : parent.rotation.q * localRotation);
            set => localRotation = parent == null ? value.q : NQuaternion.Inverse(parent.rotation.q) * value.q;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 forward => rotation * Vector3.forward;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Scene.objects.Where(o => o.active && o.CompareTag("MainCamera"))
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class Animator : Behaviour
    {
        // Host side: every trigger set, in order.
        public List<string> triggers { get; } = new List<string>();

        /// <summary>
        /// Only records the name. In Unity a trigger drives the animator's state machine; here
        /// nothing changes beyond this list.
        /// </summary>
        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class Renderer : Component
    {
        /// <summary>
        /// Returns the assigned material itself, unlike Unity, where reading material gives the
        /// renderer its own copy on first access.
        /// </summary>
        public Material material { get; set; }
    }

    public class Collider : Component
    {
        // Host side: colliders are spheres of this radius around the object's position.
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
    }

    public struct ParticleCollisionEvent { }

    public enum ForceMode { Force, Acceleration, Impulse }

    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }

    public class Rigidbody : Component
    {
        const float mass = 1;
        public bool useGravity = true;
        public float drag;
        public float maxAngularVelocity = 7;
        public Vector3 angularVelocity;
        internal Vector3 velocity;

        public void AddForce(Vector3 force) => velocity += Change(force, ForceMode.Force);

        public void AddRelativeForce(Vector3 force) => AddRelativeForce(force.x, force.y, force.z, ForceMode.Force);

        public void AddRelativeForce(float x, float y, float z, ForceMode mode) =>
            velocity += Change(transform.rotation * new Vector3(x, y, z), mode);

        public void AddRelativeTorque(Vector3 torque, ForceMode mode) =>
            angularVelocity += Change(transform.rotation * torque, mode);

        public void AddRelativeTorque(float x, float y, float z, ForceMode mode) => AddRelativeTorque(new Vector3(x, y, z), mode);

        static Vector3 Change(Vector3 force, ForceMode mode) =>
            mode == ForceMode.Force ? force * (Time.deltaTime / mass) : mode == ForceMode.Acceleration ? force * Time.deltaTime : force * (1 / mass);

        internal void Step()
        {
            if (useGravity)
                velocity += Vector3.down * (9.81f * Time.deltaTime);
            velocity = velocity * Math.Max(0, 1 - drag * Time.deltaTime);
            float spin = angularVelocity.magnitude;
            if (spin > maxAngularVelocity)
            {
                angularVelocity = angularVelocity * (maxAngularVelocity / spin);
                spin = maxAngularVelocity;
            }
            transform.position += velocity * Time.deltaTime;
            if (spin > 0)
                transform.rotation = new Quaternion(Quaternion.Turn(angularVelocity, spin * Time.deltaTime) * transform.rotation.q);
        }
    }

    public class ParticleSystem : Component
    {
        float rate, duration = 5, lifetime = 5;
        Burst[] bursts = new Burst[0];

        public bool isPlaying { get; private set; }
        public float time { get; set; }
        public EmissionModule emission => new EmissionModule { system = this };
        public MainModule main => new MainModule { system = this };

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;

        // No particles are simulated, so there are none to clear.
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) => Stop();

        // Host side: a playing system's playback time runs on and loops at its duration.
        internal void Step()
        {
            if (isPlaying)
                time = (time + Time.deltaTime) % duration;
        }

        public struct EmissionModule
        {
            internal ParticleSystem system;

            public float rateOverTimeMultiplier { get => system.rate; set => system.rate = value; }
            public Burst[] bursts => system.bursts;

            public void SetBursts(Burst[] bursts) => system.bursts = bursts;
        }

        public struct MainModule
        {
            internal ParticleSystem system;

            public float duration { get => system.duration; set => system.duration = value; }
            public float startLifetime { get => system.lifetime; set => system.lifetime = value; }
        }

        public struct Burst
        {
            public float time, count;

            public Burst(float time, float count)
            {
                this.time = time;
                this.count = count;
            }
        }
    }
}
