/*
 * Obj holds one registered shape plus its Attri. type, taken from Scene's constants, says which of
 * w, b or cs is set.
 */
namespace 座標変換3D
{
    public class Obj
    {
        public int type;
        public Wall w;
        public Ball b;
        public Csgm cs;
        public Attri att;

        public Obj(Wall w, Attri att)
        {
            type = Scene.WALL; this.w = w; this.att = att;
        }

        public Obj(Ball b, Attri att)
        {
            type = Scene.BALL; this.b = b; this.att = att;
        }

        public Obj(Csgm cs, Attri att)
        {
            type = Scene.CSGM; this.cs = cs; this.att = att;
        }
    }
}
