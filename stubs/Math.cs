// Stand-in for the Unity engine's vectors and rotations: only what src/ and play/ call. The vector
// and quaternion math is handed on to System.Numerics.
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) => (this.x, this.y) = (x, y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

        public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
        public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => N.Vector3.Add(a, b);
        public static Vector3 operator -(Vector3 a, Vector3 b) => N.Vector3.Subtract(a, b);

        public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a, b);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var distance = Distance(current, target);
            return distance <= maxDistanceDelta ? target : N.Vector3.Lerp(current, target, maxDistanceDelta / distance);
        }
    }

    public struct Quaternion
    {
        N.Quaternion q;
        const float degree = System.MathF.PI / 180;

        public static implicit operator Quaternion(N.Quaternion q) => new Quaternion { q = q };
        public static Quaternion identity => N.Quaternion.Identity;

        /// <summary>Degrees about z, then x, then y, as in the engine.</summary>
        public static Quaternion Euler(float x, float y, float z) => N.Quaternion.CreateFromYawPitchRoll(y * degree, x * degree, z * degree);
        /// <summary>
        /// Unity's Slerp clamps t to the range 0 to 1, but this stub passes t straight to
        /// System.Numerics, which does not clamp it.
        /// </summary>
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => N.Quaternion.Slerp(a.q, b.q, t);
        public static Quaternion Inverse(Quaternion rotation) => N.Quaternion.Inverse(rotation.q);
        public static Quaternion operator *(Quaternion a, Quaternion b) => a.q * b.q;
        public static Vector3 operator *(Quaternion rotation, Vector3 point) => N.Vector3.Transform(point, rotation.q);
    }
}
