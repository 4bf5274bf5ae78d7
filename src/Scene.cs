/*
 * Holds a fixed-size list of objects and traces rays through it to produce a color per ray.
 * Objects are added with regist, which fills obj in order and counts them in n. hit finds the
 * nearest object along a ray, and trans measures how much light survives along a segment toward
 * the light. color joins these: it shades the hit point locally, then recurses on reflected and
 * refracted rays, lowering the depth and a weight each level and passing the depth actually used
 * back through rn.
 */
using System;
using System.Drawing;

namespace 座標変換3D
{
    public class Scene : Attri
    {
        /// <summary>
        /// regist writes obj[n++] with no bound check, so at most MAX_OBJ objects can be
        /// registered.
        /// </summary>
        const int MAX_OBJ = 1024;
        /// <summary>
        /// Type tags compared against Obj.type in hit and trans to choose which shape's hit routine
        /// runs.
        /// </summary>
        internal const int WALL = 16, BALL = 32, CSGM = 48, FREE = 64;
        const int BVOL = 240;
        /// <summary>
        /// Starting nearest distance in hit; a hit must be shorter than this to be kept.
        /// </summary>
        const float 交点なし = 1e+8f;

        public int n;           /* 物体の数 */
        public System.Drawing.Color bgc;    /* 背景色 */
        public Boolean md;        /* 反射モードのフラグ */
        public Obj[] obj = new Obj[MAX_OBJ];    /* 物体のリスト */

        public Scene(Color C, Boolean M)
        {
            n = 0; md = M; bgc = C;
        }

        public Scene(Color C)
        {
            n = 0; md = true; bgc = C;
        }

        public Scene()
        {
            n = 0; md = true; bgc = Color.Black;
        }

        public Color bgcolor(Ray VR) { return bgc; }

        public void regist(Wall ws, Attri att)
        {
            obj[n++] = new Obj(ws, att);
        }

        public void regist(Ball qs, Attri att)
        {
            obj[n++] = new Obj(qs, att);
        }

        public void regist(Csgm cs, Attri att, Ball bv)
        {
            obj[n++] = new Obj(new Csgm(cs, bv), att);
        }

        public void regist(Csgm cs, Attri att)
        {
            // Registers the Csgm with a ball of radius -1 at the origin in place of a
            // caller-supplied one.
            obj[n++] = new Obj(new Csgm(cs, new Ball(
                new Point(0, 0, 0), -1)), att);
        }

        public Attri attri(int i, Point P, Point N)
        {
            return obj[i].att;
        }

        public int hit(Ray VR, ref Point P, ref Point N, ref int hi)
        {
            // P : 衝突点
            // N : 衝突点での物体の法線

            float h = 交点なし, hh = 0;
            Point p = new Point(0, 0, 0), n = new Point(0, 0, 0);

            // hi stays -1 if nothing is hit farther than 0.5; the 0.5 floor skips hits at the
            // ray's own starting point.
            hi = -1;
            for (int i = 0; i < this.n; i++)
            {
                if (obj[i].type == WALL)
                    hh = obj[i].w.hit(VR, ref p, ref n);
                else if (obj[i].type == BALL)
                    hh = obj[i].b.hit(VR, ref p, ref n);
                else if (obj[i].type == CSGM)
                    hh = obj[i].cs.hit(VR, ref p, ref n);
                /* 交点の評価 */
                if (hh > 0.5 && hh < h)
                {
                    h = hh; hi = i;
                    // Only the nearest hit is copied out, because the scratch p and n are
                    // overwritten by every test.
                    P = p; N = n;
                }
            }
            return hi;
        }

        public float trans(Ray VR, float L)
        {
            // l starts at full light. Each object hit strictly inside the segment scales it. An
            // opaque object (kn <= 0) zeroes it and ends the loop. For example, transparent
            // objects with kr 0.2 and 0.5 leave 0.8 * 0.5 = 0.4.
            float l = 1, hh = 0;
            Point p = new Point(0, 0, 0), n = new Point(0, 0, 0);

            for (int i = 0; i < this.n; i++)
            {
                if (obj[i].type == WALL)
                    hh = obj[i].w.hit(VR, ref p, ref n);
                else if (obj[i].type == BALL)
                    hh = obj[i].b.hit(VR, ref p, ref n);
                else if (obj[i].type == CSGM)
                    hh = obj[i].cs.hit(VR, ref p, ref n);
                /* 交点の評価 */
                if (hh > 0.5 && hh < L - 0.5)
                    if (obj[i].att.kn <= 0)
                        l = 0;
                    else
                        l *= 1 - obj[i].att.kr;
                if (l <= 0)
                    break;
            }
            return l;
        }

