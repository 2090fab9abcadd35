// Stand-in for the Unity engine: vectors, rotations and the small helpers that src/ calls.
// Left-handed, y up, z forward; Euler angles in degrees, applied z, then x, then y.
using System;
using NQuaternion = System.Numerics.Quaternion;
using NVector3 = System.Numerics.Vector3;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        internal float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        internal NVector3 n => new NVector3(x, y, z);

        internal static Vector3 From(NVector3 v) => new Vector3(v.X, v.Y, v.Z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        public static Vector3 operator *(float f, Vector3 v) => v * f;

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var gap = target - current;
            float length = gap.magnitude;
            return length <= maxDistanceDelta || length == 0 ? target : current + gap * (maxDistanceDelta / length);
        }

        // Turns current toward target by at most maxRadiansDelta, and moves its length toward target's by at most maxMagnitudeDelta.
        public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
        {
            float from = current.magnitude, to = target.magnitude;
            if (from == 0 || to == 0)
                return MoveTowards(current, target, maxMagnitudeDelta);
            float length = Math.Abs(to - from) <= maxMagnitudeDelta ? to : from + Math.Sign(to - from) * maxMagnitudeDelta;
            var a = NVector3.Normalize(current.n);
            var b = NVector3.Normalize(target.n);
            if (MathF.Acos(Math.Clamp(NVector3.Dot(a, b), -1, 1)) <= maxRadiansDelta)
                return From(b * length);
            var axis = NVector3.Cross(a, b);
            if (axis.Length() < 1e-6f)
                axis = NVector3.Cross(a, Math.Abs(a.X) < 0.9f ? NVector3.UnitX : NVector3.UnitY);
            return From(NVector3.Transform(a, Quaternion.Turn(From(axis), maxRadiansDelta)) * length);
        }
    }

    public struct Quaternion
    {
        const float degree = MathF.PI / 180;
        internal NQuaternion q;

        internal Quaternion(NQuaternion q) => this.q = q;

        internal static NQuaternion Turn(Vector3 axis, float radians) => NQuaternion.CreateFromAxisAngle(NVector3.Normalize(axis.n), radians);

        public static Quaternion Euler(float x, float y, float z) => new Quaternion(NQuaternion.CreateFromYawPitchRoll(y * degree, x * degree, z * degree));

        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        public Vector3 eulerAngles
        {
            get
            {
                float x = q.X, y = q.Y, z = q.Z, w = q.W;
                float sinPitch = -2 * (y * z - w * x);
                float pitch = MathF.Asin(Math.Clamp(sinPitch, -1, 1)), yaw, roll = 0;
                if (Math.Abs(sinPitch) < 0.9999f)
                {
                    yaw = MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
                    roll = MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
                }
                else
                    yaw = MathF.Atan2(2 * (w * y - x * z), 1 - 2 * (y * y + z * z));
                return new Vector3(Degrees(pitch), Degrees(yaw), Degrees(roll));
            }
        }

        static float Degrees(float radians) => (radians / degree % 360 + 360) % 360;

        public static float Angle(Quaternion a, Quaternion b)
        {
            float dot = Math.Min(Math.Abs(NQuaternion.Dot(a.q, b.q)), 1);
            return dot > 1 - 1e-6f ? 0 : 2 * MathF.Acos(dot) / degree;
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(NQuaternion.Slerp(a.q, b.q, Math.Clamp(t, 0, 1)));

        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            float angle = Angle(from, to);
            return angle == 0 ? to : new Quaternion(NQuaternion.Slerp(from.q, to.q, Math.Min(1, maxDegreesDelta / angle)));
        }

        public static Quaternion LookRotation(Vector3 forward)
        {
            if (forward.magnitude == 0)
                return new Quaternion(NQuaternion.Identity);
            var f = NVector3.Normalize(forward.n);
            var r = NVector3.Cross(NVector3.UnitY, f);
            r = r.Length() < 1e-6f ? NVector3.UnitX : NVector3.Normalize(r);
            var u = NVector3.Cross(f, r);
            return new Quaternion(NQuaternion.CreateFromRotationMatrix(new System.Numerics.Matrix4x4(
                r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 v) => Vector3.From(NVector3.Transform(v.n, rotation.q));
    }

    public static class Mathf
    {
        public static int CeilToInt(float f) => (int)MathF.Ceiling(f);

        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;

        public static int Max(int a, int b) => Math.Max(a, b);

        // The shortest signed turn from current to target, in -180..180.
        public static float DeltaAngle(float current, float target)
        {
            float delta = target - current;
            delta -= MathF.Floor(delta / 360) * 360;
            return delta > 180 ? delta - 360 : delta;
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random(0);

        // Host side: seeds the generator, so runs repeat.
        public static void InitState(int seed) => generator = new System.Random(seed);

        public static int Range(int min, int max) => generator.Next(min, max);

        /// <summary>
        /// Draws from 0 up to but never 1, as NextDouble does, unlike Unity, whose value may be 1.
        /// </summary>
        public static float value => (float)generator.NextDouble();
    }

    public static class Time
    {
        /// <summary>
        /// Always 0.02, unlike Unity, where deltaTime outside FixedUpdate is the measured time of
        /// the last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public struct Color
    {
        public float r, g, b, a;

        public static Color red => new Color { r = 1, a = 1 };
    }

    public static class Debug
    {
        /// <summary>
        /// Draws nothing, unlike Unity, which shows the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
    }
}
