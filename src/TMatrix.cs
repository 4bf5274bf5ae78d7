namespace 座標変換3D
{
    /// <summary>
    /// TMatrix is a 3×3 matrix. Multiplying by a Point gives each row's dot product with it, and a
    /// scalar product builds a new matrix, leaving m unchanged.
    /// </summary>
    public class TMatrix
    {
        public float[,] t = new float[3, 3];

        public static Point operator *(TMatrix m, Point p)
        {
            float[,] t = m.t;
            return new Point(t[0, 0] * p.X + t[0, 1] * p.Y + t[0, 2] * p.Z,
                             t[1, 0] * p.X + t[1, 1] * p.Y + t[1, 2] * p.Z,
                             t[2, 0] * p.X + t[2, 1] * p.Y + t[2, 2] * p.Z);
        }

        public static TMatrix operator *(float k, TMatrix m)
        {
            TMatrix s = new TMatrix();
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    s.t[i, j] = k * m.t[i, j];
            return s;
        }
    }
}
