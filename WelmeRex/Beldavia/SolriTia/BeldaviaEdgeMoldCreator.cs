/*
 * Builds the hit-test outline (mold) for each Beldavia edge kind, with the same key cases as the
 * drawer. PDF rectangles become a rectangle path, stars and gears become their polygons, special
 * lines and calendars go to their own creators, and other keys go to the base. The rectangle and
 * star builders fall back to a point mold when the edge cannot form a shape, and the star and gear
 * builders also do so for the wrong concrete class. When the edge is not filled, the outline is
 * widened by the edge's pen, so the mold is the stroked band and not the interior.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Windows.Forms;
using WelmeRex.ShapeLib.VEShapeMolds;
using WelmeRex.ShapeLib.VEShapes;
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.DrawUtil.DrawUtils;

using IM=WelmeRex.ShapeLib.VEShapeMolds;
using ID=WelmeRex.ShapeLib.VEShapeDraws;
using IE=WelmeRex.ShapeLib.VEShapeEdits;
using ISC=WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.CalendarLib.Data;
using WelmeRex.CalendarLib.Forms.Data;
using WelmeRex.CalendarLib.Forms;

namespace WelmeRex.Beldavia.SolriTia
{
	/// <summary>
	/// 領域Edge生成クラス
	/// </summary>
	public class BeldaviaEdgeMoldCreator : VEEdgeMoldCreator
	{
		#region Constructor

		public BeldaviaEdgeMoldCreator()
		{
		}
		#endregion

		/// <summary>
		/// Edgeの型から、型毎にCreateMold
		/// </summary>
		/// <param name="shp"></param>
		/// <param name="edge"></param>
		/// <returns></returns>
		public override IVEShapeMold CreateMold(ISC.IVEShape shp, ISC.IVEEdge edge)
		{
			// The key cases must stay in step with BeldaviaEdgeDrawer.Draw so the click outline
			// matches the drawn shape.
			switch (edge.EdgeFeat)
			{
				case (int)BeldaviaShapeConst.ExtEdgeTypes.PdfRC:
					{
						return this.CreateMoldPdfRectRC(shp, edge);
					}

				case (int)BeldaviaShapeConst.ExtEdgeTypes.StarPolygon:
					{
						return this.CreateMoldStarPolygon(shp, edge);
					}

				case (int)BeldaviaShapeConst.ExtEdgeTypes.Gear:
					{
						return this.CreateMoldGear(shp, edge);
					}

				case (int)BeldaviaShapeConst.ExtEdgeTypes.SpecialLines:
					{
						return SpecialLinesEdgeMoldCreator.CreateMold(this, shp, edge);
					}

				case (int)BeldaviaShapeConst.ExtEdgeTypes.Calendar:
					{
						return CalendarEdgeMoldCreator.CreateMold(this, shp, edge);
					}

				default:
					{
						return base.CreateMold(shp, edge);
					}
			}
		}

		/// <summary>
		/// Pdf矩形Moldを作成する。Cornerランピングあり。対角二点から矩形を描く。図形は対辺の無い角二つ
		/// </summary>
		/// <param name="shp"></param>
		/// <param name="edge"></param>
		/// <returns></returns>
		public IVEShapeMold CreateMoldPdfRectRC(ISC.IVEShape shp, ISC.IVEEdge edge)
		{
			// The same normalisation as in the drawer is used, so the mold matches the drawn
			// rectangle. With fewer than two points the result is a point mold.
			var pt = LineChecker.NormalizeLines(edge.GetPointArray());
			if (pt.Length < 2)
			{
				return this.CreateMoldPoint(shp, edge, pt[0]);
			}

			// The path takes the creator's fill mode fm, and the using block disposes it after
			// CreateMold.
			using (GraphicsPath mold = new GraphicsPath(this.fm))
			{
				var rc = RectUtil.Point2Rect(pt[0], pt[1]);
				mold.AddRectangle(rc);

				return this.CreateMold(mold);
			}
		}

		/// <summary>
		/// StarPolygon Mold
		/// </summary>
		/// <param name="shp"></param>
		/// <param name="edge"></param>
		/// <returns></returns>
		public IVEShapeMold CreateMoldStarPolygon(ISC.IVEShape shp, ISC.IVEEdge edge)
		{
			// The centre is read before the cast, so the fallback point mold can use it.
			Point pt = edge.GetPointArray()[0];

			//描けない形
			BeldaviaEdgeStarPolygon polygon = edge as BeldaviaEdgeStarPolygon;
			if (polygon == null)
			{
				return this.CreateMoldPoint(shp, edge, pt);
			}

			List<Point[]> polyList = polygon.StarPolygonParam.GetPolygon(pt);

			using (GraphicsPath mold = new GraphicsPath(this.GetFillMode(edge)))
			{
				foreach (Point[] p in polyList)
				{
					// Arrays of three or more points become closed areas, as curves or polygons
					// depending on IsCurve.
					if (p.Length > 2)
					{
						if (polygon.StarPolygonParam.IsCurve)
							mold.AddClosedCurve(p);
						else
							mold.AddPolygon(p);

						// Widen replaces the path built so far with the area covered by stroking
						// it with the pen, so an unfilled star can be clicked on its outline.
						if (!IsFill(edge))
						{
							Pen pn = GetPen(edge);
							mold.Widen(pn);
						}
					}
					else if (p.Length == 2)
					{
						mold.AddLine(p[0], p[1]);

						Pen pn = GetPen(edge);
						mold.Widen(pn);
					}
				}

				// When no array had two or more points, the path is empty and a point mold at the
				// centre is used instead.
				if (mold.PointCount == 0)
				{
					return this.CreateMoldPoint(shp, edge, pt);
				}
				else
				{
					return this.CreateMold(mold);
				}
			}
		}

		/// <summary>
		/// Gear Mold
		/// </summary>
		/// <param name="shp"></param>
		/// <param name="edge"></param>
		/// <returns></returns>
		public IVEShapeMold CreateMoldGear(ISC.IVEShape shp, ISC.IVEEdge edge)
		{
			Point pt = edge.GetPointArray()[0];

			//描けない形
			BeldaviaEdgeGear gear = edge as BeldaviaEdgeGear;
			if (gear == null)
			{
				return this.CreateMoldPoint(shp, edge, pt);
			}
			
			// GetPolygon builds the gear outline around the first stored point, as in the drawer.
			Point[] poly = gear.GearParam.GetPolygon(pt);

			using (GraphicsPath mold = new GraphicsPath(this.GetFillMode(edge)))
			{

				// IsCurve selects a closed curve or a straight-sided polygon, matching how
				// DrawGear draws it.
				if (gear.GearParam.IsCurve)
					mold.AddClosedCurve(poly);
				else
					mold.AddPolygon(poly);

				// Only unfilled gears are widened; a filled gear is hit anywhere inside its
				// outline.
				if (!IsFill(edge))
				{
					Pen pn = GetPen(edge);
					mold.Widen(pn);
				}

				return this.CreateMold(mold);
			}
		}
	}
}
