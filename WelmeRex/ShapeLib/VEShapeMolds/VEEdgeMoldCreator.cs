/*
 * Turns drawing edges into GraphicsPath areas and wraps each one in an IVEShapeMold.
 * CreateMold(shp, edge) picks a builder from the edge's EdgeFeat, and that builder reads the
 * edge's points. Lines are widened by a pen, and filled shapes keep their interior. Pens, fonts
 * and string formats come from RefPool when the edge carries its own parameters, and from the
 * Default* objects otherwise. Fill, frame and fill-mode choices come from IFillParamHolder edges,
 * and text edges add glyph outlines through addText. RefPool, and RefControl for text measurement,
 * must be assigned before molds are built; Dispose releases the three default objects.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;

using WelmeRex.DrawUtil.DrawFW;
using WelmeRex.DrawUtil.DrawParameters;
using WelmeRex.DrawUtil.DrawUtils;
using WelmeRex.DrawUtil.GdiUtils;
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.ShapeLib.VEShapes;

namespace WelmeRex.ShapeLib.VEShapeMolds {
    //=====================================================================
    /// <summary>エッジ形状の雛型生成</summary>
    public class VEEdgeMoldCreator : IDisposable {
        /// <summary>テキストの動的決定ハンドラ</summary>
        /// <returns>表示テキスト</returns>
        public delegate VETextParameter
        DynamicTextGetterFunc(IVEShape shp, IVEEdge edge, VETextParameter txt_param);

        /// <summary>
        /// Fallback pen for edges without their own pen parameter. It also widens the outline of
        /// polygons and closed curves whose frame is turned off, and it is replaced and disposed
        /// through DefaultPen.
        /// </summary>
        protected Pen def_pen;
        /// <summary>
        /// Fallback font, created at 10 pixels in the constructor and disposed when DefaultFont is
        /// reassigned or on Dispose.
        /// </summary>
        protected Font def_font;
        /// <summary>テキスト書式</summary>
        protected StringFormat def_strfmt;
        /// <summary>領域生成参照プールインスタンス</summary>
        protected PathPool ref_pool;
        /// <summary>
        /// Called by GetText only for text whose behavior is Dynamic. It receives a Clone() of the
        /// edge's stored parameter, and what it returns becomes the text used for the mold.
        /// </summary>
        protected DynamicTextGetterFunc dynamic_text_func;
        /// <summary>
        /// Fill mode for paths built from open lines, rectangles, ellipses, points and bitmaps. It
        /// is also the value GetFillMode returns for edges that carry no fill parameters.
        /// </summary>
        protected FillMode fm = FillMode.Winding;
        //	グラフィック要素の初期値
        protected int def_size = 10;

        //==================================================================================
        /// <summary>コンストラクタ</summary>
        public VEEdgeMoldCreator() {
            // Creates the three default objects owned by this instance; their setters dispose any
            // previous value. RefPool starts null and must be set before any method asks it for a
            // pen, font or format.
            def_pen		= new Pen(Color.Black,1.0f);
            def_font	= new Font("ＭＳ Ｐゴシック", 10, GraphicsUnit.Pixel);
            def_strfmt	= new StringFormat();
            RefPool		= null;
        }
        //	サイズ
        public int		DefaultSize
        {
            // Size passed to addPoint when an edge has fewer than two points, and when text in
            // CreateMoldTextP2 cannot be placed.
            get { return(def_size); }
            set { def_size = value; }
        }
        /// <summary>
        /// Needed only for text: CreateMoldTextP2 and the AutoSize branch of addText call its
        /// CreateGraphics to measure strings, so it must be set before those run.
        /// </summary>
        public Control	RefControl
        { get; set; }
        public DynamicTextGetterFunc	DynamicTextGetter
        {
            get { return(dynamic_text_func); }
            set { dynamic_text_func = value; }
        }
        /// <summary>プロパティ</summary>
        public Pen DefaultPen
        {
            get { return def_pen; }
            // Disposes the pen being replaced, so an old pen must not be used after a new one is
            // assigned; assigning null just releases the current pen.
            set { if(def_pen != null) def_pen.Dispose(); def_pen = value;}
        }
        /// <summary>プロパティ</summary>
        public Font DefaultFont
        {
            get { return def_font; }
            // Same ownership rule as DefaultPen: the replaced font is disposed on assignment.
            set { if(def_font != null) def_font.Dispose(); def_font = value;}
        }
        /// <summary>プロパティ</summary>
        public StringFormat DefaultStringFormat
        {
            get { return def_strfmt; }
            set { if(def_strfmt != null) def_strfmt.Dispose(); def_strfmt = value;}
        }
        /// <summary>プロパティ</summary>
        public PathPool RefPool
        { get;set; }

        //==================================================================================
        /// <summary>生成メソッドくくり</summary>
        public virtual IVEShapeMold CreateMold(IVEShape shp, IVEEdge edge) {
            // Dispatches on EdgeFeat. LINE and LINES share the polyline builder, and RECTENGLE and
            // RECTANGLEX share the frame-guided rectangle. Any other value returns null, so
            // callers must handle a missing mold.
            switch(edge.EdgeFeat) {
                case (int)EEdge.LINE:
                case (int)EEdge.LINES:		return(CreateMoldLines(shp,edge));
                case (int)EEdge.POLYGON:	return(CreateMoldPolygon(shp,edge));
                case (int)EEdge.CURVE:		return(CreateMoldCurve(shp,edge));
                case (int)EEdge.CLOSEDCURVE:return(CreateMoldClosedCurve(shp,edge));
                case (int)EEdge.RECTENGLE:	return(CreateMoldRectangleRC(shp,edge));
                case (int)EEdge.ELLIPSE:	return(CreateMoldEllipseRC(shp,edge));
                case (int)EEdge.TEXTBOX:		return(CreateMoldTextRC(shp, edge));
                case (int)EEdge.FONTDRAWING:		return(CreateMoldTextP2(shp, edge));
                case (int)EEdge.METAFILE:	return(CreateMoldMetafile(shp, edge));
                case (int)EEdge.BITMAP:		return(CreateMoldBitmap(shp, edge));
                case (int)EEdge.BITMAPCP:	return(CreateMoldBitmapCP(shp, edge));
                case (int)EEdge.RECTANGLEX:	return(CreateMoldRectangleRC(shp,edge));
            }
            return(null);
        }
        /// <summary>系統固有の線をカスタマイズ</summary>
        public virtual Pen GetPen(IVEEdge edge) {
            // Edges with their own pen parameter get a pen from RefPool. Its DashStyle is forced
            // to Solid on the returned pen, so Widen produces one continuous band rather than
            // separate dash pieces.
            if(edge is IPenParamHolder) {
                var holder = (IPenParamHolder)edge;
                Pen p = RefPool.GetPoolPen(holder.GdiPenParam);
                p.DashStyle = DashStyle.Solid;
                return(p);
            }
            return(DefaultPen);
        }
        public virtual Font GetFont(VETextParameter tp) {
            // Fonts and string formats are always fetched from RefPool, keyed by the text
            // parameter, so tp must not be null.
            return(RefPool.GetPoolFont(tp.GdiFontParam));
        }
        public virtual StringFormat GetStringFormat(VETextParameter tp) {
            return(RefPool.GetPoolStrFmt(tp.TextFormat));
        }
        //	塗り潰すかどうか
        protected virtual bool IsFill(IVEEdge edge)
        {
            if(edge is IFillParamHolder) {
                // Edges without fill parameters count as filled, so their closed shapes keep the
                // whole interior instead of only a widened outline.
                return(((IFillParamHolder)edge).FillParam.IsDrawFlagFill);
            }
            return(true);
        }
        //	枠線を引くかどうか
        protected virtual bool IsDrawFrame(IVEEdge edge)  {
            if(edge is IFillParamHolder) {
                return(((IFillParamHolder)edge).FillParam.IsDrawFlagFrame);
            }
            return(true);
        }
        //	塗り潰しモード
        public virtual FillMode GetFillMode(IVEEdge edge) {
            if(edge is IFillParamHolder) {
                return(((IFillParamHolder)edge).FillParam.PolygonFillMode);
            }
            return(fm);
        }
        /// <summary>動的テキスト取得用
        /// GetText(edge)内に設置</summary>
        public virtual VETextParameter GetText(IVEShape shp, IVEEdge edge) {
            if(edge is ITextParamHolder) {
                var te = (ITextParamHolder)edge;
                // Otherwise the edge's own parameter is returned unchanged. A non-text edge yields
                // null, which GetFont and the text builders cannot take.
                if((te.TextParam.TextBehavior == VETextParameter.TextBehaviors.Dynamic) && dynamic_text_func != null) {
                    var new_tp = (VETextParameter)te.TextParam.Clone();
                    return(dynamic_text_func(shp,edge,new_tp));
                }
                return(te.TextParam);
            }
            return(null);
        }
        public virtual Margins GetMargin(VETextParameter tp) {
            // A missing margin becomes a fresh zero margin, so RectUtil.TrimMargin and
            // CalcMeasureString always receive a Margins object.
            if(tp.Margin != null)
                return(tp.Margin);
            return(new Margins(0,0,0,0));
        }
        public virtual bool IsTextEnclose(VETextParameter tp) {
            // A null parameter, a null Enclose and Encloses.Nothing all mean that no enclosing
            // frame is drawn.
            return(tp != null && tp.Enclose != null && (tp.Enclose.EncloseType != VETpEnclose.Encloses.Nothing));
        }

        //==================== エンクロージャ部分 ========================
        public virtual Pen GetPen(VETpEnclose tpe) {
            // Unlike GetPen(IVEEdge), this leaves the pooled pen's DashStyle as the pool returns
            // it.
            if(tpe.GdiPenParam != null)
                return(RefPool.GetPoolPen(tpe.GdiPenParam));
            return(DefaultPen);
        }
        public virtual bool IsFill(VETpEnclose tpe) {
            // A missing FillParam means no fill and no frame here, the opposite of the default
            // used by the edge versions.
            return(tpe.FillParam != null && tpe.FillParam.IsDrawFlagFill);
        }
        public virtual bool IsDrawFrame(VETpEnclose tpe) {
            return(tpe.FillParam != null && tpe.FillParam.IsDrawFlagFrame);
        }

        public virtual IVEShapeMold CreateMold(GraphicsPath gp) {
            // Every builder ends in one of these two overloads, so overriding them changes the
            // mold type for all edge kinds. The path is disposed by the caller's using block once
            // SetMold returns.
            var sm = new VEShapeMold();
            sm.SetMold(gp);
            return(sm);
        }
        public virtual IVEShapeMold CreateMold(GraphicsPath gp, List<GraphicsPath>gps) {
            // Used for extendable-vertex edges. It keeps the whole widened path together with the
            // list of paths that PolylineSeparateGP built from the same points and pen.
            var sm = new VEShapeMoldPolyline();
            sm.SetMold(gp, gps);
            return(sm);
        }
        //==================================================================================
        /// <summary>点の生成</summary>
        public virtual IVEShapeMold CreateMoldPoint(IVEShape shp, IVEEdge edge, Point pt) {
            // One-point edges from every builder's fewer-than-two-points case end here, sized by
            // DefaultSize.
            using(GraphicsPath gp = new GraphicsPath(fm)) {
                addPoint(gp, pt, DefaultSize);
                return(CreateMold(gp));
            }
        }
        //==================================================================================
        /// <summary>線分の生成</summary>
        public virtual IVEShapeMold CreateMoldLine(IVEShape shp, IVEEdge edge, Point pts, Point pte) {
            using(GraphicsPath gp = new GraphicsPath(fm)) {
                // A bare segment encloses nothing, so Widen replaces it with the band the pen
                // would stroke. For example, a 3 pixel pen turns (0,0)-(10,0) into a band about 3
                // pixels tall.
                gp.AddLine(pts,pte);
                Pen p = GetPen(edge);
                gp.Widen(p);
                return( CreateMold(gp) );
            }
        }
        //==================================================================================
        /// <summary>ポリラインの生成</summary>
        public virtual IVEShapeMold CreateMoldLines(IVEShape shp, IVEEdge edge) {
            // Expects at least one point from NormalizeLines. With exactly one the mold is a
            // point; with none, pts[0] throws IndexOutOfRangeException.
            var pts = LineChecker.NormalizeLines(edge.GetPointArray());
            if(pts.Length < 2)
                return(CreateMoldPoint(shp, edge, pts[0]));

            // Extendable-vertex edges also get the separate-path list, so their mold is a
            // VEShapeMoldPolyline. Both branches widen the same open polyline with the edge's pen.
            if(edge is IVEExtendableVertex) {
                using(var gp = new GraphicsPath(fm)) {
                    gp.AddLines(pts);
                    var pen = GetPen(edge);
                    gp.Widen(pen);
                    using(var gps = new PolylineSeparateGP()) {
                        gps.Create(pts, pen);
                        return CreateMold(gp, gps.GPList);
                    }
                }
            } else {
                using(var gp = new GraphicsPath(fm)) {
                    gp.AddLines(pts);
                    var pen = GetPen(edge);
                    gp.Widen(pen);
                    return CreateMold(gp);
                }
            }
        }
        //==============================================
        /// <summary>多角形の生成</summary>
        public virtual IVEShapeMold CreateMoldPolygon(IVEShape shp, IVEEdge edge)
        {
            var pts = LineChecker.NormalizeLines(edge.GetPointArray());
            if(pts.Length < 2)
                return(CreateMoldPoint(shp,edge,pts[0]));
            // Two points cannot form an area, so they are treated as a segment; the polygon path
            // is built only from three points on.
            if(pts.Length == 2) {
                return(CreateMoldLine(shp, edge, pts[0], pts[1]));
            }
            if(edge is IVEExtendableVertex) {
                using(var gp = new GraphicsPath(GetFillMode(edge))) {
                    Pen pen = GetPen(edge);
                    // Widen turns everything in the path into a stroke outline, so the interior is
                    // added afterwards by a second AddPolygon; added first, it would become
                    // outline too. With the frame off, DefaultPen (1 pixel black unless
                    // reassigned) still gives a thin outline.
                    if(IsDrawFrame(edge)) {
                        gp.AddPolygon(pts);
                        gp.Widen(pen);
                    } else {
                        gp.AddPolygon(pts);
                        gp.Widen(DefaultPen);
                    }
                    if(IsFill(edge))
                        gp.AddPolygon(pts);
                    // The separate paths use the edge's pen even when the frame is off and
                    // DefaultPen widened the outline.
                    using(var gps = new PolylineSeparateGP()) {
                        gps.Create(pts, pen);
                        return CreateMold(gp, gps.GPList);
                    }
                }
            } else {
                using(var gp = new GraphicsPath(GetFillMode(edge))) {
                    gp.AddPolygon(pts);
                    // Filled polygons keep the plain interior with no pen width added. Unfilled
                    // ones become only the stroke band, without the inside.
                    if(!IsFill(edge)) {
                        Pen pen = GetPen(edge);
                        gp.Widen(pen);
                    }
                    return CreateMold(gp);
                }
            }
        }
        //============================================================================
        /// <summary>曲線の生成</summary>
        public virtual IVEShapeMold CreateMoldCurve(IVEShape shp, IVEEdge edge) {
            var pts		= LineChecker.NormalizeLines(edge.GetPointArray());
            if(pts.Length < 2)
                return(CreateMoldPoint(shp, edge, pts[0]));
            if(edge is IVEExtendableVertex) {
                using(var gp		= new GraphicsPath(fm)) {
                    // AddCurve fits a cardinal spline through all the points, so the curve passes
                    // through each vertex. It is then widened like a polyline.
                    gp.AddCurve(pts);
                    Pen pen			= GetPen(edge);
                    gp.Widen(pen);
                    using(var gps	= new PolylineSeparateGP()) {
                        gps.Create(pts, pen);
                        return CreateMold(gp, gps.GPList);
                    }
                }
            } else {
                using(var gp		= new GraphicsPath(fm)) {
                    gp.AddCurve(pts);
                    Pen pen			= GetPen(edge);
                    gp.Widen(pen);
                    return CreateMold(gp);
                }
            }
        }
        //============================================================================
        /// <summary>循環曲線の生成</summary>
        public virtual IVEShapeMold CreateMoldClosedCurve(IVEShape shp, IVEEdge edge)
        {
            var pts		= LineChecker.NormalizeLines(edge.GetPointArray());
            if(pts.Length < 2)
                return(CreateMoldPoint(shp, edge, pts[0]));
            // As in CreateMoldPolygon, two points give only a segment. The fill, frame and
            // separate-path handling below mirrors the polygon builder, with AddClosedCurve in
            // place of AddPolygon.
            if(pts.Length == 2)
                return(CreateMoldLine(shp, edge, pts[0], pts[1]));
            if(edge is IVEExtendableVertex) {
                using(GraphicsPath gp		= new GraphicsPath(GetFillMode(edge))) {
                    Pen pen			= GetPen(edge);
                    if(IsDrawFrame(edge)) {
                        gp.AddClosedCurve(pts);
                        gp.Widen(pen);
                    } else {
                        gp.AddClosedCurve(pts);
                        gp.Widen(DefaultPen);
                    }
                    if(IsFill(edge))
                        gp.AddClosedCurve(pts);
                    using(var gps		= new PolylineSeparateGP()) {
                        gps.Create(pts, pen);
                        return CreateMold(gp, gps.GPList);
                    }
                }
            } else {
                using(GraphicsPath gp		= new GraphicsPath(GetFillMode(edge))) {
                    gp.AddClosedCurve(pts);
                    if(!IsFill(edge)) {
                        Pen pen		= GetPen(edge);
                        gp.Widen(pen);
                    }
                    return	CreateMold(gp);
                }
            }
        }
        //==================================================================================
        /// <summary>フレームガイド式 矩形の生成</summary>
        public virtual IVEShapeMold CreateMoldRectangleRC(IVEShape shp, IVEEdge edge) {
            Point[] pts = LineChecker.NormalizeLines(edge.GetPointArray());
            if(pts.Length < 2)
                return(CreateMoldPoint(shp,edge,pts[0]));
            using(GraphicsPath gp = new GraphicsPath(fm)) {
                // The rectangle comes from the first two normalized points; any further points are
                // ignored.
                Rectangle rect = RectUtil.Point2Rect(pts[0], pts[1]);
                gp.AddRectangle(rect);
                // Unfilled rectangles keep just the pen-wide band around the border.
                if(!IsFill(edge)) {
                    Pen pen = GetPen(edge);
                    gp.Widen(pen);
                }
                return( CreateMold(gp));
            }
        }
        //	指定点式 矩形の生成
        public virtual IVEShapeMold CreateMoldRectangleCP(IVEShape shp, IVEEdge edge) {
            //	雛型作成
            Point[] pts		= LineChecker.NormalizeLines(edge.GetPointArray());
            // The rectangle is sized and rotated instead of spanned by two points. The edge must
            // implement IEdgeRotationParamHolder and IEdgeSizeParamHolder, or the casts throw
            // InvalidCastException, and it needs at least one point.
            using(GraphicsPath gp		= new GraphicsPath(fm)) {
                using(Matrix m	        = new Matrix()) {
                    var r               = (IEdgeRotationParamHolder)edge;
                    double rot          = r.RotationParam.GetRotationDegree(edge.RefShape);
                    // Matrix calls prepend by default, so a path point is first rotated about the
                    // origin and then moved to pts[0]. With a 40x20 size and 90 degrees, the
                    // corner (40,0) goes to (0,40) and then to pts[0] plus (0,40).
                    m.Translate(pts[0].X,pts[0].Y);
                    m.Rotate((float)rot);
                    var s               = (IEdgeSizeParamHolder)edge;
                    Rectangle rect      = RectUtil.Point2Rect(new Point(0,0), s.SizeParam.EdgeSize);
                    gp.AddRectangle(rect);
                    // The pen width is applied before Transform. Rotation and translation keep
                    // distances, so the band keeps the pen's width.
                    if(!IsFill(edge)) {
                        Pen pen		= GetPen(edge);
                        gp.Widen(pen);
                    }
                    gp.Transform(m);
                    return( CreateMold(gp) );
                }
            }
        }
        //==================================================================================
        /// <summary>フレームガイド式 楕円の生成</summary>
        public virtual IVEShapeMold CreateMoldEllipseRC(IVEShape shp, IVEEdge edge) {
            //	雛型作成
            Point[] pts		= LineChecker.NormalizeLines(edge.GetPointArray());
            if(pts.Length < 2)
                return(CreateMoldPoint(shp,edge,pts[0]));
            // Uses the same two-point frame as CreateMoldRectangleRC, with an ellipse placed in
            // it.
            using(GraphicsPath gp = new GraphicsPath(fm)) {
                Rectangle rect = RectUtil.Point2Rect(pts[0], pts[1]);
                gp.AddEllipse(rect);
                if(!IsFill(edge)) {
                    Pen pen = GetPen(edge);
                    gp.Widen(pen);
                }
                return( CreateMold(gp) );
            }
        }
        //	指定点式 楕円の生成
        public virtual IVEShapeMold CreateMoldEllipseCP(IVEShape shp, IVEEdge edge) {
            //	雛型作成
            Point[] pts		= LineChecker.NormalizeLines(edge.GetPointArray());
            // Mirrors CreateMoldRectangleCP with an ellipse: the casts have the same requirements,
            // and the shape is rotated about the local origin and then moved to pts[0].
            using(GraphicsPath gp		= new GraphicsPath(fm)) {
                using(Matrix m	        = new Matrix()) {
                    var r               = (IEdgeRotationParamHolder)edge;
                    double rot          = r.RotationParam.GetRotationDegree(edge.RefShape);
                    m.Translate(pts[0].X, pts[0].Y);
                    m.Rotate((float)rot);
                    var s				= (IEdgeSizeParamHolder)edge;
                    Rectangle rect		= RectUtil.Point2Rect(new Point(0,0), s.SizeParam.EdgeSize);
                    gp.AddEllipse(rect);
                    if(!IsFill(edge)) {
                        Pen pen		= GetPen(edge);
                        gp.Widen(pen);
                    }
                    gp.Transform(m);
                    return( CreateMold(gp) );
                }
            }
        }
        //==================================================================================
        /// <summary>枠式テキストの生成</summary>
        public virtual IVEShapeMold CreateMoldTextRC(IVEShape shp, IVEEdge edge) {
            Point[] pts		= LineChecker.NormalizeLines(edge.GetPointArray());
            if(pts.Length < 2)
                return(CreateMoldPoint(shp,edge,pts[0]));
            using(GraphicsPath gp	= new GraphicsPath(fm)) {
                Rectangle rect = RectUtil.Point2Rect(pts[0], pts[1]);
                // A filled box adds the whole rectangle, and an unfilled framed one adds only its
                // pen band. With neither flag the path holds text outlines alone.
                if(IsFill(edge)) {
                    gp.AddRectangle(rect);
                } else if(IsDrawFrame(edge)) {
                    gp.AddRectangle(rect);
                    Pen pen = GetPen(edge);
                    gp.Widen(pen);
                }
                // addText returns false for empty text or for a rectangle the margins leave empty.
                // The rectangle is then added so the mold still has an area.
                if(!addText(gp, shp, edge, rect)) {
                    gp.AddRectangle(rect);
                    return(CreateMold(gp));
                }
                return(CreateMold(gp));
            }
        }
        //==================================================================================
        /// <summary>準指定式テキストの生成</summary>
        public virtual IVEShapeMold CreateMoldTextP2(IVEShape shp, IVEEdge edge) {
            Point[] pts = LineChecker.NormalizeLines(edge.GetPointArray());
            // A single point gets a partner one pixel to the right, which gives a horizontal
            // baseline at angle 0.
            if(pts.Length < 2)
                pts = new Point[] { pts[0], pts[0] + new Size(1,0) };

            var vtp         = GetText(shp, edge);
            var sp       = pts[0];
            var ep       = pts[1];
            // Baseline angle in radians from sp to ep. For example, sp (0,0) and ep (0,10) give
            // PI/2 (90 degrees); vertical text then subtracts PI/2 to get 0.
            double th		= Math.Atan2(ep.Y - sp.Y, ep.X - sp.X);
            if(vtp.IsTextVertical)
                th		   -= Math.PI/2;
            Font fnt        = GetFont(vtp);
            StringFormat sf = GetStringFormat(vtp);
            string txt      = vtp.DispText;
            // Empty text is replaced by "O", both for measuring and for the glyphs added below, so
            // the enclosure and the mold keep a size.
            if(string.IsNullOrEmpty(txt))
                txt = "O";
            SizeF sz;
            // Measured from an unbounded origin with the pooled font and format, so RefControl
            // must be set.
            using(Graphics g = RefControl.CreateGraphics()) {
                sz          = g.MeasureString(txt, fnt, new PointF(), sf);
            }
            Margins m       = GetMargin(vtp);
            // CalcMeasureString turns the measured size, format, margins and both points into
            // rectTemp, rect and the origin po used below.
            var t = VEEdgeTextP2.CalcMeasureString(sz, vtp.TextFormat, m,
                    sp, ep, txt);
            var rectTemp    = t.Member1;
            var rect        = t.Member2;
            var po          = t.Member3;

            // This local hides the field fm, so both paths built here use Alternate whatever fill
            // parameters the edge has.
            FillMode fm = FillMode.Alternate;
            using(GraphicsPath gpOut = new GraphicsPath(fm)) {
                using(Matrix mat = new Matrix()) {
                    // Local text coordinates are rotated by th, converted to degrees, and then
                    // moved to po.
                    mat.Translate(po.X, po.Y);
                    mat.Rotate((float)(th / Math.PI * 180));
                    
                    if(IsTextEnclose(vtp)) {
                        addTextEnclose(gpOut, vtp.Enclose, rectTemp);
                    }
                    // The enclosure is transformed now, before the text path is added. The text
                    // gets its own matrix matRev, so adding it earlier would transform it twice.
                    gpOut.Transform(mat);
                    using(GraphicsPath gpStr = new GraphicsPath(fm)) {
                        // matRev starts equal to mat, so without a gravity flip the text and the
                        // enclosure share the same placement.
                        using(Matrix matRev = (Matrix)mat.Clone()) {
                            //	重力方向 下向きの場合は上下逆転処理を行う
                            if(edge is IDrawGravityParamHolder) {
                                // th itself is never replaced; the revised angle a is used only
                                // for the comparison.
                                double a=((IDrawGravityParamHolder)edge).DrawGravityParam.ReviseRadian(th, vtp.IsTextVertical);
                                // The gravity rule changed the angle, so the text is turned 180°
                                // about the centre of rect. The rect is then recentred on the
                                // origin. For example, a 40x20 rect becomes (-20,-10,40,20).
                                // rectTemp, which addText trims by the margins, moves with it.
                                if(th != a) {
                                    // Example: rect (5,3,40,20) gives w2 20 and h2 10, so rectTemp
                                    // at (7,5) shifts by (-25,-13) to (-18,-8) and keeps its
                                    // offset inside rect.
                                    matRev.Translate(rect.X + rect.Width/2, rect.Y + rect.Height/2);
                                    matRev.Rotate(180);
                                    var w2 = rect.Width / 2;
                                    var h2 = rect.Height / 2;
                                    rectTemp.Offset(-w2 - rect.X, -h2 - rect.Y);
                                    rect.X = -w2;
                                    rect.Y = -h2;
                                }
                            }

                            // On success the glyphs go through matRev. On failure a point marker
                            // is placed at po, which is already in final coordinates and so is not
                            // transformed.
                            if(addText(gpStr, edge, rectTemp, fnt, sf, txt, vtp)) {
                                gpStr.Transform(matRev);
                            } else {
                                addPoint(gpStr, Point.Round(po), DefaultSize);
                            }

                            // Passing true joins the first figure of the text path to the last
                            // figure of the enclosure path.
                            gpOut.AddPath(gpStr, true);
                            return(CreateMold(gpOut));
                        }
                    }
                }
            }
        }
        //==================================================================================
        /// <summary>指定点式テキストの生成</summary>
        public virtual IVEShapeMold CreateMoldTextCP(IVEShape shp, IVEEdge edge) {
            // Builds only a rectangle, with no glyph outlines. The edge needs rotation and size
            // parameters and at least one point, and GetText must not return null because DispText
            // is read below.
            Point[] pts	= LineChecker.NormalizeLines(edge.GetPointArray());
            using(GraphicsPath gp = new GraphicsPath(fm)) {
                using(Matrix m = new Matrix()) {
                    var r = (IEdgeRotationParamHolder)edge;
                    VETextParameter vtp = GetText(shp, edge);
                    double rot = r.RotationParam.GetRotationDegree(edge.RefShape);
                    // For gravity-holding edges the rotation is revised before the matrix is
                    // built, so the rectangle uses the revised angle.
                    if(edge is IDrawGravityParamHolder) {
                        rot = ((IDrawGravityParamHolder)edge).DrawGravityParam.ReviseDegree(rot, vtp.IsTextVertical);
                    }

                    m.Translate(pts[0].X, pts[0].Y);
                    m.Rotate((float)rot);
                    var s = (IEdgeSizeParamHolder)edge;
                    Rectangle rect = RectUtil.Point2Rect(new Point(0,0), s.SizeParam.EdgeSize);
                    bool isdrawn = false;
                    if(IsFill(edge)) {
                        gp.AddRectangle(rect);
                        isdrawn = true;
                    } else if(IsDrawFrame(edge)) {
                        gp.AddRectangle(rect);
                        Pen pen = GetPen(edge);
                        gp.Widen(pen);
                        isdrawn = true;
                    }
                    // Empty text with neither fill nor frame still yields the rectangle. Non-empty
                    // text with neither flag leaves the path empty.
                    if(string.IsNullOrEmpty(vtp.DispText) && !isdrawn) {
                        gp.AddRectangle(rect);
                    }
                    gp.Transform(m);
                    return( CreateMold(gp) );
                }
            }
        }
        //==================================================================================
        /// <summary>メタファイル図形の生成</summary>
        public virtual IVEShapeMold CreateMoldMetafile(IVEShape shp, IVEEdge edge) {
            Point[] pts		= LineChecker.NormalizeLines(edge.GetPointArray());
            if(pts.Length < 2)
                return(CreateMoldPoint(shp,edge,pts[0]));
            using(GraphicsPath gp = new GraphicsPath(fm)) {
                Rectangle rect = RectUtil.Point2Rect(pts[0], pts[1]);
                // Metafile and bitmap edges occupy their whole frame rectangle; no pen or fill
                // flags apply.
                gp.AddRectangle(rect);
                return(CreateMold(gp));
            }
        }

        //==================================================================================
        /// <summary>ビットマップ図形の生成</summary>
        public virtual IVEShapeMold CreateMoldBitmap(IVEShape shp, IVEEdge edge) {
            Point[] pts		= LineChecker.NormalizeLines(edge.GetPointArray());
            if(pts.Length < 2)
                return(CreateMoldPoint(shp,edge,pts[0]));
            using(GraphicsPath gp = new GraphicsPath(fm)) {
                Rectangle rect = RectUtil.Point2Rect(pts[0], pts[1]);
                gp.AddRectangle(rect);
                return(CreateMold(gp));
            }
        }
        //	指定式 矩形の生成
        public virtual IVEShapeMold CreateMoldBitmapCP(IVEShape shp, IVEEdge edge) {
            //	雛型作成
            Point[] pts			= LineChecker.NormalizeLines(edge.GetPointArray());
            // This cast requires the edge to be a VEEdgeBitmapCP. Any other type throws
            // InvalidCastException.
            var meicp			= (VEEdgeBitmapCP)edge;
            using(var gp		= new GraphicsPath(fm)) {
                using(var m	    = new Matrix()) {
                    // Rotation comes from the bitmap edge's RotationParam and size from
                    // ImportSizeParam. The shape is placed with the same prepend order as
                    // CreateMoldRectangleCP.
                    float rot = (float)meicp.RotationParam.GetRotationDegree(edge.RefShape);
                    m.Translate(pts[0].X, pts[0].Y);
                    m.Rotate(rot);
                    Rectangle rect		= RectUtil.Point2Rect(
                        new Point(0,0), meicp.ImportSizeParam.EdgeSize);
                    gp.AddRectangle(rect);
                    gp.Transform(m);
                    return(CreateMold(gp));
                }
            }
        }

        //==================================================================================
        //==================================================================================
        //==================================================================================
        /// <summary>点の高速生成</summary>
        protected void addPoint(GraphicsPath gp, Point pt, int size)
        {
            // The point marker is the ellipse in the rectangle that RectUtil.Point2Rect makes from
            // pt and size.
            Rectangle rect = RectUtil.Point2Rect(pt, size);
            gp.AddEllipse(rect);
        }
        /// <summary>テキストの生成</summary>
        protected bool addText(GraphicsPath gp, IVEShape shp, IVEEdge edge, Rectangle rect)
        {
            // Resolves the text, pooled font and pooled format for the edge, then hands off to the
            // full overload. tp.DispText is passed unchanged, so empty text returns false there.
            VETextParameter tp	= GetText(shp, edge);
            Font gf				= GetFont(tp);
            StringFormat sf		= GetStringFormat(tp);
            return(addText(gp, edge, rect, gf, sf, tp.DispText, tp));
        }
        /// <summary>囲み線部の生成</summary>
        protected virtual void addTextEnclose(GraphicsPath gp, VETpEnclose tpe, Rectangle rcEnc) {
            // Widen affects everything already in gp. In CreateMoldTextP2, gp is still empty at
            // this call, so only the enclosure rectangle is widened. With neither fill nor frame,
            // nothing is added.
            Pen pen = GetPen(tpe);
            if(IsFill(tpe)) {
                gp.AddRectangle(rcEnc);
            } else {
                if(IsDrawFrame(tpe)) {
                    gp.AddRectangle(rcEnc);
                    gp.Widen(pen);
                }
            }
        }
        protected bool addText(GraphicsPath gpStr, IVEEdge edge, Rectangle rect, Font f,
                StringFormat sf, string txt, VETextParameter  tp) {
            // False tells callers to use a fallback shape: either the text is empty or the margins
            // trim the rectangle to an empty area.
            if(string.IsNullOrEmpty(txt))
                return false;
            Margins margins = GetMargin(tp);
            var rcfDisp = (RectangleF)RectUtil.TrimMargin(rect, margins);
            if(rcfDisp.IsEmpty)
                return false;

            // AutoSize only shrinks the font to fit rcfDisp and never grows it. VEEdgeTextP2 edges
            // are skipped; their rectangle is derived from the measured text in CreateMoldTextP2.
            if((tp.TextFormat.Trim == StringFormatParameter.Trimmings.AutoSize) &&
                    !(edge is VEEdgeTextP2)) {
                SizeF sz;
                using(Graphics g= RefControl.CreateGraphics()) {
                    sz = g.MeasureString(txt, f, new PointF(0,0), sf);
                }
                // rc stays -1 when the text fits; otherwise it is the smaller of the width and
                // height ratios. Text 200x30 in a 100x40 box gives 0.5, so size 10 becomes 5; text
                // 200x100 gives 0.5 and 0.4, so 0.4 wins.
                float rc = -1;
                if(sz.Width > rcfDisp.Width) {
                    rc = (rcfDisp.Width / sz.Width);
                }
                if(sz.Height > rcfDisp.Height) {
                    float rc2 = (rcfDisp.Height / sz.Height);
                    if(rc > 0) {
                        if(rc2 < rc)
                            rc = rc2;
                    } else {
                        rc = rc2;
                    }
                }
                if(rc > 0) {
                    float fsize = f.Size * rc;
                    FontParameter fp = (FontParameter)tp.GdiFontParam.Clone();
                    // The shrunk size is clamped to at least 2. It is set on a Clone() of the
                    // text's font parameter rather than on tp.GdiFontParam itself.
                    if(fsize < 2) {
                        fsize = 2;
                    }
                    fp.Size = fsize;
                    f = RefPool.GetPoolFont(fp);
                }
            }

            // Horizontal Justify text is laid out one character per equal-width cell. A 100 wide
            // area with 4 characters gives cells 25 wide at x, x+25, x+50 and x+75, with the count
            // taken from tp.DispText.
            if(!tp.TextFormat.Vertically &&
                    tp.TextFormat.Alignment == StringFormatParameter.Alignments.Justify) {	//縦位置揃は字間調整
                float ch_wid	= rcfDisp.Width / tp.DispText.Length;
                float x			= rcfDisp.X;
                for(int i=0; i<tp.DispText.Length; i++) {
                    string s			= new string(tp.DispText[i],1);
                    RectangleF ch_rect	= new RectangleF(x, rcfDisp.Y, ch_wid, rcfDisp.Height);
                    gpStr.AddString(s, f.FontFamily, (int)f.Style, f.Size, ch_rect, sf);
                    x			       += ch_wid;
                }
                return true;
            }
            // Vertical text with Justify line alignment gets the same treatment along the height,
            // one character per equal-height cell.
            if(tp.TextFormat.Vertically &&
                    tp.TextFormat.LineAlignment == StringFormatParameter.Alignments.Justify) {	//横位置揃は行間調整
                float line_hgt	= rcfDisp.Height / tp.DispText.Length;
                float y			= rcfDisp.Y;
                for(int i=0; i<tp.DispText.Length; i++) {
                    string s			= new string(tp.DispText[i],1);
                    RectangleF ch_rect	= new RectangleF(rcfDisp.X, y, rcfDisp.Width, line_hgt);
                    gpStr.AddString(s, f.FontFamily, (int)f.Style, f.Size, ch_rect, sf);
                    y			       += line_hgt;
                }
                return true;
            }
            // Without justification, the whole string is laid out in the trimmed area with the
            // given format.
            gpStr.AddString(txt, f.FontFamily, (int)f.Style, f.Size, rcfDisp, sf);
            return true;
        }
        //==============================================
        //	破棄
        public virtual void Dispose()
        {
            // Each setter disposes the object it replaces, so assigning null releases the default
            // pen, font and format. Pens, fonts and formats obtained from RefPool are not touched
            // here.
            DefaultPen			= null;
            DefaultFont			= null;
            DefaultStringFormat	= null;
        }
    }
}
