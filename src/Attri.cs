/*
 * Attri shades a surface point as a fixed 0.2 ambient term plus diffuse and specular terms scaled
 * by diff, using the colour and coefficients of the Attri passed in. It derives from Point only so
 * it can call unit unqualified.
 */
using System;
using System.Drawing;

namespace 座標変換3D
{
    public class Attri : Point
    {
        public Color c;         /* 色 */
        public float kd, ks;    /* 拡散, ハイライト */
        public float kr, kt, kn;    /* 反射, 透過, 屈折率 */

        public Attri() { }

        public Attri(Color c, float kd, float ks, float kr, float kt, float kn)
        {
            this.c = c; this.kd = kd; this.ks = ks; this.kr = kr; this.kt = kt; this.kn = kn;
        }

        public Color shading(Point d, Point L, Point N, Attri att, float diff)
        {
            if (N * d > 0)
                N = -N;
            // N now faces back toward the ray, so l is positive only when L and N point opposite
            // ways.
            float l = Math.Max(0, -(L * N));
            float h = Math.Max(0, -(unit(L + d) * N));
            // With kd 0.8, l 1, ks 0 and diff 1, k is 1.0, so Wheat keeps R 245. Channels are
            // clamped only at 255.
            float k = 0.2f + (att.kd * l + att.ks * (float)Math.Pow(h, 20)) * diff;
            return Color.FromArgb(Math.Min(255, (int)(att.c.R * k)),
                                  Math.Min(255, (int)(att.c.G * k)),
                                  Math.Min(255, (int)(att.c.B * k)));
        }
    }
}
