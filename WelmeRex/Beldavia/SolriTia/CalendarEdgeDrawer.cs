/*
 * Draws a calendar edge inside the rectangle spanned by its first two normalized points. The pen
 * and fill brush chosen by the edge drawer are passed on to the calendar drawer.
 */
using DrawRectangle = System.Drawing.Rectangle;
using WelmeRex.CalendarLib.Forms.Drawers;
using WelmeRex.DrawUtil.DrawUtils;
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.ShapeLib.VEShapeDraws;
using System.Drawing;

namespace WelmeRex.Beldavia.SolriTia
{
		/// <summary>
		/// カレンダーに対する描画
		/// </summary>
		public static class CalendarEdgeDrawer
		{
				/// <summary>
				/// 描画パターン別の描画
				/// </summary>
				/// <param name="drawer"></param>
				/// <param name="shp"></param>
				/// <param name="edge"></param>
				public static void Draw(VEEdgeDrawer drawer, IVEShape shp, IVEEdge edge)
				{
						var basePoints = LineChecker.NormalizeLines(edge.GetPointArray());
						// An edge that normalizes to a single point is drawn as a point instead of
						// a calendar.
						if (basePoints.Length < 2)
						{
								drawer.DrawPoint(shp, edge, basePoints[0]);
								return;
						}

						if (!drawer.IsVisible(shp, edge))
								return;
						var rect = RectUtil.Point2Rect(basePoints[0], basePoints[1]);
						var beldaviaEdge = edge as BeldaviaEdgeCalendar;
						if (beldaviaEdge is null)
								return;
						// The pen or brush stays null when frame or fill is off for this edge.
						var pen = drawer.IsDrawFrame(edge) ? drawer.GetPen(shp, edge) : null;
						var fillBrush = drawer.IsFill(edge) ? drawer.GetBrush(shp, edge) : null;
						var calendarDrawer = new CalendarDrawer();
						calendarDrawer.Draw(drawer.RefGraphics, rect, beldaviaEdge.GenerateData, beldaviaEdge.DrawData, pen, fillBrush);
				}
		}
}
