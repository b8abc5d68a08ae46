// Stands in for the Unity engine (not Unity): its vectors, rotations, colours, random numbers and
// clock, computed for real.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 right => new Vector3(1f, 0f, 0f);
        public static Vector3 back => new Vector3(0f, 0f, -1f);

        internal float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            if (distance <= maxDistanceDelta || distance == 0f)
            {
                return target;
            }
            return current + (target - current) * (maxDistanceDelta / distance);
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

        // a * b turns by b first, then by a.
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float half = angle * MathF.PI / 360f;
            Vector3 n = axis * (MathF.Sin(half) / axis.magnitude);
            return new Quaternion(n.x, n.y, n.z, MathF.Cos(half));
        }

        // Unity's order: about Z, then X, then Y.
        public static Quaternion Euler(Vector3 euler)
        {
            return AngleAxis(euler.y, new Vector3(0f, 1f, 0f)) * AngleAxis(euler.x, Vector3.right) * AngleAxis(euler.z, new Vector3(0f, 0f, 1f));
        }

        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        // Turns +z to look along forward, with +y kept up: a turn about Y after a pitch about X.
        public static Quaternion LookRotation(Vector3 forward)
        {
            float yaw = MathF.Atan2(forward.x, forward.z) * 180f / MathF.PI;
            float pitch = -MathF.Atan2(forward.y, MathF.Sqrt(forward.x * forward.x + forward.z * forward.z)) * 180f / MathF.PI;
            return AngleAxis(yaw, new Vector3(0f, 1f, 0f)) * AngleAxis(pitch, Vector3.right);
        }

        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00}, {w:0.00})";
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1f, 1f, 1f, 1f);
        public static Color red => new Color(1f, 0f, 0f, 1f);

        /// <summary>
        /// This stub compares colours exactly, whereas Unity's Color equality tolerates tiny
        /// differences.
        /// </summary>
        public static bool operator ==(Color lhs, Color rhs) => lhs.r == rhs.r && lhs.g == rhs.g && lhs.b == rhs.b && lhs.a == rhs.a;
        public static bool operator !=(Color lhs, Color rhs) => !(lhs == rhs);

        public override bool Equals(object other) => other is Color color && this == color;
        public override int GetHashCode() => (r, g, b, a).GetHashCode();
    }

    public static class Mathf
    {
        // Wraps t into [0, length).
        public static float Repeat(float t, float length) => t - MathF.Floor(t / length) * length;

        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // The upper bound is left out.
        public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;

        // Both bounds can come out.
        public static float Range(float min, float max) => min + (max - min) * (random.Next(16777217) / 16777216f);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float time { get; internal set; }
    }
}
