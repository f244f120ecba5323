// Stand-in for the Unity engine's value types: vectors, rotations, colours and text anchors.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float p_x, float p_y, float p_z)
        {
            x = p_x;
            y = p_y;
            z = p_z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public Vector3 normalized { get { return this / magnitude; } }

        public static Vector3 operator +(Vector3 p_a, Vector3 p_b) { return new Vector3(p_a.x + p_b.x, p_a.y + p_b.y, p_a.z + p_b.z); }
        public static Vector3 operator -(Vector3 p_a, Vector3 p_b) { return new Vector3(p_a.x - p_b.x, p_a.y - p_b.y, p_a.z - p_b.z); }
        public static Vector3 operator *(Vector3 p_a, float p_f) { return new Vector3(p_a.x * p_f, p_a.y * p_f, p_a.z * p_f); }
        public static Vector3 operator /(Vector3 p_a, float p_f) { return new Vector3(p_a.x / p_f, p_a.y / p_f, p_a.z / p_f); }

        public static float Dot(Vector3 p_a, Vector3 p_b)
        {
            return p_a.x * p_b.x + p_a.y * p_b.y + p_a.z * p_b.z;
        }

        public static implicit operator Vector2(Vector3 p_v) { return new Vector2(p_v.x, p_v.y); }
        public static implicit operator Vector3(Vector2 p_v) { return new Vector3(p_v.x, p_v.y, 0); }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float p_x, float p_y)
        {
            x = p_x;
            y = p_y;
        }
    }

    /// <summary>Rotations are kept but play no part in this stand-in's physics.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float p_x, float p_y, float p_z)
        {
            return new Quaternion { eulerAngles = new Vector3(p_x, p_y, p_z) };
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float p_r, float p_g, float p_b)
        {
            r = p_r;
            g = p_g;
            b = p_b;
            a = 1;
        }

        public static Color black { get { return new Color(0, 0, 0); } }
        public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f); } }
        public static Color red { get { return new Color(1, 0, 0); } }
    }

    public enum TextAnchor
    {
        UpperLeft,
        MiddleCenter
    }
}
