/*
 * Builds the hit-test mold of a calendar edge as the filled rectangle spanned by its first two
 * normalized points. This matches the area where the calendar is drawn.
 */
using System.Drawing.Drawing2D;
using DrawRectangle = System.Drawing.Rectangle;
using WelmeRex.DrawUtil.DrawUtils;
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.ShapeLib.VEShapeMolds;

namespace WelmeRex.Beldavia.SolriTia
{
		/// <summary>
		/// カレンダーの当たり判定型板
		/// </summary>
		public static class CalendarEdgeMoldCreator
		{
				/// <summary>
				/// 型板の作成
				/// </summary>
				/// <param name="moldCreator"></param>
				/// <param name="shp"></param>
				/// <param name="edge"></param>
				/// <returns></returns>
				public static IVEShapeMold CreateMold(VEEdgeMoldCreator moldCreator, IVEShape shp, IVEEdge edge)
				{
						var basePoints = LineChecker.NormalizeLines(edge.GetPointArray());
						if (basePoints.Length < 2)
						{
								// A single-point edge gets a point mold, as in drawing.
								return moldCreator.CreateMoldPoint(shp, edge, basePoints[0]);
						}
						// With a single rectangle in the path, its whole interior counts as inside
						// the mold.
						using (var pathWork = new GraphicsPath(FillMode.Winding))
						{
								// 矩形描画仕様のため、手動作成を行う
								var rect = RectUtil.Point2Rect(basePoints[0], basePoints[1]);
								pathWork.AddRectangle(rect);
								return moldCreator.CreateMold(pathWork);
						}
				}
		}
}
