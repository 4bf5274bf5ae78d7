/*
 * Renders the real scene and checks the image size and that pixels at row 30 differ from lower
 * ones in three columns.
 */
using System.Drawing;
using Xunit;

namespace 座標変換3D
{
    public class Form1Tests
    {
        [Fact]
        public void ShowsTheScene()
        {
            Bitmap bmp = (Bitmap)new Form1().BackgroundImage;
            Assert.Equal(new Size(400, 300), bmp.Size);
            foreach (int[] p in new[] { new[] { 73, 186 }, new[] { 337, 203 }, new[] { 200, 170 } })
                Assert.NotEqual(bmp.GetPixel(p[0], 30), bmp.GetPixel(p[0], p[1]));
            // The pixel at (178,248) must have under half the red of (200,290).
            Assert.True(bmp.GetPixel(178, 248).R * 2 < bmp.GetPixel(200, 290).R);
        }
    }
}
