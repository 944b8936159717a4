/*
 * Draws a special-line edge by turning its normalized points into vertex lists through the edge's
 * SpecialLineParameter and stroking them with the drawer's pen. Draw returns early for invisible
 * edges and for other edge types, then switches on the line type to one of five helpers. Wave and
 * zigzag share the same vertices and differ only in curved versus straight strokes.
 */
using WelmeRex.DrawUtil.DrawUtils;
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.ShapeLib.VEShapeDraws;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace WelmeRex.Beldavia.SolriTia {
    /// <summary> BeldaviaEdgeSpecialLinesのアウトプット担当する描画オブジェクト </summary>
    public static class SpecialLinesEdgeDrawer {
        /// <summary> BeldaviaEdgeSpecialLinesの特殊線を描画する(ドロワー側) </summary>
        public static void Draw(VEEdgeDrawer drawer, IVEShape shp, IVEEdge edge) {
            // Points are normalized before the visibility check, and this array is what the
            // Get…Tops methods receive and normalize again.
            var pts = LineChecker.NormalizeLines(edge.GetPointArray());

            if (!drawer.IsVisible(shp, edge)) {
                return;
            }

            // Only BeldaviaEdgeSpecialLines carries line parameters; any other edge type is
            // silently skipped.
            if (!(edge is BeldaviaEdgeSpecialLines specialEdge)) {
                //だめだめ。
                return;
            }

            // A type with no case falls to default and nothing is drawn.
            switch (specialEdge.SpecialLineParam.SpecialLineType) {
                case BeldaviaShapeConst.SpecialLineTypes.Wave:
                    DrawWaveLines(drawer, shp, edge, pts, specialEdge);
                    break;
                case BeldaviaShapeConst.SpecialLineTypes.Coil:
                    DrawCoilLines(drawer, shp, edge, pts, specialEdge);
                    break;
                case BeldaviaShapeConst.SpecialLineTypes.Zigzag:
                    DrawZigzagLines(drawer, shp, edge, pts, specialEdge);
                    break;
                case BeldaviaShapeConst.SpecialLineTypes.Pulse:
                    DrawPulseLines(drawer, shp, edge, pts, specialEdge);
                    break;
                case BeldaviaShapeConst.SpecialLineTypes.Cross:
                    DrawCrossLines(drawer, shp, edge, pts, specialEdge);
                    break;
                default:
                    //来るならインチキ
                    break;
            }
        }

        /// <summary> 波線 </summary>
        private static void DrawWaveLines(VEEdgeDrawer drawer, IVEShape shp, IVEEdge edge, Point[] pts, BeldaviaEdgeSpecialLines specialEdge) {
            List<List<Point>> wvlst = specialEdge.SpecialLineParam.GetWaveTops(pts);
            var pen = drawer.GetPen(shp, edge);
            foreach (var wv in wvlst) {
                // DrawCurve passes a smooth curve through the wave peaks; a two-point list from a
                // short segment comes out as a straight line.
                drawer.RefGraphics.DrawCurve(pen, wv.ToArray());
            }
        }

        /// <summary> コイル線 </summary>
        private static void DrawCoilLines(VEEdgeDrawer drawer, IVEShape shp, IVEEdge edge, Point[] pts, BeldaviaEdgeSpecialLines specialEdge) {
            List<List<Point>> wvlst = specialEdge.SpecialLineParam.GetCoilTops(pts);
            var pen = drawer.GetPen(shp, edge);
            foreach (var wv in wvlst) {
                // Coil lists contain vertices that step backward along the segment, which a curve
                // through them turns into loops.
                drawer.RefGraphics.DrawCurve(pen, wv.ToArray());
            }
        }

        /// <summary> ジグザグ線 </summary>
        private static void DrawZigzagLines(VEEdgeDrawer drawer, IVEShape shp, IVEEdge edge, Point[] pts, BeldaviaEdgeSpecialLines specialEdge) {
            List<List<Point>> wvlst = specialEdge.SpecialLineParam.GetWaveTops(pts);
            var pen = drawer.GetPen(shp, edge);
            foreach (var wv in wvlst) {
                // Straight strokes through the same peaks as the wave give the zigzag.
                drawer.RefGraphics.DrawLines(pen, wv.ToArray());
            }
        }

        /// <summary> パルス線 </summary>
        private static void DrawPulseLines(VEEdgeDrawer drawer, IVEShape shp, IVEEdge edge, Point[] pts, BeldaviaEdgeSpecialLines specialEdge) {
            var wvlst = specialEdge.SpecialLineParam.GetPulseTops(pts);
            var pen = drawer.GetPen(shp, edge);
            foreach (var wv in wvlst) {
                drawer.RefGraphics.DrawLines(pen, wv.ToArray());
            }
        }

        /// <summary> 寸違い切断線 </summary>
        private static void DrawCrossLines(VEEdgeDrawer drawer, IVEShape shp, IVEEdge edge, Point[] pts, BeldaviaEdgeSpecialLines specialEdge) {

            var wvlst = specialEdge.SpecialLineParam.GetCrossTops(pts);
            var pen = drawer.GetPen(shp, edge);
            foreach (var wv in wvlst) {
                // The first and last entries are the segment's sp and ep, drawn as the baseline.
                var sp = wv.First();
                var ep = wv.Last();
                drawer.RefGraphics.DrawLine(pen, sp, ep);
                // Short or undirected segments return only two points, so only the baseline is
                // drawn; otherwise the entries after the first form tick pairs, e.g. three ticks
                // give eight entries and pairs 1–2, 3–4 and 5–6.
                if (wv.Count > 3) {
                    for (int i = 1; i < wv.Count - 1; i += 2) {
                        var s2 = wv[i];
                        var e2 = wv[i + 1];
                        drawer.RefGraphics.DrawLine(pen, s2, e2);
                    }
                }
            }
        }
    }//c;
}
