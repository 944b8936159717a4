/*
 * Builds a composite hit-test mold for a shape. It asks one edge mold creator for a child mold per
 * edge and stores each child under the edge's string Uid. The edge creator is made in the
 * constructor and exposed so callers can reach it.
 */
using WelmeRex.StdLib.UniqueIDs;
using WelmeRex.ShapeLib.VEShapeCommons;

namespace WelmeRex.ShapeLib.VEShapeMolds {
    //=====================================================================
    /// <summary>図形の型板生成</summary>
    public class VEShapeMoldCreator {
        /// <summary>エッジ形状の雛型生成</summary>
        protected VEEdgeMoldCreator em_creator;

        //==================================================================================
        /// <summary>コンストラクタ</summary>
        public VEShapeMoldCreator() {
            em_creator = new VEEdgeMoldCreator();
        }
        /// <summary>エッジ形状の雛型生成</summary>
        public VEEdgeMoldCreator EdgeMoldCreator {
            get { return em_creator; }
        }

        //==================================================================================
        /// <summary>図形の型板を生成する（エッジごとに子の型板、キーはエッジID）</summary>
        public virtual IVEShapeMold CreateMold(IVEShape shp) {
            var mold = new VEShapeCompositeMold();
            shp.Edges.ForEach(edge => {
                // Edge kinds the edge creator does not know give no mold and are left out.
                IVEShapeMold m = em_creator.CreateMold(shp, edge);
                // The edge is cast to IUid<string> to get its key, so an edge that does not
                // implement that interface makes the explicit cast throw InvalidCastException.
                if(m != null)
                    mold.MoldChildren.Add(((IUid<string>)edge).Uid, m);
            });
            return mold;
        }
    }
}
