// A plain stand-in of the Unity engine, written from its callers here: vectors, rotation, maths,
// random numbers, time, logging and the Inspector's attributes.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public void Normalize()
        {
            float length = magnitude;
            this = length > 1e-5f ? new Vector3(x / length, y / length, z / length) : new Vector3();
        }

        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    /// <summary>Only turns about the z axis are made here, so it keeps the Euler angles.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public static class Mathf
    {
        public const float Rad2Deg = 180f / MathF.PI;
        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();
        /// <summary>From min up to max, max left out.</summary>
        public static int Range(int min, int max) => generator.Next(min, max);
    }

    public static class Time
    {
        public static float timeScale = 1f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class Header : Attribute { public Header(string header) { } }
    public class Range : Attribute { public Range(float min, float max) { } }
}
