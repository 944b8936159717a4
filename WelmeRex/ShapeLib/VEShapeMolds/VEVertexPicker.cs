/*
 * Collects vertices that lie inside a pick rectangle. Setup stores the rectangle and empties the
 * results. Pick is then called per vertex together with the shape that owns it, because the vertex
 * position is resolved through that shape. judge_impl lets subclasses reject vertices that pass
 * the area test.
 */
using System.Collections.Generic;
using System.Drawing;
using WelmeRex.ShapeLib.VEShapeCommons;

namespace WelmeRex.ShapeLib.VEShapeMolds {
    //=====================================================================
    /// <summary>選択矩形の中の頂点を拾う</summary>
    public class VEVertexPicker {
        /// <summary>選択矩形（論理座標）</summary>
        protected Rectangle pick_area;
        protected List<IVEVertex> results = new List<IVEVertex>();

        //==================================================================================
        /// <summary>コンストラクタ</summary>
        public VEVertexPicker() {
        }
        /// <summary>拾った頂点（Pickの順）</summary>
        public List<IVEVertex> Results {
            get { return results; }
        }

        //==================================================================================
        /// <summary>選択矩形の設定（結果はクリアされる）</summary>
        public void Setup(Rectangle rectLP) {
            pick_area = rectLP;
            results.Clear();
        }
        /// <summary>頂点の位置が選択矩形（境界を含む）の中にあれば結果に加える</summary>
        public void Pick(IVEShape shp, IVEVertex vert) {
            Point pt = vert.GetPos(shp);
            // Rectangle.Right and Bottom are X+Width and Y+Height, so both far borders count as
            // inside: with area (0,0,10,10) a vertex at (10,10) is kept and one at (11,5) is
            // dropped.
            if(pt.X < pick_area.Left || pt.X > pick_area.Right || pt.Y < pick_area.Top || pt.Y > pick_area.Bottom)
                return;
            if(judge_impl(vert))
                results.Add(vert);
        }
        /// <summary>頂点を拾ってよいか</summary>
        protected virtual bool judge_impl(IVEVertex vert) {
            return true;
        }
    }
}
