/*
 * Draws selected shapes and edges with fixed selection pens and brushes instead of each edge's own
 * settings. The two factories differ only in the VEEdgeGdis set they install. GetPen, GetBrush and
 * GetFontBrush return the locked variants when the shape is locked. Draw handles only the PDF
 * rectangle itself; every other key goes through BeldaviaEdgeDrawer.Draw, whose star and gear
 * routines pick up the overridden pens and brushes.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using WelmeRex.DrawUtil.DrawFW;
using WelmeRex.DrawUtil.DrawUtils;
using WelmeRex.ShapeLib.VEShapeDraws;
using WelmeRex.ShapeLib.VEShapes;

using ID=WelmeRex.ShapeLib.VEShapeDraws;
using IE=WelmeRex.ShapeLib.VEShapeEdits;
using ISC=WelmeRex.ShapeLib.VEShapeCommons;

namespace WelmeRex.Beldavia.SolriTia
{
	/// <summary>
	/// Selected図形描画クラス
	/// </summary>
	public class BeldaviaEdgeDrawerSelect : BeldaviaEdgeDrawer
	{
		#region Constructor

		public BeldaviaEdgeDrawerSelect()
		{
		}

		/// <summary>
		/// Uses the shape-selection set of pens and brushes; pen_width_lp is passed to that set's
		/// builder.
		/// </summary>
		static public BeldaviaEdgeDrawerSelect CreateSelectShape(Graphics g, IPoolGdis pool, Int32 arg_def_size, Single pen_width_lp)
		{
			BeldaviaEdgeDrawerSelect drw = new BeldaviaEdgeDrawerSelect()
			{
				RefGraphics = g,
				RefPool = pool,
				DefaultSize = arg_def_size,
				EdgeGdis = VEEdgeGdis.CreateSelect(pen_width_lp),
			};
			return drw;
		}

		/// <summary>
		/// Uses the edge-selection set instead; otherwise it is the same as CreateSelectShape.
		/// </summary>
		static public BeldaviaEdgeDrawerSelect CreateSelectEdge(Graphics g, IPoolGdis pool, Int32 arg_def_size, Single pen_width_lp)
		{
			BeldaviaEdgeDrawerSelect drw = new BeldaviaEdgeDrawerSelect()
			{
				RefGraphics = g,
				RefPool = pool,
				DefaultSize = arg_def_size,
				EdgeGdis = VEEdgeGdis.CreateSelectEdge(pen_width_lp),
			};
			return drw;
		}
		#endregion

		#region Pen & Brush

		/// <summary>
		/// ペン、ブラシを取得する。
		/// 境界線の設定を尊重したペンを返す派生クラスもある。
		/// </summary>
		/// <param name="shp"></param>
		/// <param name="edge"></param>
		/// <returns></returns>
		public override Pen GetPen(ISC.IVEShape shp, ISC.IVEEdge edge)
		{
			// The locked check comes first, so a locked shape always shows the locked pen,
			// whatever the edge's own settings.
			if (ShapeBase.IsLockedShape(shp))
			{
				return edge_gdis.LockedPen;
			}

			return edge_gdis.DefaultPen;
		}

		public override Brush GetBrush(ISC.IVEShape shp, ISC.IVEEdge edge)
		{
			if (ShapeBase.IsLockedShape(shp))
			{
				return edge_gdis.LockedBrush;
			}

			return edge_gdis.DefaultBrush;
		}

		public override Brush GetFontBrush(ISC.IVEShape shp, VETextParameter tp)
		{
			if (ShapeBase.IsLockedShape(shp))
			{
				return edge_gdis.LockedFontBrush;
			}

			return edge_gdis.DefaultFontBrush;
		}
		#endregion Pen & Brush
		#region draw

		/// <summary>
		/// Only the PDF rectangle is intercepted, so a selected PDF edge is shown as a highlighted
		/// rectangle and its page is not rendered again.
		/// </summary>
		public override void Draw(ISC.IVEShape shp, ISC.IVEEdge edge)
		{
			if (edge.EdgeFeat == (int)BeldaviaShapeConst.ExtEdgeTypes.PdfRC)
			{
				DrawSelectPdfRectRC(shp, edge);
			}
			else
			{
				base.Draw(shp, edge);
			}
		}

		/// <summary>
		/// 選択されたPdf矩形を描画する。Cornerランピングあり。対角二点から矩形を描く。図形は対辺の無い角二つ
		/// </summary>
		/// <param name="shp"></param>
		/// <param name="edge"></param>
		public void DrawSelectPdfRectRC(ISC.IVEShape shp, ISC.IVEEdge edge)
		{
			var pt = LineChecker.NormalizeLines(edge.GetPointArray());
			if (pt.Length < 2)
			{
				this.DrawPoint(shp, edge, pt[0]);
				return;
			}

			if (!IsVisible(shp, edge)) return;

			var rc = RectUtil.Point2Rect(pt[0], pt[1]);
			var brush = GetBrush(shp, edge);
			// The rectangle is filled before it is outlined, so the outline stays visible over the
			// fill.
			RefGraphics.FillRectangle(brush, rc);
			var pen = GetPen(shp, edge);
			RefGraphics.DrawRectangle(pen, rc);
		}
		#endregion
	}
}
