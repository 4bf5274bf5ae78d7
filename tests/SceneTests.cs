/*
 * Tests the sphere-shaped Hyper, Ball and Csgm intersections, and Scene's nearest-object choice.
 * They also cover trans through opaque and glass balls, and color with a mirror, a miss and depth
 * 0.
 */
using System.Drawing;
using Xunit;

namespace 座標変換3D
{
    public class SceneTests
    {
        /// <summary>
        /// P, N and hi are ref outputs overwritten by each hit call.
        /// </summary>
        static Point o = new Point(0, 0, 0), P = o, N = o;
        static int hi;

        static Hyper Sphere(float x, float r)
        {
            // Expanding (X−x)²+Y²+Z²−r² gives weights (1,1,1), linear term (−2x,0,0) and constant
            // x²−r².
            return new Hyper(new Point(1, 1, 1), new Point(-2 * x, 0, 0), x * x - r * r);
        }

        static Ray Down(float x, float y)
        {
            return new Ray(new Point(x, y, 100), new Point(0, 0, -1));
        }

        [Fact]
        public void HyperHit()
        {
            // From z=100 the ray meets the radius-10 sphere at z=10, so h is 90 and the normal is
            // +z.
            Assert.Equal(90, Sphere(0, 10).hit(Down(0, 0), ref P, ref N));
            Assert.Equal(new[] { 0f, 0, 1 }, new[] { N.X, N.Y, N.Z });
            Assert.Equal(1e8f, Sphere(0, 10).hit(Down(0, 20), ref P, ref N));
            // The start point lies on the sphere, so the result is the far side at z=−20, h 40.
            Assert.Equal(40, Sphere(0, 20).hit(new Ray(new Point(0, 0, 20), new Point(0, 0, -1)), ref P, ref N));
            Assert.Equal(1e8f, Sphere(135, 10).hit(new Ray(new Point(0, 0, 0), new Point(1, 0, 0)), ref P, ref N));
        }

        [Fact]
        public void SceneHitTakesTheNearer()
        {
            Scene sc = new Scene();
            sc.regist(new Ball(new Point(0, 0, -50), 10), new Attri());
            sc.regist(new Ball(o, 10), new Attri());
            // The ball at the origin is met at z=10, before the one at −50, so its registration
            // index 1 is returned.
            Assert.Equal(1, sc.hit(Down(0, 0), ref P, ref N, ref hi));
            Assert.Equal(new[] { 0f, 0, 10, 0, 0, 1 }, new[] { P.X, P.Y, P.Z, N.X, N.Y, N.Z });
            Assert.Equal(-1, sc.hit(Down(0, 20), ref P, ref N, ref hi));
        }

        [Fact]
        public void TransThroughOpaqueAndGlass()
        {
            Scene sc = new Scene();
            sc.regist(new Ball(new Point(0, 0, 150), 10), new Attri(Color.Red, 1, 0, 0, 0, 0));
            Ray r = new Ray(o, new Point(0, 0, 1));
            // The only ball lies past distance 100, so nothing dims the ray.
            Assert.Equal(1, sc.trans(r, 100));
            sc.regist(new Ball(new Point(0, 0, 50), 10), new Attri(Color.Red, 1, 0, 0.25f, 0.75f, 1.5f));
            sc.regist(new Csgm(Sphere(100, 5)), new Attri(Color.Red, 1, 0, 0, 0, 0));
            // Only the glass ball blocks, passing kt 0.75. The Csgm sphere at x=100 is off the
            // ray.
            Assert.Equal(0.75f, sc.trans(r, 100));
            sc.regist(new Ball(new Point(0, 0, 80), 5), new Attri(Color.Red, 1, 0, 0, 0, 0));
            // An opaque ball at z=80 lies within 100 and blocks fully.
            Assert.Equal(0, sc.trans(r, 100));
        }

