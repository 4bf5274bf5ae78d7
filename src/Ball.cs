using System;

namespace 座標変換3D
{
    public class Ball : Point
    {
        const float 交点なし = 1e+8f;

        public Point c;     /* 中心 */
        public float r;     /* 半径 */

        public Ball(Point c, float r)
        {
            this.c = c; this.r = r;
        }

        public float hit(Ray VR, ref Point P, ref Point N)
        {
            Point v = VR.o - c;
            float b = v * VR.d, g = b * b - v * v + r * r;
            if (g < 0)
                return 交点なし;
            float s = (float)Math.Sqrt(g), h = -b - s;
            // The near root within Scene's 0.5 margin is the ray's own start point: take the far one.
            if (h <= 0.5)
                h += 2 * s;
            if (h < 0)
                return 交点なし;
            P = VR.o + h * VR.d; N = unit(P - c);
            return h;
        }
    }
}
