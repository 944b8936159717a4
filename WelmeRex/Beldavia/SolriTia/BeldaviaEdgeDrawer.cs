/*
 * Draws the Beldavia edge kinds by switching on the edge's feature key. PDF rectangles, star
 * polygons and gears are drawn by methods here, special lines and calendars go to their own static
 * drawers, and any other key falls back to VEEdgeDrawer. The star and gear routines check
 * visibility, cast the edge to its concrete class and draw nothing if the cast fails. Fill is
 * painted before the frame, so the outline stays on top. The Graphics, GDI pool and default size
 * set by CreateDefault are shared by every routine through the base class properties.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using WelmeRex.ShapeLib.VEShapeDraws;
using WelmeRex.ShapeLib.VEShapes;
using WelmeRex.DrawUtil.DrawFW;
using WelmeRex.DrawUtil.DrawUtils;

using ID=WelmeRex.ShapeLib.VEShapeDraws;
using IE=WelmeRex.ShapeLib.VEShapeEdits;
using ISC=WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.CalendarLib.Data;
using WelmeRex.CalendarLib.Forms.Data;
using WelmeRex.CalendarLib.Forms;

namespace WelmeRex.Beldavia.SolriTia
{
	/// <summary>
	/// Edge描画クラス
	/// 領域Edgeの描画に使う。
	/// </summary>
	public class BeldaviaEdgeDrawer : VEEdgeDrawer
	{
		#region Constructor
		public BeldaviaEdgeDrawer()
		{
		}

		/// <summary>
		/// Every routine draws through RefGraphics and takes pens and brushes from EdgeGdis, so a
		/// drawer needs these set, as this factory does, before Draw is called.
		/// </summary>
		static public BeldaviaEdgeDrawer CreateDefault(Graphics g, IPoolGdis pool, Int32 arg_def_size)
		{
			BeldaviaEdgeDrawer drw = new BeldaviaEdgeDrawer()
			{
				RefGraphics = g,
				DefaultSize = arg_def_size,
				RefPool = pool,
				EdgeGdis = VEEdgeGdis.CreateDefault(),
			};
			return drw;
		}
		#endregion

		/// <summary>
		/// The switch chooses one routine per key. A key with no case here is drawn by base.Draw as
		/// an ordinary edge.
		/// </summary>
		public override void Draw(ISC.IVEShape shp, ISC.IVEEdge edge)
		{
			switch (edge.EdgeFeat)
			{
				case (int)BeldaviaShapeConst.ExtEdgeTypes.PdfRC:
					{
						DrawPdfRectRC(shp, edge);
					}
					break;

				case (int)BeldaviaShapeConst.ExtEdgeTypes.StarPolygon:
					{
						DrawStarPolygon(shp, edge);
					}
					break;

				case (int)BeldaviaShapeConst.ExtEdgeTypes.Gear:
					{
						DrawGear(shp, edge);
					}
					break;

				case (int)BeldaviaShapeConst.ExtEdgeTypes.SpecialLines:
					{
						SpecialLinesEdgeDrawer.Draw(this, shp, edge);
					}
					break;

				case (int)BeldaviaShapeConst.ExtEdgeTypes.Calendar:
					{
						CalendarEdgeDrawer.Draw(this, shp, edge);
					}
					break;

				default:
					{
						base.Draw(shp, edge);
					}
					break;
			}
		}

		/// <summary>
		/// Pdf矩形を描画する。Cornerランピングあり。対角二点から矩形を描く。図形は対辺の無い角二つ
		/// </summary>
		/// <param name="shp"></param>
		/// <param name="edge"></param>
		public void DrawPdfRectRC(ISC.IVEShape shp, ISC.IVEEdge edge)
		{
			// NormalizeLines reduces the stored points. With fewer than two left, the edge is
			// drawn as a single point, because the rectangle needs two opposite corners.
			var pt = LineChecker.NormalizeLines(edge.GetPointArray());
			if (pt.Length < 2)
			{
				this.DrawPoint(shp, edge, pt[0]);
				return;
			}

			if (!IsVisible(shp, edge)) return;

			var rc = RectUtil.Point2Rect(pt[0], pt[1]);

			// The base routine draws the frame and fill first, so the PDF page rendered below ends
			// up on top of them.
			base.drawRect(shp, edge, rc);

			//Pdf独自描画
			BeldaviaEdgePdf pdf = edge as BeldaviaEdgePdf;
			// Edges with key 106 that are not BeldaviaEdgePdf, or hold no PDF (saved without one),
			// get the plain rectangle only.
			if (pdf == null || pdf.PdfDoc == null)
			{
				return;
			}

			//Device座標からWorld単位へ
			float scaleX = RefGraphics.DpiX;
			float scaleY = RefGraphics.DpiY;


			// Render needs the target rectangle in device pixels, so both corners are passed
			// through the current world transform.
			var devPt = new Point[2] { rc.Location, new Point(rc.Right, rc.Bottom) };
			// Through the Transform matrix and the page unit (Pixel, or Point when printing): Mono's
			// libgdiplus does not implement Graphics.TransformPoints.
			using (var mat = RefGraphics.Transform)
			{
				// Graphics.Transform returns a copy, so this Scale leaves RefGraphics unchanged.
				// With Point page units, appending DPI/72 turns points into pixels; at 600 DPI a
				// coordinate of 144 points becomes 1200 pixels. With Pixel units the matrix is
				// used unchanged.
				if (RefGraphics.PageUnit == GraphicsUnit.Point) mat.Scale(scaleX / 72f, scaleY / 72f, MatrixOrder.Append);
				mat.TransformPoints(devPt);
			}
			var wRc = Rectangle.FromLTRB(devPt[0].X, devPt[0].Y, devPt[1].X, devPt[1].Y);

			// Render's last argument (forPrinting) is true for every target except the display.
			bool forPrinting = (this.DrawTarget != VEShapeDrawer.DrawTargets.Display);
			// The page drawn is the page number stored on the edge, placed into the pixel
			// rectangle computed above.
			pdf.PdfDoc.Render(pdf.PdfPageNo, RefGraphics, scaleX, scaleY, wRc, forPrinting);
		}

		/// <summary>
		/// Draw Star Polygon
		/// </summary>
		/// <param name="shp"></param>
		/// <param name="edge"></param>
		public void DrawStarPolygon(ISC.IVEShape shp, ISC.IVEEdge edge)
		{
			// The first stored point is the centre that GetPolygon builds the star around.
			Point pt = edge.GetPointArray()[0];

			if (!IsVisible(shp, edge)) return;

			BeldaviaEdgeStarPolygon polygon = edge as BeldaviaEdgeStarPolygon;
			if (polygon == null)
			{
				return;
			}

			// GetPolygon can return several point arrays, and each array is filled and framed on
			// its own.
			List<Point[]> polyList = polygon.StarPolygonParam.GetPolygon(pt);

			if (IsFill(edge))
			{
				Brush br = GetBrush(shp, edge);

				foreach (Point[] p in polyList)
				{
					// An array of two or fewer points encloses no area, so it is skipped when
					// filling.
					if (p.Length > 2)
					{
						if (polygon.StarPolygonParam.IsCurve)
							RefGraphics.FillClosedCurve(br, p, GetFillMode(edge));
						else
							RefGraphics.FillPolygon(br, p, GetFillMode(edge));
					}
				}
			}

			if (IsDrawFrame(edge))
			{
				Pen pn = GetPen(shp, edge);

				foreach (Point[] p in polyList)
				{
					// A closed curve needs three points. Non-curve arrays and two-point curve
					// arrays are stroked with DrawPolygon, which for two points gives a line
					// segment. Single-point arrays are not drawn.
					if (polygon.StarPolygonParam.IsCurve && p.Length > 2)
					{
						RefGraphics.DrawClosedCurve(pn, p);
					}
					else if (p.Length > 1)
					{
						RefGraphics.DrawPolygon(pn, p);
					}
				}
			}
		}

		/// <summary>
		/// Draw Gear
		/// </summary>
		/// <param name="shp"></param>
		/// <param name="edge"></param>
		public void DrawGear(ISC.IVEShape shp, ISC.IVEEdge edge)
		{
			// The first stored point is the gear's centre.
			Point pt = edge.GetPointArray()[0];

			if (!IsVisible(shp, edge)) return;

			BeldaviaEdgeGear gear = edge as BeldaviaEdgeGear;
			if (gear == null)
			{
				return;
			}

			Point[] poly = gear.GearParam.GetPolygon(pt);

			if (IsFill(edge))
			{
				Brush br = GetBrush(shp, edge);

				// Fill is only attempted when the gear polygon has at least three points.
				if (poly.Length > 2)
				{
					if (gear.GearParam.IsCurve)
						RefGraphics.FillClosedCurve(br, poly, GetFillMode(edge));
					else
						RefGraphics.FillPolygon(br, poly, GetFillMode(edge));
				}
			}

			if (IsDrawFrame(edge))
			{
				Pen pn = GetPen(shp, edge);

				// The frame follows the same rule as stars: a closed curve needs three points,
				// otherwise a polygon needs two.
				if (gear.GearParam.IsCurve && poly.Length > 2)
				{
					RefGraphics.DrawClosedCurve(pn, poly);
				}
				else if (poly.Length > 1)
				{
					RefGraphics.DrawPolygon(pn, poly);
				}
			}
		}
	}
}
