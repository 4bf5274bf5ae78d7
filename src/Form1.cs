/*
 * Builds a scene and ray-traces it into a 400×300 bitmap once, at construction, then shows the
 * bitmap as the background. The scene has a floor, a back wall, a mirror ball, a glass ball of
 * index 1.5 and a crimson Csgm solid.
 */
using System.Drawing;
using System.Windows.Forms;

namespace 座標変換3D
{
    public class Form1 : Form
    {
        public Form1()
        {
            Scene sc = new Scene(Color.SkyBlue);
            sc.regist(new Wall(new Point(0, -40, 0), new Point(0, 1, 0)), new Attri(Color.Wheat, 0.8f, 0, 0, 0, 0));
            sc.regist(new Wall(new Point(0, 0, -100), new Point(0, 0, 1)), new Attri(Color.SteelBlue, 0.8f, 0, 0, 0, 0));
            sc.regist(new Ball(new Point(-70, -10, -20), 30), new Attri(Color.Gray, 0.2f, 0.8f, 0.8f, 0, 0));
            sc.regist(new Ball(new Point(65, -15, 10), 25), new Attri(Color.Gray, 0.1f, 0.8f, 0, 0.9f, 1.5f));
            // These are x²−y²+z²−225 and a sphere of radius 35 at the origin. The bounding ball of
            // radius 36 encloses the sphere.
            sc.regist(new Csgm(new Hyper(new Point(1, -1, 1), new Point(0, 0, 0), -225),
                               new Hyper(new Point(1, 1, 1), new Point(0, 0, 0), -1225)),
                      new Attri(Color.Crimson, 0.7f, 0.8f, 0, 0, 0), new Ball(new Point(0, 0, 0), 36));
            Point e = new Point(0, 10, 200), L0 = new Point(100, 150, 150);
            Bitmap bmp = new Bitmap(400, 300);
            for (int y = 0; y < bmp.Height; y++)
                for (int x = 0; x < bmp.Width; x++)
                    bmp.SetPixel(x, y, sc.color(new Ray(e, Point.unit(new Point(x - 200, 150 - y, -400))), L0, 6));
            BackgroundImage = bmp;
            ClientSize = bmp.Size;
            Text = "座標変換3D";
        }
    }
}