        Color mixColor(Color c1, Color c2, Color c3,
                        float a1, float a2, float a3)
        {
            /* 色の純成分の加重平均 */
            int aa = (int)(c1.R * a1 + c2.R * a2 + c3.R * a3);
            // Each channel is clamped to 0..255 because the weights can sum above 1.
            if (aa < 0) aa = 0;
            else if (aa > 255) aa = 255;
            int bb = (int)(c1.G * a1 + c2.G * a2 + c3.G * a3);
            if (bb < 0) bb = 0;
            else if (bb > 255) bb = 255;
            int cc = (int)(c1.B * a1 + c2.B * a2 + c3.B * a3);
            if (cc < 0) cc = 0;
            else if (cc > 255) cc = 255;

            return Color.FromArgb(aa, bb, cc);
        }


        public Color color(Ray VR, Point L0, int rn)
        {
            // With reflection mode off, depth 1 makes both recursive calls return black, leaving
            // only local shading.
            if (!md && rn > 1)
                rn = 1;
            return color(VR, ref L0, ref rn, 1);
        }

        public Color color(Ray VR, ref Point L0, ref int rn, float am)
        {
            // Recursion stops at depth zero or once this ray's weight drops below 0.01.
            if (rn == 0 || am < 0.01)
                return Color.Black;
            else
            {
                Point P = new Point(0, 0, 0), N = new Point(0, 0, 0);
                int i = -1;
                int rn1 = rn - 1, rn2 = rn - 1;
                float kk;

                if ((i = hit(VR, ref P, ref N, ref i)) < 0)
                {
                    // A miss reports zero depth used, so the caller's rn becomes 1.
                    rn = 0;
                    return this.bgcolor(VR);
                }
                else
                {
                    Color c1 = Color.Black, c2 = Color.Black, c3 = Color.Black;
                    Attri att = attri(i, P, N);
                    // Non-refractive surfaces reflect with their kr; refractive ones overwrite kk
                    // below.
                    kk = att.kr;
                    Point L = unit(P - L0);
                    Ray L1 = new Ray(P, -L);
                    // L1 points from P back toward the light L0, and its length bounds the shadow
                    // test; diff is the light fraction passed to shading.
                    float diff = trans(L1, len(L0 - P));
                    c1 = shading(VR.d, L, N, att, diff);

                    if (att.kn > 0) /* => 屈折面 */
                    {
                        float index = att.kn;
                        // The ray is leaving the object, so the index is inverted and the normal
                        // is flipped to face the ray.
                        if (N * VR.d > 0)   /* 屈折率を反転させて計算 */
                        {
                            index = 1 / index;
                            N = -N;
                        }

                        float f = -VR.d * N;
                        float g = index * index + f * f - 1;
                        // When g <= 0, total internal reflection occurs, so kk = 1 and no
                        // refracted ray is traced.
                        if (g > 0)
                        {
                            /* 全反射が起こるかどうか ? */
                            float h = (float)System.Math.Sqrt(g);
                            Ray VRt = new Ray(
                                P, (VR.d + (f - h) * N) / index);
                            double a = f - h, b = f + h,
                                    c = index * index * f - h,
                                    d = index * index * f + h;
                            // Fresnel reflectance averaged over two polarizations. At normal
                            // incidence with index 1.5: f=1 and h=1.5, so both terms are 0.04 and
                            // kk=0.04.
                            kk = (float)((a * a / (b * b) + c * c / ( d * d)) / 2);

                            c3 = color(VRt, ref L0, ref rn1,
                                        am * (1 - kk) * att.kt);
                        }
                        else
                            kk = 1;
                    }

                    if (kk > 0)
                    {
                        if (N * VR.d > 0)
                            N = -N;

                        // Mirror direction d - 2(d·N)N, using the normal flipped to the ray's
                        // side.
                        Ray VRt = new Ray(
                            P, VR.d - 2 * (VR.d * N) * N);
                        c2 = color(VRt, ref L0, ref rn2, am * kk);
                    }

                    // rn reports the deeper of the two branches plus this level.
                    rn = (rn2 > rn1 ? rn2 : rn1) + 1;

                    // Reflected light is weighted by kk, transmitted light by (1-kk)*kt, and local
                    // shading by 1.
                    return mixColor(c2, c3, c1, kk,
                                            (1 - kk) * att.kt,
                                            1);
                }
            }
        }
    }
}
