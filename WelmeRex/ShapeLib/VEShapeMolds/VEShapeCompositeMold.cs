/*
 * Combines child areas, stored by string key, into a single area. The bounding rectangle is the
 * union of the children's rectangles, and a selection hits when any child hits.
 */
using System.Collections.Generic;
using System.Drawing;

namespace WelmeRex.ShapeLib.VEShapeMolds {
    //=====================================================================
    /// <summary>図形の型板（エッジIDごとの型板の集まり）</summary>
    public class VEShapeCompositeMold : TVEShapeCompositeMold<string, IVEShapeMold> {
        //==================================================================================
        /// <summary>コンストラクタ</summary>
        public VEShapeCompositeMold() {
            // The dictionary starts empty. With no children, RectArea is Rectangle.Empty and IsHit
            // returns false.
            mold_children = new Dictionary<string, IVEShapeMold>();
        }

        /// <summary>外接矩形（子の型板の外接矩形の和）</summary>
        public override Rectangle RectArea {
            get {
                // The union starts from the first child, since a union with Rectangle.Empty would
                // stretch the area to (0,0).
                Rectangle? area = null;
                foreach(var mold in mold_children.Values)
                    area = area.HasValue ? Rectangle.Union(area.Value, mold.RectArea) : mold.RectArea;
                return area ?? Rectangle.Empty;
            }
        }

        /// <summary>いずれかの子の型板にかかるか</summary>
        public override bool IsHit(Rectangle rectLP) {
            // Children are tried in dictionary order, and the loop stops at the first hit.
            foreach(var mold in mold_children.Values) {
                if(mold.IsHit(rectLP))
                    return true;
            }
            return false;
        }
    }
}
