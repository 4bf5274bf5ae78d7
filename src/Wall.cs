namespace 座標変換3D
{
    public class Wall : Point
    {
        const float 交点なし = 1e+8f;

        public Point p, n;      /* 面上の点, 法線 */

        public Wall(Point p, Point n)
        {
            // Normalising here makes hit's returned N a unit normal.
            this.p = p; this.n = unit(n);
        }

        public float hit(Ray VR, ref Point P, ref Point N)
        {
            float dn = VR.d * n;
            if (dn == 0)
                return 交点なし;
            // Solving (o + h·d − p)·n = 0 for h gives this. A ray parallel to the plane or one
            // behind the origin returns 交点なし.
            float h = (p - VR.o) * n / dn;
            if (h < 0)
                return 交点なし;
            P = VR.o + h * VR.d; N = n;
            return h;
        }
    }
}
