namespace 座標変換3D
{
    public class Ray
    {
        /// <summary>
        /// Ball's quadratic assumes d is unit length, so h is a distance.
        /// </summary>
        public Point o, d;     /* 始点, 単位方向 */

        public Ray(Point o, Point d)
        {
            this.o = o; this.d = d;
        }
    }
}
