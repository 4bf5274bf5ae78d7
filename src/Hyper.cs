using System;



using System.Windows.Forms;

using System.Drawing;



namespace 座標変換3D

{
	public class Hyper : Point

	{

		/// <summary>

		/// 交点がない場合は、交点に達するまでの距離に、この値が返される

		/// </summary>

		const float 交点なし = 1.0E8f;



		public Point S1, S2;

		public float S0;

		public Hyper(Point s2, Point s1, float s0) { this.S2 = s2; this.S1 = s1; this.S0 = s0; }

		public float hit(Ray VR, ref Point P, ref Point N)

		{

			var o = VR.o;

			var d = VR.d;



			var M = scale(this.S2);

			var t1 = M * d;

			var A = (t1 * o + 0.5f * S1 * d) * (t1 * o + 0.5f * S1 * d) - (t1 * d) * (M * o * o + S1 * o + S0);

			// A negative discriminant means the ray misses the surface.
			if (A < 0) return 交点なし;



			var t = (float)(Math.Sqrt(A) / Math.Abs(t1 * d));

			// d1 is the nearer root of the quadratic (t1·d)s² + 2(t1·o + S1·d/2)s + (M·o·o + S1·o
			// + S0) = 0; t is half the gap between the two roots.
			var d1 = -(t1 * o + 0.5f * S1 * d) / (t1 * d) - t;

			P = VR.o + d1 * VR.d;

			// Adding 2t moves to the farther root, used when the near one is within Scene's 0.5
			// margin (a refracted ray's own start point), behind the eye or outside the ±120 cube.
			if (d1 <= 0.5f || P.X < -120 || 120 < P.X || P.Y < -120 || 120 < P.Y || P.Z < -120 || 120 < P.Z) d1 += 2 * t; //視線の先にぶつからないならほかの交点を調べる

			P = VR.o + d1 * VR.d;

			if (d1 < 0 || P.X < -120 || 120 < P.X || P.Y < -120 || 120 < P.Y || P.Z < -120 || 120 < P.Z) return 交点なし;///逆側の交点も視線の先にぶつからない



			// The normal is the gradient 2MP + S1 of the quadric.
			N = unit(2 * scale(this.S2) * P + this.S1);

			return d1;

		}



		public static TMatrix scale(float scale_x, float scale_y, float scale_z)

		{

			//座標をそれぞれ拡大率倍した座標にするための行列を作る

			TMatrix S = new TMatrix();



			S.t[0, 0] = scale_x; //x軸の拡大率

			S.t[1, 1] = scale_y; //y軸の拡大率

			S.t[2, 2] = scale_z; //z軸の拡大率



			return S;

		}

		public static TMatrix scale(Point P) { return scale(P.X, P.Y, P.Z); }

		public static TMatrix scale(float S) { return scale(S, S, S); }



	}

}
