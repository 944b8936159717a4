/*
 * Turns a special-line edge into a shape mold. CreateMold reads the edge's points, normalizes
 * them, and picks a builder by the edge's special line type. Each builder asks the edge's
 * SpecialLineParam for lists of top points and joins every list into one GraphicsPath, as curves
 * or as straight segments. It then widens that path with the edge's pen and splits the normalized
 * points into polylines with the same pen. The moldCreator gets both the widened path and those
 * polylines; edges of any other class get a point mold at their first point.
 */
using WelmeRex.Beldavia.SolriTia;
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.ShapeLib.VEShapeDraws;
using WelmeRex.ShapeLib.VEShapeMolds;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;


namespace WelmeRex.Beldavia.SolriTia {
	/// <summary>
	/// Creates a mold object for special edges.
	/// </summary>
	public static class SpecialLinesEdgeMoldCreator {
		/// <summary>
		/// '特殊線' の型、または形状を作る。
		/// </summary>
		/// <param name="moldCreator"></param>
		/// <param name="shp"></param>
		/// <param name="edge"></param>
		/// <returns></returns>
		public static IVEShapeMold CreateMold(VEEdgeMoldCreator moldCreator, IVEShape shp, IVEEdge edge) {
			var pts			= edge.GetPointArray();
			// The normalized points, not the raw ones, go to every builder, both for computing
			// tops and for the separate polylines.
			var normalizeds	= DrawUtil.DrawUtils.LineChecker.NormalizeLines(pts);

			var beldaviaEdge = edge as BeldaviaEdgeSpecialLines;
			if (beldaviaEdge == null) {
				// A plain edge falls back to a point mold at the first raw point, so here pts
				// needs at least one point or the indexer throws.
				return moldCreator.CreateMoldPoint(shp, edge, pts[0]);
			}

			switch (beldaviaEdge.SpecialLineParam.SpecialLineType) {
			case BeldaviaShapeConst.SpecialLineTypes.Wave:
				return CreateMoldWaveLines(moldCreator, edge, normalizeds, beldaviaEdge);
			case BeldaviaShapeConst.SpecialLineTypes.Coil:
				return CreateMoldCoilLines(moldCreator, edge, normalizeds, beldaviaEdge);
			case BeldaviaShapeConst.SpecialLineTypes.Zigzag:
				return CreateMoldZigzagLines(moldCreator, edge, normalizeds, beldaviaEdge);
			case BeldaviaShapeConst.SpecialLineTypes.Pulse:
				return CreateMoldPulseLines(moldCreator, edge, normalizeds, beldaviaEdge);
			case BeldaviaShapeConst.SpecialLineTypes.Cross:
				return CreateMoldCrossLines(moldCreator, edge, normalizeds, beldaviaEdge);
			// Any other type value is built as cross lines, the same as Cross.
			default:
				return CreateMoldCrossLines(moldCreator, edge, normalizeds, beldaviaEdge);
			}
		}

		/// <summary>
		/// 特殊線 "SpecialLineTypes.Wave" の型、形状をつくる。
		/// </summary>
		/// <param name="moldCreator"></param>
		/// <param name="edge"></param>
		/// <param name="pts"></param>
		/// <param name="specialEdge"></param>
		/// <returns></returns>
		private static IVEShapeMold CreateMoldWaveLines(VEEdgeMoldCreator moldCreator, IVEEdge edge, Point[] pts, BeldaviaEdgeSpecialLines specialEdge) {
			// Each inner list of tops becomes its own curve figure within the one path.
			var wavePoints = specialEdge.SpecialLineParam.GetWaveTops(pts);

			using (var gpath = new GraphicsPath(FillMode.Winding)) {
				foreach(var wavesPoints in wavePoints) {
					// GraphicsPath#AddCurve では、曲線の原点? (先頭に近い位置) になる点と最後の原点の付近になる点が異なっている。
					// @See #GetWaveTops
					gpath.AddCurve(wavesPoints.ToArray());
				}
				var pen = moldCreator.GetPen(edge);
				// Widen replaces the centerline with the outline the pen would paint, so the mold
				// covers the stroke's full width rather than a zero-width line.
				gpath.Widen(pen);

				// The polylines come from the normalized edge points, not from the tops, and both
				// the path and the polylines are disposed as soon as CreateMold returns.
				using (var polys = new ShapeLib.VEShapeMolds.PolylineSeparateGP()) {
					polys.Create(pts, pen);
					return moldCreator.CreateMold(gpath, polys.GPList);
				}
			}
		}

