using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace WelmeRex.ShapeLib.VEShapeMolds {
    //=====================================================================
    /// <summary>GraphicsPathによる図形の型板</summary>
    public class VEShapeMold : IVEShapeMold, IDisposable {
        /// <summary>
        /// Flattened copy of the path given to SetMold. Its filled area (by the path's fill mode,
        /// every figure taken as closed, as GDI+ fills it) is the area that hits.
        /// </summary>
        protected GraphicsPath mold_path;
        protected Rectangle rect_area = Rectangle.Empty;

        //==================================================================================
        /// <summary>コンストラクタ</summary>
        public VEShapeMold() {
        }
        /// <summary>外接矩形（論理座標）</summary>
        public virtual Rectangle RectArea {
            get { return rect_area; }
        }

        //==================================================================================
        /// <summary>型板の設定</summary>
        /// <remarks>The callers dispose gp right after, so a copy is kept.</remarks>
        public void SetMold(GraphicsPath gp) {
            if(mold_path != null)
                mold_path.Dispose();
            mold_path = (GraphicsPath)gp.Clone();
            if(mold_path.PointCount > 0)
                mold_path.Flatten();
            // The bounds are rounded outward, so the rectangle covers the whole area.
            RectangleF rf = mold_path.GetBounds();
            rect_area = Rectangle.FromLTRB((int)Math.Floor(rf.Left), (int)Math.Floor(rf.Top),
                    (int)Math.Ceiling(rf.Right), (int)Math.Ceiling(rf.Bottom));
        }

        //==================================================================================
        /// <summary>選択矩形（論理座標、境界を含む）が型板の領域にかかるか</summary>
        public virtual bool IsHit(Rectangle rectLP) {
            if(mold_path == null || mold_path.PointCount == 0)
                return false;
            if(rectLP.Left > rect_area.Right || rect_area.Left > rectLP.Right ||
                    rectLP.Top > rect_area.Bottom || rect_area.Top > rectLP.Bottom)
                return false;
            // The rectangle hits when an outline segment touches it. Otherwise it lies wholly
            // inside or wholly outside the area, and its corner tells which.
            PointF[] pts = mold_path.PathPoints;
            byte[] types = mold_path.PathTypes;
            float x = rectLP.Left, y = rectLP.Top;
            int winding = 0, crossings = 0;
            for(int s = 0, e; s < pts.Length; s = e + 1) {
                // A figure runs from its start point up to the point before the next start.
                for(e = s; e + 1 < pts.Length &&
                        (types[e + 1] & (byte)PathPointType.PathTypeMask) != (byte)PathPointType.Start; e++)
                    ;
                for(int k = s; k <= e; k++) {
                    PointF a = pts[k];
                    PointF b = pts[(k == e) ? s : k + 1];
                    if(SegmentTouches(a, b, rectLP))
                        return true;
                    // Crossings of the ray from the corner to the right; upward edges count +1,
                    // downward -1.
                    float side = (b.X - a.X) * (y - a.Y) - (x - a.X) * (b.Y - a.Y);
                    if(a.Y <= y) {
                        if(b.Y > y && side > 0) { winding++; crossings++; }
                    } else if(b.Y <= y && side < 0) {
                        winding--; crossings++;
                    }
                }
            }
            if(mold_path.FillMode == FillMode.Winding)
                return (winding != 0);
            return ((crossings % 2) != 0);
        }

        /// <summary>線分が矩形（境界を含む）にかかるか</summary>
        protected static bool SegmentTouches(PointF a, PointF b, Rectangle r) {
            // Liang-Barsky: the part a + t(b - a), 0 <= t <= 1, inside each side is narrowed down.
            double t0 = 0, t1 = 1;
            double dx = b.X - a.X, dy = b.Y - a.Y;
            double[] p = { -dx, dx, -dy, dy };
            double[] q = { a.X - r.Left, r.Right - a.X, a.Y - r.Top, r.Bottom - a.Y };
            for(int i = 0; i < 4; i++) {
                if(p[i] == 0) {
                    if(q[i] < 0)
                        return false;
                    continue;
                }
                double t = q[i] / p[i];
                if(p[i] < 0) {
                    if(t > t1) return false;
                    if(t > t0) t0 = t;
                } else {
                    if(t < t0) return false;
                    if(t < t1) t1 = t;
                }
            }
            return true;
        }

        //==================================================================================
        /// <summary>破棄</summary>
        public virtual void DestroyMold() {
            if(mold_path != null) {
                mold_path.Dispose();
                mold_path = null;
            }
            rect_area = Rectangle.Empty;
        }
        public void Dispose() {
            DestroyMold();
        }
    }
}
