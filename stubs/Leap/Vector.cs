// Stand-in for the Leap SDK's Vector: three floats, in millimetres for device positions, or
// fractions of the screen's edges for a normalized screen intersection.
using System;
using System.Globalization;

namespace Leap
{
    public class Vector
    {
        public float x, y, z;

        public Vector(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float Magnitude
        {
            get { return (float)Math.Sqrt(Dot(this)); }
        }

        /// <summary>
        /// The angle between the two vectors, in radians from 0 to pi.
        /// </summary>
        public float AngleTo(Vector other)
        {
            double cos = Dot(other) / (Magnitude * other.Magnitude);
            return (float)Math.Acos(Math.Max(-1, Math.Min(1, cos)));
        }

        internal float Dot(Vector other)
        {
            return x * other.x + y * other.y + z * other.z;
        }

        internal Vector Cross(Vector other)
        {
            return new Vector(y * other.z - z * other.y, z * other.x - x * other.z, x * other.y - y * other.x);
        }

        internal Vector Plus(Vector other)
        {
            return new Vector(x + other.x, y + other.y, z + other.z);
        }

        internal Vector Minus(Vector other)
        {
            return new Vector(x - other.x, y - other.y, z - other.z);
        }

        internal Vector Times(float scale)
        {
            return new Vector(x * scale, y * scale, z * scale);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z);
        }
    }
}
