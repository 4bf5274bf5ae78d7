/*
 * Point is a 3-vector. Point*Point is the dot product, and scaling takes the scalar on the left.
 */
using System;

namespace 座標変換3D
{
    public class Point
    {
        public float X, Y, Z;

        public Point() { }

        public Point(float x, float y, float z)
        {
            X = x; Y = y; Z = z;
        }

        public static Point operator +(Point a, Point b) { return new Point(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
        public static Point operator -(Point a, Point b) { return new Point(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
        public static Point operator -(Point a) { return new Point(-a.X, -a.Y, -a.Z); }
        public static Point operator *(float k, Point a) { return new Point(k * a.X, k * a.Y, k * a.Z); }
        public static Point operator /(Point a, float k) { return new Point(a.X / k, a.Y / k, a.Z / k); }
        public static float operator *(Point a, Point b) { return a.X * b.X + a.Y * b.Y + a.Z * b.Z; }

        public static float len(Point a) { return (float)Math.Sqrt(a * a); }
        /// <summary>
        /// unit(3,0,4) is (0.6,0,0.8). A zero vector divides 0 by 0 and yields NaN components.
        /// </summary>
        public static Point unit(Point a) { return a / len(a); }
    }
}
