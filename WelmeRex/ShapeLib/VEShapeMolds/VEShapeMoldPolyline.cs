/*
 * Holds a polyline's hit-test mold: the whole-path mold kept by the base class plus one widened
 * path per segment, which this object owns. SetMold replaces the segment copies, and DestroyMold
 * frees them together with the base mold.
 */
using System.Collections.Generic;
using System.Drawing.Drawing2D;

namespace WelmeRex.ShapeLib.VEShapeMolds {
    //=====================================================================
    /// <summary>線分ごとの領域も持つポリラインの型板</summary>
    public class VEShapeMoldPolyline : VEShapeMold {
        /// <summary>One widened path per segment, in point order.</summary>
        protected List<GraphicsPath> segment_paths = new List<GraphicsPath>();

        //==================================================================================
        /// <summary>コンストラクタ</summary>
        public VEShapeMoldPolyline() {
        }

        //==================================================================================
        /// <summary>型板の設定</summary>
        /// <remarks>PolylineSeparateGP disposes the segment paths right after, so copies are kept.</remarks>
        public void SetMold(GraphicsPath gp, List<GraphicsPath> gps) {
            SetMold(gp);
            // Earlier copies are disposed first, so a repeated SetMold neither leaks GDI+ paths
            // nor mixes old segments with new ones.
            disposeSegments();
            foreach(var seg in gps)
                segment_paths.Add((GraphicsPath)seg.Clone());
        }

        //==================================================================================
        /// <summary>破棄</summary>
        public override void DestroyMold() {
            base.DestroyMold();
            disposeSegments();
        }
        protected void disposeSegments() {
            foreach(var seg in segment_paths)
                seg.Dispose();
            // Clearing after disposal keeps disposed paths out of the list, so a second call finds
            // nothing to dispose.
            segment_paths.Clear();
        }
    }
}