		/// <summary>
		/// 特殊線 "SpecialLineTypes.Coil" の型、形状をつくる。
		/// </summary>
		/// <param name="moldCreator"></param>
		/// <param name="edge"></param>
		/// <param name="pts"></param>
		/// <param name="specialEdge"></param>
		/// <returns></returns>
		private static IVEShapeMold CreateMoldCoilLines(VEEdgeMoldCreator moldCreator, IVEEdge edge, Point[] pts, BeldaviaEdgeSpecialLines specialEdge) {
			// Same flow as the wave builder, with tops taken from GetCoilTops instead.
			var coilPoints = specialEdge.SpecialLineParam.GetCoilTops(pts);

			using (var gpath = new GraphicsPath(FillMode.Winding)) {
				foreach(var coilPts in coilPoints) {
					// GraphicsPath#AddCurve では、曲線の原点になる先頭の点と
					// 最後の原点付近になる点が異なっている。
					// @See #GetCoilTops
					gpath.AddCurve(coilPts.ToArray());
				}
				var pen = moldCreator.GetPen(edge);
				gpath.Widen(pen);

				using (var polys = new ShapeLib.VEShapeMolds.PolylineSeparateGP()) {
					polys.Create(pts, pen);
					return moldCreator.CreateMold(gpath, polys.GPList);
				}
			}
		}

		/// <summary>
		/// ジグザグ形状(折れ線)の形状。
		/// </summary>
		/// <param name="moldCreator"></param>
		/// <param name="edge"></param>
		/// <param name="pts"></param>
		/// <param name="specialEdge"></param>
		/// <returns></returns>
		private static IVEShapeMold CreateMoldZigzagLines(VEEdgeMoldCreator moldCreator, IVEEdge edge, Point[] pts, BeldaviaEdgeSpecialLines specialEdge) {
			// Zigzag reuses the wave tops but joins them with AddLines instead of AddCurve, giving
			// a sharp-cornered version of the same wave.
			var zigzagTopsPointsLines = specialEdge.SpecialLineParam.GetWaveTops(pts);

			using (var gpath = new GraphicsPath(FillMode.Winding)) {
				foreach (var tops in zigzagTopsPointsLines) {
					gpath.AddLines(tops.ToArray());
				}
				var pen = moldCreator.GetPen(edge);
				gpath.Widen(pen);

				using (var polys = new ShapeLib.VEShapeMolds.PolylineSeparateGP()) {
					polys.Create(pts, pen);
					return moldCreator.CreateMold(gpath, polys.GPList);
				}
			}
		}

		/// <summary>
		/// パルス形状(折れ線)の形状。
		/// </summary>
		/// <param name="moldCreator"></param>
		/// <param name="edge"></param>
		/// <param name="pts"></param>
		/// <param name="specialEdge"></param>
		/// <returns></returns>
		private static IVEShapeMold CreateMoldPulseLines(VEEdgeMoldCreator moldCreator, IVEEdge edge, Point[] pts, BeldaviaEdgeSpecialLines specialEdge) {
			// Pulse tops are joined with straight segments, one open figure per list.
			var pulseTopsPointsLines = specialEdge.SpecialLineParam.GetPulseTops(pts);

			using (var gpath = new GraphicsPath(FillMode.Winding)) {
				foreach (var tops in pulseTopsPointsLines) {
					gpath.AddLines(tops.ToArray());
				}
				var pen = moldCreator.GetPen(edge);
				gpath.Widen(pen);

				using (var polys = new ShapeLib.VEShapeMolds.PolylineSeparateGP()) {
					polys.Create(pts, pen);
					return moldCreator.CreateMold(gpath, polys.GPList);
				}
			}
		}

		/// <summary>
		/// "交差" 線の形状を作る。
		/// </summary>
		/// <param name="moldCreator"></param>
		/// <param name="edge"></param>
		/// <param name="pts"></param>
		/// <param name="specialEdge"></param>
		/// <returns></returns>
		private static IVEShapeMold CreateMoldCrossLines(VEEdgeMoldCreator moldCreator, IVEEdge edge, Point[] pts, BeldaviaEdgeSpecialLines specialEdge) {
			var crossLinesTops = specialEdge.SpecialLineParam.GetCrossTops(pts);

			using (var gpath = new GraphicsPath(FillMode.Winding)) {
				foreach (var tops in crossLinesTops) {
					// Each tops list yields one line from its first to its last point, then its
					// inner points paired up as separate segments.
					Point p1	= tops[0];
					Point p2	= tops.Last();
					gpath.AddLine(p1, p2);

					// なにもなければ、先頭と末尾の 2 ポイントだけ。
					if (tops.Count > 3) {
						// Pairs (1,2), (3,4) and so on up to the second-to-last point; e.g. 6
						// points give segments 0-5, 1-2 and 3-4, while 4 points give 0-3 and 1-2.
						for(int i = 1; i < tops.Count - 1; i += 2) {
							Point p3 = tops[i];
							Point p4 = tops[i + 1];
							gpath.AddLine(p3, p4);
						}
					}
				}
				var pen = moldCreator.GetPen(edge);
				gpath.Widen(pen);

				using (var polys = new ShapeLib.VEShapeMolds.PolylineSeparateGP()) {
					polys.Create(pts, pen);
					return moldCreator.CreateMold(gpath, polys.GPList);
				}
			}
		}

	}
}