        static Scene Mirror(bool md)
        {
            Scene sc = new Scene(Color.Blue, md);
            // The red wall behind the eye faces −z. The black ball with kr 1 sends the downward
            // ray straight back up onto it.
            sc.regist(new Wall(new Point(0, 0, 200), new Point(0, 0, -1)), new Attri(Color.Red, 0, 0, 0, 0, 0));
            sc.regist(new Ball(o, 10), new Attri(Color.Black, 0, 0, 1, 0, 0));
            return sc;
        }

        [Fact]
        public void ColorOfMirrorMissAndDepth()
        {
            Point L0 = new Point(0, 50, 100);
            // The wall has kd 0, so only the 0.2 ambient remains: 255·0.2 gives R 51.
            Assert.Equal(Color.FromArgb(51, 0, 0), Mirror(true).color(Down(0, 0), L0, 6));
            Assert.Equal(Color.Blue.ToArgb(), Mirror(true).color(Down(0, 20), L0, 6).ToArgb());
            // At depth 0, and with the flag false below, the same ray gives black.
            Assert.Equal(0, Mirror(true).color(Down(0, 0), L0, 0).ToArgb() & 0xffffff);
            Assert.Equal(0, Mirror(false).color(Down(0, 0), L0, 6).ToArgb() & 0xffffff);
        }

        [Fact]
        public void CsgmIsTheInsideOfAllItsSurfaces()
        {
            Scene sc = new Scene();
            Csgm lens = new Csgm(Sphere(-10, 20), Sphere(10, 20));
            sc.regist(lens, new Attri());
            // The lens is two radius-20 spheres at x=±10. At x=5, the sphere at −10 gives
            // z=√175≈13.23, and the other sphere's point z≈19.36 lies outside the first.
            Assert.Equal(0, sc.hit(Down(5, 0), ref P, ref N, ref hi));
            Assert.Equal(13.23f, P.Z, 2);
            // At x=15 the sphere at −10 is missed, and the other's point lies outside it.
            Assert.Equal(-1, sc.hit(Down(15, 0), ref P, ref N, ref hi));
            sc = new Scene();
            sc.regist(lens, new Attri(), new Ball(new Point(0, 50, 0), 5));
            // The bounding ball at y=50 is missed, so the lens is rejected early.
            Assert.Equal(-1, sc.hit(Down(5, 0), ref P, ref N, ref hi));
            sc = new Scene();
            sc.regist(new Csgm(new Hyper(new Point(1, -1, 1), o, -225), Sphere(0, 35)), new Attri());
            Assert.Equal(0, sc.hit(new Ray(new Point(15, 0, 0), new Point(-0.6f, -0.8f, 0)), ref P, ref N, ref hi));
            // The nearest accepted point lies on the radius-35 sphere.
            Assert.Equal(35, Point.len(P), 3);
        }

        [Fact]
        public void GlassCsgmSphereMatchesGlassBall()
        {
            Attri glass = new Attri(Color.White, 0.5f, 0.5f, 0, 0.9f, 1.5f);
            Scene a = new Scene(), b = new Scene();
            a.regist(new Ball(o, 20), glass);
            b.regist(new Csgm(Sphere(0, 20)), glass);
            foreach (Scene sc in new[] { a, b })
                sc.regist(new Wall(new Point(0, 0, -50), new Point(0, 0, 1)), new Attri(Color.Green, 0.8f, 0, 0, 0, 0));
            // From its own surface point, Ball's near root 0 is within the margin, so the far
            // root, 20, is returned.
            Assert.Equal(20, new Ball(o, 10).hit(new Ray(new Point(0, 0, 10), new Point(0, 0, -1)), ref P, ref N));
            Point L0 = new Point(30, 60, 100);
            // A glass Ball and a glass Csgm sphere must shade the same ray identically.
            Assert.Equal(a.color(Down(8, 2), L0, 6), b.color(Down(8, 2), L0, 6));
        }
    }
}
