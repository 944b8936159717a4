/*
 * Draws a single edge of a shape onto RefGraphics with GDI+. Draw picks a routine from the edge's
 * EdgeFeat code, and each routine normalizes the edge's points, falls back to simpler output when
 * too few points exist, then fills and frames. Pens, brushes, fonts and string formats come from
 * RefPool, keyed by parameter objects that the edge or its text parameter holds, with EdgeGdis
 * defaults where no parameter exists. Several routines draw about a point by translating and
 * rotating a clone of the current transform. RefGraphics, RefPool and EdgeGdis must be set before
 * drawing (CreateDefault sets all three), and Dispose releases EdgeGdis.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Runtime.InteropServices;

using WelmeRex.StdLib.BaseUtil;
using WelmeRex.DrawUtil.DrawUtils;
using WelmeRex.DrawUtil.DrawParameters;
using WelmeRex.DrawUtil.GdiUtils;
using WelmeRex.DrawUtil.DrawFW;
using WelmeRex.ShapeLib.VEShapes;
using WelmeRex.ShapeLib.VEShapeCommons;

namespace WelmeRex.ShapeLib.VEShapeDraws
{
	public class VEEdgeDrawer : VEDrawerBase, IDisposable
	{
		/// <summary>
		/// Source of the default pen and brush for edges and enclosures without their own
		/// parameters; Dispose disposes it and sets it to null.
		/// </summary>
		protected VEEdgeGdis edge_gdis;

		/// <summary>
		/// Pool that turns pen, brush, font and string-format parameters into GDI objects; nothing
		/// in this class disposes the objects it returns.
		/// </summary>
		protected IPoolGdis ref_pool;

		/// <summary>
		/// Called by GetText for text parameters whose behaviour is Dynamic; when null, the stored
		/// parameter is used unchanged.
		/// </summary>
		protected DynamicTextGetterFunc dynamic_text_func;

		protected DynamicDrawFunc dynamic_draw_func;
	
		/// <summary>
		/// Sets the DrawTarget declared here, which hides the base class member of the same name,
		/// so code reading DrawTarget through a VEDrawerBase reference sees the base value instead.
		/// </summary>
		public VEEdgeDrawer()
		{
			DrawTarget = VEShapeDrawer.DrawTargets.Display;
		}

		/// <summary>
		/// Receives the shape, the edge and a clone of the edge's stored text parameter, and
		/// returns the parameter that is then drawn.
		/// </summary>
		public delegate VETextParameter	DynamicTextGetterFunc(IVEShape shp, IVEEdge edge, VETextParameter txt_param);

		public delegate int DynamicDrawFunc(IVEEdge edge, Point[] pts, VEEdgeDrawer drawer);

		/// <summary>
		/// Builds a drawer ready for Draw: graphics, pool, the DefaultSize used for point markers,
		/// and fresh default GDI objects.
		/// </summary>
		public static VEEdgeDrawer CreateDefault(Graphics g, IPoolGdis pool, int arg_def_size)
		{
			return new VEEdgeDrawer()
			{
				RefGraphics	= g,
				RefPool		= pool,
				DefaultSize = arg_def_size,
				EdgeGdis	= VEEdgeGdis.CreateDefault()
			};
		}

		public VEEdgeGdis EdgeGdis
		{
			get { return edge_gdis; }
			set { edge_gdis = value; }
		}
		public IPoolGdis RefPool
		{
			get { return ref_pool; }
			set { ref_pool = value; }
		}
		public DynamicTextGetterFunc DynamicTextGetter
		{
			get { return dynamic_text_func; }
			set { dynamic_text_func = value; }
		}
		public DynamicDrawFunc DynamicDrawFunction
		{
			get { return dynamic_draw_func; }
			set { dynamic_draw_func = value; }
		}

		#region Override Properties

		public new VEShapeDrawer.DrawTargets DrawTarget { get; set; }

		#endregion

		#region Draw EdgeFeat's Properties

		/// <summary>
		/// Dispatches on the edge's feature code; RECTENGLE and RECTANGLEX both go to
		/// DrawRectangleRC, and a code not listed draws nothing.
		/// </summary>
		public virtual void Draw(IVEShape shp, IVEEdge edge)
		{
			switch (edge.EdgeFeat)
			{
				case (int)EEdge.LINE:					DrawLine			(shp , edge);		return ;
				case (int)EEdge.LINES:					DrawLines			(shp , edge);		return ;
				case (int)EEdge.POLYGON:				DrawPolygon			(shp , edge);		return ;
				case (int)EEdge.CURVE:					DrawCurve			(shp , edge);		return ;
				case (int)EEdge.CLOSEDCURVE:			DrawClosedCurve		(shp , edge);		return ;
				case (int)EEdge.RECTENGLE:			DrawRectangleRC		(shp , edge);		return ;
				case (int)EEdge.ELLIPSE:				DrawEllipseRC		(shp , edge);		return ;
				case (int)EEdge.TEXTBOX:				DrawTextRC			(shp , edge);		return ;
				case (int)EEdge.FONTDRAWING:				DrawTextP2			(shp , edge);		return ;
				case (int)EEdge.METAFILE:				DrawMetafile		(shp , edge);		return ;
				case (int)EEdge.BITMAP:					DrawBitmap			(shp , edge);		return ;
				case (int)EEdge.BITMAPCP:				DrawBitmapCP		(shp , edge);		return ;
				case (int)EEdge.RECTANGLEX:			DrawRectangleRC		(shp , edge);		return ;
			}
		}

		#endregion

		#region [virtual] Get Pens etc.

		/// <summary>
		/// An edge implementing IPenParamHolder gets the pooled pen for its own parameter; any
		/// other edge gets the EdgeGdis default pen.
		/// </summary>
		public virtual Pen GetPen(IVEShape shp, IVEEdge edge)
		{
			if (edge is IPenParamHolder)
			{
				var holder = (IPenParamHolder)edge;

				return RefPool.GetPoolPen(holder.GdiPenParam);
			}
			else
				return edge_gdis.DefaultPen;
		}
		/// <summary>
		/// Pen for outlined text; a parameter without GdiPenParam uses the default pen.
		/// </summary>
		public virtual Pen GetPen(VETextParameter tp)
		{
			if (tp.GdiPenParam != null)
			{
				return RefPool.GetPoolPen(tp.GdiPenParam);
			}
			else
				return edge_gdis.DefaultPen;
		}
		public virtual Brush GetBrush(IVEShape shp, IVEEdge edge)
		{
			if (edge is IBrushParamHolder)
			{
				var holder = (IBrushParamHolder)edge;

				return RefPool.GetPoolBrush(holder.GdiBrushParam);
			}
			else
				return edge_gdis.DefaultBrush;
		}
		public virtual Font GetFont(IVEShape shp, VETextParameter tp)
		{
			return RefPool.GetPoolFont(tp.GdiFontParam);
		}
		public virtual Brush GetFontBrush(IVEShape shp, VETextParameter tp)
		{
			return RefPool.GetPoolBrush(tp.GdiFontBrushParam);
		}
		public virtual StringFormat GetStringFormat(IVEShape shp, VETextParameter tp)
		{
			return RefPool.GetPoolStrFmt(tp.TextFormat);
		}

		#endregion

		#region [virtual] IsSomeFlags, etc.

		/// <summary>
		/// Edges without fill parameters count as filled and framed, so a plain edge gets both a
		/// default-brush fill and a default-pen frame.
		/// </summary>
		public virtual bool IsFill(IVEEdge edge)
		{
			if (edge is IFillParamHolder)
			{
				var holder = (IFillParamHolder)edge;

				return holder.FillParam.IsDrawFlagFill;
			}
			else
				return true;
		}
		public virtual bool IsDrawFrame(IVEEdge edge)
		{
			if (edge is IFillParamHolder)
			{
				var holder = (IFillParamHolder)edge;

				return holder.FillParam.IsDrawFlagFrame;
			}
			else
				return true;
		}
		/// <summary>
		/// Alternate is the GDI+ default mode used when the edge holds no fill parameter.
		/// </summary>
		public virtual FillMode GetFillMode(IVEEdge edge)
		{
			if (edge is IFillParamHolder)
			{
				var holder = (IFillParamHolder)edge;

				return holder.FillParam.PolygonFillMode;
			}
			else
				return FillMode.Alternate;
		}
		/// <summary>
		/// Always true here; every drawing routine checks it, so an override can hide edges per
		/// shape.
		/// </summary>
		public virtual bool IsVisible(IVEShape shp, IVEEdge edge)
		{
			return true;
		}
		/// <summary>
		/// Returns null for edges that hold no text parameter; a Dynamic parameter with no delegate
		/// set falls through to the stored one.
		/// </summary>
		public virtual VETextParameter GetText(IVEShape shp, IVEEdge edge)
		{
			if (edge is ITextParamHolder)
			{
				var holder = (ITextParamHolder)edge;

				if (holder.TextParam.TextBehavior == VETextParameter.TextBehaviors.Dynamic)
				{
					if (dynamic_text_func != null)
					{
						// The delegate receives a clone rather than the stored parameter, and its
						// return value is used as-is.
						var dyn_txtp = (VETextParameter)holder.TextParam.Clone();
						return dynamic_text_func(shp, edge, dyn_txtp);
					}
				}

				return holder.TextParam;
			}

			return null;
		}
		/// <summary>
		/// No margin means zero on all four sides, so TrimMargin leaves the rectangle unchanged.
		/// </summary>
		public virtual Margins GetMargin(VETextParameter tp)
		{
			if (tp.Margin != null)
			{
				return tp.Margin;
			}
			else
				return new Margins(0, 0, 0, 0);
		}
		public virtual bool IsTextEnclose(VETextParameter tp)
		{
			return tp != null && tp.Enclose != null && tp.Enclose.EncloseType != VETpEnclose.Encloses.Nothing;
		}

		public virtual Pen GetPen(IVEShape shp, VETpEnclose tpe)
		{
			if (tpe.GdiPenParam != null)
			{
				return RefPool.GetPoolPen(tpe.GdiPenParam);
			}
			else
				return edge_gdis.DefaultPen;
		}
		public virtual Brush GetBrush(IVEShape shp, VETpEnclose tpe)
		{
			if (tpe.GdiBrushParam != null)
			{
				return RefPool.GetPoolBrush(tpe.GdiBrushParam);
			}
			else
				return edge_gdis.DefaultBrush;
		}
		/// <summary>
		/// Unlike the edge overloads, an enclosure without fill parameters is neither filled nor
		/// framed.
		/// </summary>
		public virtual bool IsFill(VETpEnclose tpe)
		{
			return tpe.FillParam != null ? tpe.FillParam.IsDrawFlagFill: false;
		}
		public virtual bool IsDrawFrame(VETpEnclose tpe)
		{
			return tpe.FillParam != null ? tpe.FillParam.IsDrawFlagFrame: false;
		}

		#endregion

		#region [virtual] Do Draw

		/// <summary>
		/// Marks a lone point with an ellipse whose rectangle comes from the point and DefaultSize,
		/// filled first so the frame lands on top.
		/// </summary>
		public virtual void DrawPoint(IVEShape shp, IVEEdge edge, Point pt)
		{
			if (!IsVisible(shp, edge)) return;

			var rect = RectUtil.Point2Rect(pt, DefaultSize);
			if (IsFill(edge))
			{
				var b = GetBrush(shp, edge);
				RefGraphics.FillEllipse(b, rect);
			}
			if (IsDrawFrame(edge))
			{
				var p = GetPen(shp, edge);
				RefGraphics.DrawEllipse(p, rect);
			}
		}

		/// <summary>
		/// Overload taking explicit end points, used by DrawPolygon and DrawClosedCurve when only
		/// two points remain.
		/// </summary>
		public virtual void DrawLine(IVEShape shp, IVEEdge edge,Point pts, Point pte)
		{
			if (!IsVisible(shp, edge)) return;

			var p = GetPen(shp, edge);
			RefGraphics.DrawLine( p, pts, pte);
		}
		/// <summary>
		/// With fewer than two normalized points the first point is drawn as a marker; the point
		/// fallback runs before the visibility check, but DrawPoint checks visibility itself.
		/// </summary>
		public virtual void DrawLine(IVEShape shp, IVEEdge edge)
		{
			var pts = LineChecker.NormalizeLines(edge.GetPointArray());
			if (pts.Length < 2)
			{
				DrawPoint(shp, edge, pts[0]);
				return;
			}
			if (!IsVisible(shp, edge)) return;

			var p = GetPen(shp, edge);
			// Only the first two points are used, even when more exist.
			RefGraphics.DrawLine( p, pts[0], pts[1]);
		}
		public virtual void DrawLines(IVEShape shp, IVEEdge edge)
		{
			var pts = LineChecker.NormalizeLines(edge.GetPointArray());
			if (pts.Length < 2)
			{
				DrawPoint(shp, edge, pts[0]);
				return;
			}
			if (!IsVisible(shp, edge)) return;

			var p = GetPen(shp, edge);
			RefGraphics.DrawLines(p, pts);
		}
		/// <summary>
		/// GDI+ draws a cardinal spline through all the points, not a polyline.
		/// </summary>
		public virtual void DrawCurve(IVEShape shp, IVEEdge edge)
		{
			var pts = LineChecker.NormalizeLines(edge.GetPointArray());
			if (pts.Length < 2)
			{
				DrawPoint(shp, edge, pts[0]);
				return;
			}
			if (!IsVisible(shp, edge)) return;

			var p = GetPen(shp, edge);
			RefGraphics.DrawCurve(p, pts);
		}
		/// <summary>
		/// Point counts select the output: 1 gives a marker, 2 a single line, 3 or more a polygon
		/// filled with the edge's fill mode and then framed.
		/// </summary>
		public virtual void DrawPolygon(IVEShape shp, IVEEdge edge)
		{
			var pts = LineChecker.NormalizeLines(edge.GetPointArray());
			if (pts.Length < 2)
			{
				DrawPoint(shp, edge, pts[0]);
				return;
			}
			if (pts.Length == 2)
			{
				DrawLine(shp, edge, pts[0], pts[1]);
				return;
			}
			if (!IsVisible(shp, edge)) return;

			if (IsFill(edge))
			{
				var b = GetBrush(shp, edge);
				RefGraphics.FillPolygon(b, pts, GetFillMode(edge));
			}
			if (IsDrawFrame(edge))
			{
				var p = GetPen(shp, edge);
				RefGraphics.DrawPolygon(p, pts);
			}
		}
		/// <summary>
		/// Same point-count fallbacks as DrawPolygon, but the outline is a closed spline instead of
		/// straight sides.
		/// </summary>
		public virtual void DrawClosedCurve(IVEShape shp, IVEEdge edge)
		{
			var pts = LineChecker.NormalizeLines(edge.GetPointArray());
			if (pts.Length < 2)
			{
				DrawPoint(shp, edge, pts[0]);
				return;
			}
			if (pts.Length == 2)
			{
				DrawLine(shp, edge, pts[0], pts[1]);
				return;
			}
			if (!IsVisible(shp, edge)) return;

			if (IsFill(edge))
			{
				var b = GetBrush(shp, edge);
				RefGraphics.FillClosedCurve(b, pts, GetFillMode(edge));
			}
			if (IsDrawFrame(edge))
			{
				var p = GetPen(shp, edge);
				RefGraphics.DrawClosedCurve(p, pts);
			}
		}
		/// <summary>
		/// The first two points become opposite corners of the rectangle through Point2Rect; fill
		/// and frame come from drawRect.
		/// </summary>
		public virtual void DrawRectangleRC(IVEShape shp, IVEEdge edge)
		{
			var pts = LineChecker.NormalizeLines(edge.GetPointArray());
			if (pts.Length < 2)
			{
				DrawPoint(shp, edge, pts[0]);
				return;
			}
			if (!IsVisible(shp, edge)) return;

			var rc = RectUtil.Point2Rect(pts[0], pts[1]);
			drawRect(shp, edge, rc);
		}

		/// <summary>
		/// Translates the current transform to the first point and rotates it by the edge's
		/// rotation degree, so the rectangle built at the origin from EdgeSize turns about that
		/// point. The edge must implement both IEdgeSizeParamHolder and IEdgeRotationParamHolder,
		/// or the casts throw.
		/// </summary>
		public virtual void DrawRectangleCP(IVEShape shp, IVEEdge edge)
		{
			var pts = LineChecker.NormalizeLines(edge.GetPointArray());

			if (!IsVisible(shp, edge)) return;

			var size_holder = (IEdgeSizeParamHolder) edge;
			var drot = ((IEdgeRotationParamHolder)edge).RotationParam.GetRotationDegree(edge.RefShape);

			using (var m = RefGraphics.Transform.Clone())
			{
				m.Translate(pts[0].X, pts[0].Y);
				m.Rotate((float)drot);
				var center_pt = new Point(0, 0);

				using (var dummy = new MatrixReleaser(RefGraphics, m))
				{
					var rect = RectUtil.Point2Rect(center_pt, size_holder.SizeParam.EdgeSize);
					drawRect(shp, edge, rect);
				}
			}
		}


		/// <summary>
		/// Two-point form of the ellipse: the first two points give the bounding rectangle.
		/// </summary>
		public virtual void DrawEllipseRC(IVEShape shp, IVEEdge edge)
		{
			var pts = LineChecker.NormalizeLines(edge.GetPointArray());
			if (pts.Length < 2)
			{
				DrawPoint(shp, edge, pts[0]);
				return;
			}
			if (!IsVisible(shp, edge)) return;

			var rc = RectUtil.Point2Rect(pts[0], pts[1]);
			drawEllipse(shp, edge, rc);
		}
		/// <summary>
		/// Same rotate-about-the-first-point scheme as DrawRectangleCP, drawing an ellipse in the
		/// size rectangle instead.
		/// </summary>
		public virtual void DrawEllipseCP(IVEShape shp, IVEEdge edge)
		{
			var pts = LineChecker.NormalizeLines(edge.GetPointArray());

			if (!IsVisible(shp, edge)) return;

			var size_holder = (IEdgeSizeParamHolder) edge;
			var drot = ((IEdgeRotationParamHolder)edge).RotationParam.GetRotationDegree(edge.RefShape);

			using (var m = RefGraphics.Transform.Clone())
			{
				m.Translate(pts[0].X, pts[0].Y);
				m.Rotate((float)drot);
				var center_pt = new Point(0, 0);
		
				using (var dummy = new MatrixReleaser(RefGraphics, m))
				{
					var rect = RectUtil.Point2Rect(center_pt, size_holder.SizeParam.EdgeSize);
					drawEllipse(shp, edge, rect);
				}
			}
		}
		
		/// <summary>
		/// Frame and fill are drawn first and the text second, so the text sits on top of the box.
		/// </summary>
		public virtual void DrawTextRC(IVEShape shp, IVEEdge edge)
		{
			var pts = LineChecker.NormalizeLines(edge.GetPointArray());
			if (pts.Length < 2)
			{
				DrawPoint(shp, edge, pts[0]);
				return;
			}
			if (!IsVisible(shp, edge)) return;

			var rc = RectUtil.Point2Rect(pts[0], pts[1]);

			drawRect(shp, edge, rc);
			drawText(shp, edge, rc);
		}

		/// <summary>
		/// Places text from two points: the first is the anchor and the direction towards the
		/// second sets the angle. A single point gets a second one 1 pixel to the right, giving
		/// angle 0.
		/// </summary>
		public virtual void DrawTextP2(IVEShape shp, IVEEdge edge)
		{
			var pts = LineChecker.NormalizeLines(edge.GetPointArray());
			if (pts.Length < 2)
			{
				var p0 = pts[0];
				pts = new Point[2];
				pts[0] = p0;
				pts[1] = p0;
				pts[1].X += 1;
			}
			if (!IsVisible(shp, edge)) return;

			var tp = GetText(shp, edge);

			var pt_p = pts[0];
			var pt_t = pts[1];
			// Angle in radians; for example anchor (10,10) and target (10,20) give atan2(10, 0) =
			// π/2, a 90° rotation, and vertical text subtracts π/2, leaving 0.
			var rot_t = Math.Atan2(pt_t.Y - pt_p.Y, pt_t.X - pt_p.X);
			if (tp.IsTextVertical)
				rot_t -= Math.PI / 2d;

			var font  = GetFont(shp, tp);
			var sfmt  = GetStringFormat(shp, tp);

			var disp_text = tp.DispText;
			if (disp_text == null)
				disp_text = string.Empty;

			// A null display text is measured as an empty string.
			var sizef = RefGraphics.MeasureString(disp_text, font, new PointF(), sfmt);
			var margin = this.GetMargin(tp);

			// CalcMeasureString yields the display rectangle, a raw rectangle and the point used
			// as the translation origin for the rotated drawing.
			var measured = VEEdgeTextP2.CalcMeasureString(sizef, tp.TextFormat, margin, pt_p, pt_t, disp_text);
			var dispRect = measured.Member1;
			var rawRect = measured.Member2;
			var address = measured.Member3;

			using (var m = RefGraphics.Transform.Clone())
			{
				m.Translate(address.X, address.Y);
				// Converts the radian angle to the degrees Matrix.Rotate expects; π/2 becomes 90.
				m.Rotate((float)(rot_t / Math.PI * 180.0d));

				using (var dummy = new MatrixReleaser(RefGraphics, m))
				{
					if (IsTextEnclose(tp))
					{
						DrawTextEnclose(shp, tp.Enclose, dispRect);
					}

					if (edge is IDrawGravityParamHolder)
					{
						// When ReviseRadian returns a different angle, the text is turned 180°
						// about the centre of rawRect instead of being redrawn at the revised
						// angle.
						var rev_rot_t = ((IDrawGravityParamHolder)edge).DrawGravityParam.ReviseRadian(rot_t, tp.IsTextVertical);
						if (rot_t != rev_rot_t)
						{
							m.Translate(rawRect.X + rawRect.Width / 2, rawRect.Y + rawRect.Height / 2);
							m.Rotate(180.0f);
							RefGraphics.Transform = m;
							// The text box moves with rawRect, so the trimmed text lands on rawRect's
							// centre, as in the mold.
							dispRect.Offset(-(rawRect.X + rawRect.Width / 2), -(rawRect.Y + rawRect.Height / 2));

							int cW = rawRect.Width / 2;
							int cH = rawRect.Height / 2;
							rawRect.X = -cW;
							rawRect.Y = -cH;
						}
					}

					drawText(shp, edge, dispRect);
				}
			}
		}

		/// <summary>
		/// Puts the text's bottom-right corner at the first point: with point (100,50) and a
		/// measured size of 40.4 by 12.6, the text starts at (60,37).
		/// </summary>
		public virtual void DrawTextCP(IVEShape shp, IVEEdge edge)
		{
			var pts = LineChecker.NormalizeLines(edge.GetPointArray());

			if (!IsVisible(shp, edge)) return;

			var tp = GetText(shp, edge);

			var font  = GetFont(shp, tp);
			var fb    = GetFontBrush(shp, tp);

			var sizef = RefGraphics.MeasureString(tp.DispText, font);

			var x = pts[0].X - (int)Math.Round(sizef.Width);
			var y = pts[0].Y - (int)Math.Round(sizef.Height);

			var pt = new Point(x, y);

			DrawString(tp, pt, font, fb);
		}

		#region Metafile, Bitmap and so on ...

		/// <summary>
		/// The edge must be a VEEdgeMetafile, or the cast throws. Order is fill, image, frame, so
		/// the frame stays visible over the image.
		/// </summary>
		public virtual void DrawMetafile(IVEShape shp, IVEEdge edge)
		{
			var pts = LineChecker.NormalizeLines(edge.GetPointArray());
			if (pts.Length < 2)
			{
				DrawPoint(shp, edge, pts[0]);
				return;
			}
			if (!IsVisible(shp, edge)) return;

			var rc = RectUtil.Point2Rect(pts[0], pts[1]);

			if (IsFill(edge))
			{
				var b = GetBrush(shp, edge);
				RefGraphics.FillRectangle(b, rc);
			}
			var emf_edge = (VEEdgeMetafile)edge;
			if (emf_edge.MetafileImage != null)
			{
				// Any exception from drawing the metafile is swallowed, so the frame is still
				// drawn.
				try
				{
					RefGraphics.DrawImage(emf_edge.MetafileImage, rc);
				}
				catch (Exception)
				{}
			}
			if (IsDrawFrame(edge))
			{
				var p = GetPen(shp, edge);
				RefGraphics.DrawRectangle(p, rc);
			}
		}
		/// <summary>
		/// Same fill, image, frame order as DrawMetafile, but exceptions from DrawImage are not
		/// caught here.
		/// </summary>
		public virtual void DrawBitmap(IVEShape shp, IVEEdge edge)
		{
			var pts = LineChecker.NormalizeLines(edge.GetPointArray());
			if (pts.Length < 2)
			{
				DrawPoint(shp, edge, pts[0]);
				return;
			}
			if (!IsVisible(shp, edge)) return;

			var rc = RectUtil.Point2Rect(pts[0], pts[1]);

			if (IsFill(edge))
			{
				var b = GetBrush(shp, edge);
				RefGraphics.FillRectangle(b, rc);
			}
			var bmp_edge = (VEEdgeBitmap)edge;
			if (bmp_edge.BitmapImage != null)
			{
				RefGraphics.DrawImage(bmp_edge.BitmapImage, rc);
			}
			if (IsDrawFrame(edge))
			{
				var p = GetPen(shp, edge);
				RefGraphics.DrawRectangle(p, rc);
			}
		}
		/// <summary>
		/// Rotates about the first point like the other rotating routines, but sizes the rectangle
		/// from ImportSizeParam; the edge must be a VEEdgeBitmapCP.
		/// </summary>
		public virtual void DrawBitmapCP(IVEShape shp, IVEEdge edge)
		{
			var pts = LineChecker.NormalizeLines(edge.GetPointArray());

			if (!IsVisible(shp, edge)) return;

			var bmp_edge = (VEEdgeBitmapCP)edge;
			var drot = bmp_edge.RotationParam.GetRotationDegree(edge.RefShape);

			using (var m = RefGraphics.Transform.Clone())
			{
				m.Translate(pts[0].X, pts[0].Y);
				m.Rotate((float)drot);
				var center_pt = new Point(0, 0);
		
				using (var dummy = new MatrixReleaser(RefGraphics, m))
				{
					var rect = RectUtil.Point2Rect(center_pt, bmp_edge.ImportSizeParam.EdgeSize);

					if (IsFill(edge))
					{
						var b = GetBrush(shp, edge);
						RefGraphics.FillRectangle(b, rect);
					}
					if (bmp_edge.BitmapImage != null)
					{
						RefGraphics.DrawImage(bmp_edge.BitmapImage, rect);
					}
					if (IsDrawFrame(edge))
					{
						var p = GetPen(shp, edge);
						RefGraphics.DrawRectangle(p, rect);
					}
				}
			}
		}


		#endregion

		#endregion

		/// <summary>
		/// Shared fill-then-frame step for the rectangle routines and DrawTextRC.
		/// </summary>
		protected void drawRect(IVEShape shp, IVEEdge edge, Rectangle rect)
		{
			if (IsFill(edge))
			{
				var b = GetBrush(shp, edge);
				RefGraphics.FillRectangle(b, rect);
			}
			if (IsDrawFrame(edge))
			{
				var p = GetPen(shp, edge);
				RefGraphics.DrawRectangle(p, rect);
			}
		}
		protected void drawEllipse(IVEShape shp, IVEEdge edge, Rectangle rect)
		{
			if (IsFill(edge))
			{
				var b = GetBrush(shp, edge);
				RefGraphics.FillEllipse(b, rect);
			}
			if (IsDrawFrame(edge))
			{
				var p = GetPen(shp, edge);
				RefGraphics.DrawEllipse(p, rect);
			}
		}
		/// <summary>
		/// Fetches the text again through GetText, so a dynamic delegate runs again here, and draws
		/// it inside the rectangle less its margins.
		/// </summary>
		protected void drawText(IVEShape shp, IVEEdge edge, Rectangle rect)
		{
			var tp = GetText(shp, edge);

			if (string.IsNullOrEmpty(tp.DispText))
				return; // 表示テキストがない場合はここで終了。

			var margin = GetMargin(tp);

			var sfmt = GetStringFormat(shp, tp);
			var rectf = (RectangleF)RectUtil.TrimMargin(rect, margin);

			if (rectf.IsEmpty)
			{
				return; // 表示できない場合はここで終了。
			}
			
			// ここから本格的に描画の準備

			var font = GetFont(shp, tp);
			var fb   = GetFontBrush(shp, tp);

			// VETextParameter 固有の処理
			if (tp.TextFormat.Trim == StringFormatParameter.Trimmings.AutoSize)
			{
				// edge型によってはあるべきフォントサイズを算出する処理。
				if (!(edge is VEEdgeTextP2))
				{
					// AutoSize text, except on VEEdgeTextP2, gets a font size computed to fit
					// the rectangle. A result below 1 point draws nothing.
					var new_font_size = DrawStringUtility.CalculateFontSize(RefGraphics, tp.DispText, rectf, tp.GdiFontParam, tp.TextFormat);
					if (new_font_size < 1.0f)
						return;

					var temp_param = (FontParameter)tp.GdiFontParam.Clone();
					temp_param.Size = new_font_size;
					font = RefPool.GetPoolFont(temp_param);
				}
			}

			// Justify is handled by drawing one character per equal cell: horizontal text uses
			// Alignment, vertical text uses LineAlignment.
			if (!tp.TextFormat.Vertically && tp.TextFormat.Alignment == StringFormatParameter.Alignments.Justify)
			{
				DrawStringHorizonEvenInterval(tp, sfmt, rectf, font, fb);
				return;
			}
			if (tp.TextFormat.Vertically && tp.TextFormat.LineAlignment == StringFormatParameter.Alignments.Justify)
			{
				DrawStringVerticalEvenInterval(tp, sfmt, rectf, font, fb);
				return;
			}

			DrawStringNormal(tp, sfmt, rectf, font, fb);
		}

		#region [private] DrawString

		/// <summary>
		/// An ExternalException from GDI+ is swallowed, so a failed text draw does not stop the
		/// rest of the edge.
		/// </summary>
		private void DrawStringNormal(VETextParameter tp, StringFormat sf, RectangleF rectf, Font f, Brush fb)
		{
			try
			{
				DrawString(tp, sf, rectf, f, fb, tp.DispText);
			}
			catch(ExternalException)
			{
			}
		}

		/// <summary>
		/// Splits the width evenly per character; for example 100 units and "ABCD" give 25-unit
		/// cells at X, X+25, X+50 and X+75.
		/// </summary>
		private void DrawStringHorizonEvenInterval(VETextParameter tp, StringFormat sf, RectangleF rectf, Font f, Brush fb)
		{
			float width = rectf.Width / tp.DispText.Length;
			float x = rectf.X;
			for (int i = 0; i < tp.DispText.Length; i++)
			{
				string one_char = new string(tp.DispText[i], 1);
				var rect_cell = new RectangleF(x, rectf.Y, width, rectf.Height);
				{
					try
					{
						DrawString(tp, sf, rect_cell, f, fb, one_char);
					}
					catch(ExternalException)
					{
					}
				}
				x += width;
			}
		}

		/// <summary>
		/// Vertical counterpart: the height is split evenly and each character gets a full-width
		/// cell stacked downwards.
		/// </summary>
		private void DrawStringVerticalEvenInterval(VETextParameter tp, StringFormat sf, RectangleF rectf, Font f, Brush fb)
		{
			float height = rectf.Height / tp.DispText.Length;
			float y = rectf.Y;
			for (int i = 0; i < tp.DispText.Length; i++)
			{
				string one_char = new string(tp.DispText[i], 1);
				var rect_cell = new RectangleF(rectf.X, y, rectf.Width, height);
				{
					try
					{
						DrawString(tp, sf, rect_cell, f, fb, one_char);
					}
					catch(ExternalException)
					{
					}
				}
				y += height;
			}
		}

		/// <summary>
		/// Outlined text is drawn by DrawStringUtility with the pen from the text parameter and the
		/// fill brush; otherwise plain GDI+ DrawString is used.
		/// </summary>
		private void DrawString(VETextParameter tp, StringFormat sf, RectangleF rectf, Font f, Brush fb, string dispText)
		{
			if (!tp.IsOutline)
			{
				RefGraphics.DrawString(dispText, f, fb, rectf, sf);
			}
			else
			{
				var outline_pen = this.GetPen(tp);
				DrawStringUtility.DrawStringOutline(RefGraphics, rectf, dispText, f, fb, sf, outline_pen);
			}
		}

		/// <summary>
		/// Point-placed variant used by DrawTextCP, drawing the whole display text without a
		/// StringFormat.
		/// </summary>
		private void DrawString(VETextParameter tp, PointF pt, Font f, Brush fb)
		{
			if (!tp.IsOutline)
			{
				this.RefGraphics.DrawString(tp.DispText, f, fb, pt);
			}
			else
			{
				var outline_pen = this.GetPen(tp);
				DrawStringUtility.DrawStringOutline(RefGraphics, pt, tp.DispText, f, fb, outline_pen);
			}
		}

		#endregion

		#region [private] DrawTextEnclose

		/// <summary>
		/// Pen and brush are always looked up, and the frame and fill flags tell DrawEnclose which
		/// of them to use.
		/// </summary>
		public virtual void DrawTextEnclose(IVEShape shp, VETpEnclose tpe, Rectangle rcEnc )
		{
			var encPen = this.GetPen(shp, tpe);
			var encBrush  = this.GetBrush(shp, tpe);
			DrawStringUtility.DrawEnclose(RefGraphics, rcEnc, IsDrawFrame(tpe), IsFill(tpe), encPen, encBrush);
		}

		#endregion

		#region [Dispose]

		/// <summary>
		/// Only EdgeGdis is disposed; the pool, graphics and pooled objects are left to their
		/// owners. Setting the field to null makes a second call do nothing.
		/// </summary>
		public virtual void Dispose()
		{
			if (edge_gdis != null)
			{
				edge_gdis.Dispose();
				edge_gdis = null;
			}
		}

		#endregion
	}
}
