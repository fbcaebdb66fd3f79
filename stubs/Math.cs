// Stand-in for the Unity engine (UnityEngine): the maths the game's scripts call, with Unity's
// conventions (degrees; Euler turns about z, then x, then y). System.Numerics does the arithmetic.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public float magnitude => MathF.Sqrt(x * x + y * y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => n.Length();
        internal N.Vector3 n => new N.Vector3(x, y, z);
        internal static Vector3 From(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => From(a.n + b.n);
        public static Vector3 operator -(Vector3 a, Vector3 b) => From(a.n - b.n);
        public static Vector3 operator -(Vector3 a) => From(-a.n);
        public static Vector3 operator *(Vector3 a, float d) => From(a.n * d);
        public static float Angle(Vector3 from, Vector3 to) => Quaternion.Turn(from.n, to.n, float.MaxValue).angle * Mathf.Rad2Deg;

        // Turns current toward target by at most maxRadiansDelta, its length by at most maxMagnitudeDelta.
        public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
        {
            float length = current.magnitude, change = target.magnitude - length;
            var turned = N.Vector3.Transform(N.Vector3.Normalize(current.n), Quaternion.Turn(current.n, target.n, maxRadiansDelta).q);
            return From(turned * (length + Math.Clamp(change, -maxMagnitudeDelta, maxMagnitudeDelta)));
        }

        /// <summary>
        /// Prints up to two decimals and drops trailing zeros, whereas Unity's ToString prints a
        /// fixed number of decimals.
        /// </summary>
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        internal Quaternion(N.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }
        internal N.Quaternion n => new N.Quaternion(x, y, z, w);
        public static Quaternion identity => new Quaternion(N.Quaternion.Identity);
        internal Quaternion inverse => new Quaternion(N.Quaternion.Inverse(n));

        public static Quaternion AngleAxis(float angle, Vector3 axis) =>
            new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.n), angle * Mathf.Deg2Rad));
        public static Quaternion Euler(float x, float y, float z) =>
            AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.n * b.n);
        public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.From(N.Vector3.Transform(v.n, q.n));
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.n, b.n, Math.Clamp(t, 0f, 1f)));
        public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection) =>
            new Quaternion(Turn(fromDirection.n, toDirection.n, float.MaxValue).q);
        public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);

        // The rotation whose forward is the given one and whose up leans to upwards.
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            // A zero forward gives identity here with no message, whereas Unity also logs a
            // warning that the look rotation vector is zero.
            if (forward.magnitude == 0) return identity;
            var f = N.Vector3.Normalize(forward.n);
            var r = N.Vector3.Cross(upwards.n, f);
            if (r.LengthSquared() < 1e-12f) return FromToRotation(Vector3.forward, forward);
            r = N.Vector3.Normalize(r);
            var u = N.Vector3.Cross(f, r);
            return new Quaternion(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(
                r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
        }

        // The shortest turn from a to b, by at most maxRadians, and the whole angle between them.
        internal static (N.Quaternion q, float angle) Turn(N.Vector3 a, N.Vector3 b, float maxRadians)
        {
            if (a.LengthSquared() == 0 || b.LengthSquared() == 0) return (N.Quaternion.Identity, 0);
            a = N.Vector3.Normalize(a);
            b = N.Vector3.Normalize(b);
            float angle = MathF.Acos(Math.Clamp(N.Vector3.Dot(a, b), -1f, 1f));
            if (angle < 1e-6f) return (N.Quaternion.Identity, 0);
            var axis = N.Vector3.Cross(a, b);
            if (axis.LengthSquared() < 1e-12f) axis = N.Vector3.Cross(a, MathF.Abs(a.X) < 0.9f ? N.Vector3.UnitX : N.Vector3.UnitY);
            return (N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), MathF.Min(angle, maxRadians)), angle);
        }

        // Angles about x, y and z in 0..360, such that Euler(eulerAngles) is this rotation.
        public Vector3 eulerAngles
        {
            get
            {
                float m12 = 2 * (y * z - w * x), sinX = Math.Clamp(-m12, -1f, 1f);
                float ex = MathF.Asin(sinX), ey, ez = 0;
                if (MathF.Abs(sinX) > 0.9999f) ey = MathF.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
                else
                {
                    ey = MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
                    ez = MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
                }
                float Wrap(float radians) => (radians * Mathf.Rad2Deg + 360f) % 360f;
                return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
            }
        }
    }

    public struct Matrix4x4
    {
        N.Matrix4x4 m;
        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) => new Matrix4x4
        {
            m = N.Matrix4x4.CreateScale(s.n) * N.Matrix4x4.CreateFromQuaternion(q.n) * N.Matrix4x4.CreateTranslation(pos.n)
        };
        public Matrix4x4 inverse { get { N.Matrix4x4.Invert(m, out var i); return new Matrix4x4 { m = i }; } }
        public Vector3 MultiplyVector(Vector3 vector) => Vector3.From(N.Vector3.TransformNormal(vector.n, m));
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180f, Rad2Deg = 180f / MathF.PI;
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    }

    public static class Random
    {
        static readonly System.Random random = new();
        public static int Range(int min, int max) => random.Next(min, max);
    }
}
