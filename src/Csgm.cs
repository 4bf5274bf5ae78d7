/*
 * A Csgm solid is the region inside every one of its Hyper surfaces. A ray's hit is the nearest
 * surface point lying inside all the other surfaces. An optional bounding ball rejects rays early.
 */
namespace 座標変換3D
{
    public class Csgm
    {
        const float 交点なし = 1e+8f;

        public Hyper[] s;   /* 面のリスト */
        public Ball bv;     /* 境界球 (半径が負ならなし) */

        public Csgm(params Hyper[] s)
        {
            this.s = s;
        }

        public Csgm(Csgm cs, Ball bv)
        {
            s = cs.s; this.bv = bv;
        }

        public float hit(Ray VR, ref Point P, ref Point N)
        {
            Point p = null, n = null;
            // With a positive radius, a ray that misses the ball cannot meet the solid. p and n
            // are only scratch here.
            if (bv.r > 0 && bv.hit(VR, ref p, ref n) >= 交点なし)
                return 交点なし;
            float h = 交点なし;
            foreach (Hyper a in s)
            {
                float hh = a.hit(VR, ref p, ref n);
                // Hits at 0.5 or less belong to the ray's own start point. The surface being
                // tested is skipped, since rounding could put p slightly outside it.
                if (hh > 0.5 && hh < h && inside(p, a))
                {
                    h = hh; P = p; N = n;
                }
            }
            return h;
        }

        bool inside(Point p, Hyper a)
        {
            foreach (Hyper e in s)
                if (e != a && p * (Hyper.scale(e.S2) * p) + e.S1 * p + e.S0 > 0)
                    return false;
            return true;
        }
    }
}
