/*
 * Draws a grid of major and minor lines plus page and draw outlines in a Windows Forms control,
 * working in logical units that a scaling object converts to pixels. DGridGdiParams holds the pen
 * settings in PenIDs order, and DGridGdiObjs turns them into pens for a single paint pass.
 * DGridPageParams keeps the page rectangle, the draw rectangle, the margin between them and an
 * optional document rectangle, and each setter ends in UpdateLusPageRect so the scaling object's
 * page rectangle follows ScrollOffset. Init must run before any setter, because UpdateLusPageRect
 * writes to the scaling object that Init creates. DrawingGridControl reads a DGridPageParams given
 * through SetPageParam, and every paint dereferences it, so it must be set before the control
 * paints.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

using DrawUtil = WelmeRex.DrawUtil;
using DrawFW = WelmeRex.DrawUtil.DrawFW;
using GdiUtil = WelmeRex.DrawUtil.GdiUtils;
using LUnits = WelmeRex.DrawUtil.LogicalScalings;

using GuiLib = WelmeRex.GuiLib;
using Rulers = WelmeRex.GuiLib.Rulers;

namespace WelmeRex.GuiLib.DrawingGrids
{
    /// <summary>
    /// DrawingGridControlのために使用するペン
    /// </summary>
    public class DGridGdiObjs : GdiUtil.GdiObjects
    {
        /// <summary>
        /// 作成子
        /// </summary>
        /// <param name="res"></param>
        public DGridGdiObjs(DGridGdiParams res)
        {
            // Pens are added in the order res.PenParams yields them, while the properties below
            // index by PenIDs, so that order has to be Page, DivMajor, DivMinor.
            this.pen_lst.Capacity = (int)DGridGdiParams.PenIDs.NPenIDs;

            // Each pen is created here, one per parameter; the paint handler builds this object
            // inside a using block, so the pens live for a single paint.
            foreach (var pen in res.PenParams)
                this.pen_lst.Add(pen.CreateGdiObject());
        }

        /// <summary>
        /// ページ
        /// </summary>
        public Pen PagePen
        {
            // Reads by fixed index; the setter replaces the entry in place rather than appending.
            get { return this.pen_lst[(int)DGridGdiParams.PenIDs.Page]; }
            set { this.pen_lst[(int)DGridGdiParams.PenIDs.Page] = value; }
        }

        /// <summary>
        /// Div Major
        /// </summary>
        public Pen DivMajorPen
        {
            get { return this.pen_lst[(int)DGridGdiParams.PenIDs.DivMajor]; }
            set { this.pen_lst[(int)DGridGdiParams.PenIDs.DivMajor] = value; }
        }

        /// <summary>
        /// Div Minor
        /// </summary>
        public Pen DivMinorPen
        {
            get { return this.pen_lst[(int)DGridGdiParams.PenIDs.DivMinor]; }
            set { this.pen_lst[(int)DGridGdiParams.PenIDs.DivMinor] = value; }
        }
    }

    /// <summary>
    /// DrawingGridControlの描画ツール定義
    /// </summary>
    public class DGridGdiParams : GdiUtil.GdiParams
    {
        /// <summary>
        /// 線
        /// </summary>
        public enum PenIDs
        {
            /// <summary>
            /// Values double as list indexes, so their order must match the order pens are added in
            /// the constructor.
            /// </summary>
            Page     ,
            DivMajor ,
            DivMinor ,
            /// <summary>
            /// Count of pens, used for list capacity; it is not a pen itself.
            /// </summary>
            NPenIDs
        }

        /// <summary>
        /// 作成子
        /// </summary>
        public DGridGdiParams()
        {
            /// 定義
            pen_res_lst.Capacity = (int)DGridGdiParams.PenIDs.NPenIDs;

            // Exactly three parameters are added, in Page, DivMajor, DivMinor order, which is what
            // the PenIDs indexing relies on; reordering these blocks swaps the pens.
            GdiUtil.PenParameter pen_param;
            pen_param = new GdiUtil.PenParameter();
            pen_param.Color = Color.FromArgb(127, 127, 127);
            // Inset alignment keeps the page outline visible when the rectangle becomes negative,
            // for example after the page is shifted to be relative to the draw area.
            pen_param.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;    /// 内側に線を描くようにしないと負になった時に線が出てこない
            this.pen_res_lst.Add(pen_param);
            pen_param = new GdiUtil.PenParameter();
            // Major grid lines are light gray and minor ones (240) lighter still, so major lines
            // stand out against the white background.
            pen_param.Color = Color.FromArgb(224, 224, 224);
            this.pen_res_lst.Add(pen_param);
            pen_param = new GdiUtil.PenParameter();
            pen_param.Color = Color.FromArgb(240, 240, 240);
            this.pen_res_lst.Add(pen_param);
        }

        /// <summary>
        /// ページ
        /// </summary>
        public GdiUtil.PenParameter PagePenParam
        {
            // Index lookup by PenIDs; the setter overwrites the existing entry.
            get { return this.pen_res_lst[(int)DGridGdiParams.PenIDs.Page]; }
            set { this.pen_res_lst[(int)DGridGdiParams.PenIDs.Page] = value; }
        }

        /// <summary>
        /// Div Major
        /// </summary>
        public GdiUtil.PenParameter DivMajorPenParam
        {
            get { return this.pen_res_lst[(int)DGridGdiParams.PenIDs.DivMajor]; }
            set { this.pen_res_lst[(int)DGridGdiParams.PenIDs.DivMajor] = value; }
        }

        /// <summary>
        /// Div Minor
        /// </summary>
        public GdiUtil.PenParameter DivMinorPenParam
        {
            get { return this.pen_res_lst[(int)DGridGdiParams.PenIDs.DivMinor]; }
            set { this.pen_res_lst[(int)DGridGdiParams.PenIDs.DivMinor] = value; }
        }
    }

    /// <summary>
    /// DrawingGridControlの定義のためのコンテナ
    /// PageParam, RulerScaleH, RulerScaleV, LogicalUnitScalingBaseを管理する
    /// </summary>
    public class DGridPageParams
    {
        /// <summary>
        /// 座標の原点位置を示す
        /// </summary>
        public enum CoordinateModes
        {
            PageRange,              /// Page位置が原点
            DrawRange,              /// Draw位置（Margin分をPageから外した位置）が原点
            /// <summary>
            /// Uses the document rectangle inflated by DocAreaInflateSize, or an empty rectangle
            /// when no document rectangle is set.
            /// </summary>
            DocumentRange,          
            /// <summary>
            /// Union of the page rectangle and the inflated document rectangle; page only when
            /// there is no document rectangle.
            /// </summary>
            DocumentAndPageRange,
            /// <summary>
            /// Union of the draw rectangle and the inflated document rectangle; draw only when
            /// there is no document rectangle.
            /// </summary>
            DocumentAndDrawRange
        }

        //-=====
        /// <summary>
        /// LogicalUnitScaling
        /// </summary>
        protected LUnits.LogicalUnitScaling4Contorl dgp_lus;

        /// <summary>
        /// ページ矩形：LogicalUnit(HM)
        /// </summary>
        protected Rectangle page_rect_lp;

        /// <summary>
        /// 描画矩形：LogicalUnit(HM)
        /// </summary>
        protected Rectangle draw_rect_lp;

        /// <summary>
        /// Document矩形：LogicalUnit(HM)（マージンを付加しない）
        /// </summary>
        protected Rectangle? doc_rect_lp;

        /// <summary>
        /// GridView、z-Orderの原点
        /// </summary>
        protected CoordinateModes grid_offset;

        /// <summary>
        /// Ruler、z-Orderの原点
        /// </summary>
        protected CoordinateModes ruler_offset;

        /// <summary>
        /// Scroll,Max,Minの原点
        /// </summary>
        protected CoordinateModes scroll_offset;

        /// <summary>
        /// Rulerに表示するスケール情報：ドキュメントの条件で設定する
        /// </summary>
        protected Rulers.RulerScale rs_horiz = new Rulers.RulerScale();

        /// <summary>
        /// Rulerに表示するスケール情報：ドキュメントの条件で設定する
        /// </summary>
        protected Rulers.RulerScale rs_vert = new Rulers.RulerScale();

        /// <summary>
        /// ページ情報に付加するマージン
        /// </summary>
        protected System.Drawing.Printing.Margins page_margin = new System.Drawing.Printing.Margins();

        /// <summary>
        /// ドキュメント（ページ、描画と比較したい情報）矩形に付加するサイズ
        /// </summary>
        protected Size doc_inflate_size = new Size(100, 100);

        //-=====
        /// <summary>
        /// HRuler設定
        /// </summary>
        public Rulers.RulerScale RulerScaleH
        {
            get { return this.rs_horiz; }
        }

        /// <summary>
        /// VRuler設定
        /// </summary>
        public Rulers.RulerScale RulerScaleV
        {
            get { return this.rs_vert; }
        }

        /// <summary>
        /// ページ矩形
        /// </summary>
        public Rectangle PageArea
        {
            get { return this.page_rect_lp; }
        }

        /// <summary>
        /// 描画矩形
        /// </summary>
        public Rectangle DrawArea
        {
            get { return this.draw_rect_lp; }
        }

        /// <summary>
        /// ドキュメントをinflateした矩形
        /// </summary>
        public Rectangle DocArea
        {
            get
            {
                // With no document rectangle this returns Rectangle.Empty instead of inflating
                // anything.
                if (this.doc_rect_lp == null)
                    return Rectangle.Empty;

                var r = this.doc_rect_lp.Value;
                // Rectangle is a value type, so only the copy grows; e.g. document (0,0,1000,500)
                // with 100x100 becomes (-100,-100,1200,700).
                r.Inflate(this.DocAreaInflateSize);

                return r;
            }
        }

        /// <summary>
        /// Docサイズに付加するサイズ
        /// </summary>
        public Size DocAreaInflateSize
        {
            get { return this.doc_inflate_size; }
            // Does not refresh the scaling object; the new size takes effect at the next
            // UpdateLusPageRect.
            set { this.doc_inflate_size = value; }
        }

        /// <summary>
        /// ページ情報に付加するマージン
        /// </summary>
        public System.Drawing.Printing.Margins Margin
        {
            get { return this.page_margin; }
        }

        /// <summary>
        /// LogicalUnitScaling
        /// </summary>
        public LUnits.LogicalUnitScalingBase Lus
        {
            // Exposed as the base type; null before Init.
            get { return this.dgp_lus; }
        }

        /// <summary>
        /// ペインタ原点
        /// </summary>
        public CoordinateModes GridOffset
        {
            get { return this.grid_offset; }
            // Read by DrawingGridControl to choose how far grid lines extend.
            set { this.grid_offset = value; }
        }

        /// <summary>
        /// ルーラー原点
        /// </summary>
        public CoordinateModes RulerOffset
        {
            get { return this.ruler_offset; }
            // Read only by UpdateDocumentSize: PageRange uses the page rectangle, every other mode
            // uses the draw rectangle.
            set { this.ruler_offset = value; }
        }

        /// <summary>
        /// Scroll,Max,Min原点
        /// </summary>
        public CoordinateModes ScrollOffset
        {
            get { return this.scroll_offset; }
            // Read by UpdateLusPageRect and UpdateScrollSize; setting it does not refresh either,
            // so call them afterwards.
            set { this.scroll_offset = value; }
        }

        /// <summary>
        /// 内部変数初期化
        /// </summary>
        /// <param name="c"></param>
        /// <param name="rcPage"></param>
        /// <param name="m"></param>
        public void Init(Control c, Rectangle rcPage, System.Drawing.Printing.Margins m = null)
        {
            // Built with page_rect_lp's current value, which is empty on a first call;
            // SetPageAndMargin below then sets the real page rectangle through UpdateLusPageRect.
            this.dgp_lus = new LUnits.LogicalUnitScaling4Contorl(LUnits.LogicalUnitScalingBase.LogicalUnit.HM, this.page_rect_lp);
            this.dgp_lus.SetCtrl(c);

            this.rs_horiz = new Rulers.RulerScale();
            this.rs_vert  = new Rulers.RulerScale();

            this.SetPageAndMargin(rcPage, m);
        }

        /// <summary>
        /// ページ矩形を設定
        /// </summary>
        /// <param name="rcPage"></param>
        public void SetPageAndMargin(Rectangle rcPage, System.Drawing.Printing.Margins m = null)
        {
            // Draw rectangle is the page shrunk by the margin, e.g. page (0,0,2970,2100) with 100
            // on each side gives draw (100,100,2770,1900).
            this.page_rect_lp = rcPage;

            if (m == null)
            {
                this.draw_rect_lp = rcPage;
                this.CopyMargin(null); ;
            }
            else
            {
                this.draw_rect_lp = Rectangle.FromLTRB(
                      rcPage.Left  + m.Left
                    , rcPage.Top + m.Top
                    , rcPage.Right - m.Right
                    , rcPage.Bottom - m.Bottom);

                this.CopyMargin(m);
            }

            this.UpdateLusPageRect();
        }

        /// <summary>
        ///ページ矩形を設定<para />
        ///ページと描画の原点を共通にし描画基準に作る
        /// </summary>
        /// <param name="rcPage"></param>
        public void SetPageAndMarginBaseDraw(Rectangle rcPage, System.Drawing.Printing.Margins m = null)
        {
            // Without a margin the rectangles are stored as given and not shifted, even if rcPage
            // is away from the origin.
            if (m == null)
            {
                this.page_rect_lp = rcPage;
                this.draw_rect_lp = rcPage;

                this.CopyMargin(null);
            }
            else
            {
                this.page_rect_lp = rcPage;
                this.draw_rect_lp = Rectangle.FromLTRB(
                      rcPage.Left + m.Left
                    , rcPage.Top + m.Top
                    , rcPage.Right - m.Right
                    , rcPage.Bottom - m.Bottom);

                this.CopyMargin(m);

                /// PageをDraw相対に
                this.page_rect_lp.Offset(-this.draw_rect_lp.X, -this.draw_rect_lp.Y);
                this.draw_rect_lp.X = 0;
                this.draw_rect_lp.Y = 0;
            }

            this.UpdateLusPageRect();
        }

        /// <summary>
        /// 描画矩形を設定
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="m"></param>
        public void SetDrawAreaAndMargin(Rectangle rc, System.Drawing.Printing.Margins m = null)
        {
            // Inverse of SetPageAndMargin: the given rectangle is the draw area and the page grows
            // outward by the margin.
            this.draw_rect_lp = rc;

            if (m == null)
            {
                this.page_rect_lp = rc;
                this.CopyMargin(null);
            }
            else
            {
                this.page_rect_lp = Rectangle.FromLTRB(
                      rc.Left   - m.Left
                    , rc.Top    - m.Top
                    , rc.Right  + m.Right
                    , rc.Bottom + m.Bottom);
                this.CopyMargin(m);
            }

            this.UpdateLusPageRect();
        }

        /// <summary>
        /// ページとマージンの矩形を別に設定
        /// </summary>
        /// <param name="rcPage"></param>
        /// <param name="rcDraw"></param>
        public void SetPageAndDrawArea(Rectangle rcPage, Rectangle rcDraw)
        {
            /// 設定
            this.page_rect_lp = rcPage;
            this.draw_rect_lp = rcDraw;

            /// 計算
            int     m_left  = rcDraw.Left    - rcPage.Left;
            int     m_top   = rcDraw.Top     - rcPage.Top;
            int     m_right = rcPage.Right   - rcDraw.Right;
            int     m_bottom= rcPage.Bottom  - rcDraw.Bottom;

            /// 代入
            this.page_margin.Left   = m_left;
            this.page_margin.Top    = m_top;
            this.page_margin.Right  = m_right;
            this.page_margin.Bottom = m_bottom;
        
            /// ページ矩形を更新
            this.UpdateLusPageRect();
        }

        /// <summary>
        /// マージンをコピーする
        /// </summary>
        /// <param name="m"></param>
        protected void CopyMargin(System.Drawing.Printing.Margins m)
        {
            // A null margin zeroes all four sides instead of clearing the reference.
            if (m == null)
            {
                this.page_margin.Left   = 0;
                this.page_margin.Top    = 0;
                this.page_margin.Right  = 0;
                this.page_margin.Bottom = 0;
                return;
            }

            this.page_margin.Left   = m.Left;
            this.page_margin.Top    = m.Top;
            this.page_margin.Right  = m.Right;
            this.page_margin.Bottom = m.Bottom;
        }

        /// <summary>
        /// ページ矩形更新
        /// </summary>
        public void UpdateLusPageRect()
        {
            // Chooses the rectangle the scaling object treats as its page; this switch must stay
            // in step with the one in UpdateScrollSize, or scrolling and scaling would use
            // different extents.
            switch (this.ScrollOffset)
            {
                case (CoordinateModes.PageRange):
                    this.dgp_lus.PageRect = this.PageArea;
                    break;
                case (CoordinateModes.DocumentRange):
                    this.dgp_lus.PageRect = this.DocArea;
                    break;
                case (CoordinateModes.DocumentAndPageRange):
                    this.dgp_lus.PageRect = this.DocAndPageRect();
                    break;
                case (CoordinateModes.DocumentAndDrawRange):
                    this.dgp_lus.PageRect = this.DocAndDrawRect();
                    break;
                case (CoordinateModes.DrawRange):
                // DrawRange and any unlisted value both fall back to the draw rectangle.
                default:
                    this.dgp_lus.PageRect = this.DrawArea;
                    break;
            }
        }

        /// <summary>
        /// ドキュメントサイズを求める
        /// </summary>
        public void UpdateDocumentSize()
        {
            // Sets ruler limits from page or draw rectangle only; the document rectangle plays no
            // part here. Left plus Width equals Right.
            if (this.RulerOffset == CoordinateModes.PageRange)
            {
                this.rs_horiz.Minimum = this.page_rect_lp.Left;
                this.rs_horiz.Maximum = this.page_rect_lp.Left + this.page_rect_lp.Width;

                this.rs_vert.Minimum = this.page_rect_lp.Top;
                this.rs_vert.Maximum = this.page_rect_lp.Top + this.page_rect_lp.Height;
            }
            else
            {
                this.rs_horiz.Minimum = this.DrawArea.Left;
                this.rs_horiz.Maximum = this.DrawArea.Left + this.DrawArea.Width;

                this.rs_vert.Minimum = this.DrawArea.Top;
                this.rs_vert.Maximum = this.DrawArea.Top + this.DrawArea.Height;
            }
        }

        /// <summary>
        /// スクロールバー更新
        /// </summary>
        /// <param name="visibleRect">ViewportAreaLU</param>
        /// <param name="hscr"></param>
        /// <param name="vscr"></param>
        public void UpdateScrollSize(Rectangle visibleRect, HScrollBar hscr, VScrollBar vscr)
        {
            // Same mode choice as UpdateLusPageRect, so the scroll range covers the same area the
            // scaling object uses.
            Rectangle r = this.DrawArea;
            switch (this.ScrollOffset)
            {
                case (CoordinateModes.PageRange):
                    r = this.PageArea;
                    break;
                case (CoordinateModes.DocumentRange):
                    r = this.DocArea;
                    break;
                case (CoordinateModes.DocumentAndPageRange):
                    r = this.DocAndPageRect();
                    break;
                case (CoordinateModes.DocumentAndDrawRange):
                    r = this.DocAndDrawRect();
                    break;
                case (CoordinateModes.DrawRange):
                default:
                    r = this.DrawArea;
                    break;
            }

            /// 可視領域が大きかったら補正
            int horiz_min  = r.Left;
            int horiz_max   = r.Right;

            if (visibleRect.Width > r.Width)
            {
                int delt    = visibleRect.Width - r.Width;
                // Integer division drops an odd remainder, so a difference of 1001 widens each
                // side by 500.
                delt        /= 2;
                horiz_min   -= delt;
                horiz_max   += delt;
            }


            /// 可視領域が大きかったら補正
            int vert_min  = r.Top;
            int vert_max   = r.Bottom;

            if (visibleRect.Height > r.Height)
            {
                int delt    = visibleRect.Height - r.Height;
                delt        /= 2;
                vert_min    -= delt;
                vert_max    += delt;
            }

            // LargeChange equals the visible size, so the thumb represents the visible part of the
            // range.
            hscr.Minimum    = horiz_min;
            hscr.Maximum    = horiz_max;
            hscr.LargeChange = visibleRect.Width;
            // Under 10 logical units of view this becomes 0.
            hscr.SmallChange = visibleRect.Width / 10;

            vscr.Minimum     = vert_min;
            vscr.Maximum     = vert_max;
            vscr.LargeChange = visibleRect.Height;
            vscr.SmallChange = visibleRect.Height / 10;


            // Highest useful Value keeps the view inside Maximum; e.g. range -500..2500 with
            // LargeChange 3000 gives hMax -500, which the next line raises to Minimum and Value is
            // clamped to.
            int hMax = hscr.Maximum - hscr.LargeChange;
            if (hMax < hscr.Minimum)     hMax = hscr.Minimum;
            if (hscr.Value > hMax)    hscr.Value = hMax;

            int vMax = vscr.Maximum - vscr.LargeChange;
            if (vMax < vscr.Minimum) vMax = vscr.Minimum;
            if (vscr.Value > vMax) vscr.Value = vMax;
        }

        /// <summary>
        /// ルーラー更新
        /// </summary>
        public void UpdateRuler()
        {
            // Step sizes depend on the current scaling, so this must follow any zoom or page
            // change.
            this.rs_horiz.RecalcStep(this.Lus);
            this.rs_vert.RecalcStep(this.Lus);
        }

        /// <summary>
        /// ドキュメント矩形をクリア
        /// </summary>
        public void ClearDocRect()
        {
            // Refreshes the scaling object but not the scroll bars; callers need UpdateScrollSize
            // to resize them.
            this.doc_rect_lp = null;
            this.UpdateLusPageRect();
        }

        /// <summary>
        /// ドキュメント矩形に追加
        /// </summary>
        /// <param name="rcLP"></param>
        /// <returns>true=ドキュメント矩形が更新された </returns>
        public bool AddDocRect(Rectangle rcLP)
        {
            if (this.doc_rect_lp == null)
            {
                /// 未定義だったら追加
                this.doc_rect_lp = new Rectangle(rcLP.Location, rcLP.Size);
                this.UpdateLusPageRect();
                return true;
            }

            // A rectangle already inside the extent leaves it as is; e.g. (0,0,100,100) plus
            // (50,50,10,10) returns false, while adding (90,90,50,50) yields (0,0,140,140) and
            // returns true.
            Rectangle rc = Rectangle.Union(this.doc_rect_lp.Value, rcLP);
            if (rc.Equals(this.doc_rect_lp.Value))
            {
                /// 同じだったら、更新無しとして戻る
                return false;
            }

            /// 変更？
            this.doc_rect_lp = rc;
            this.UpdateLusPageRect();
            return true;
        }

        /// <summary>
        /// ドキュメント情報を考慮したページ矩形を返す
        /// </summary>
        /// <returns></returns>
        public Rectangle DocAndPageRect()
        {
            /// ドキュメント矩形が未定義
            if (this.doc_rect_lp == null)
                return this.PageArea;

            // Same inflation as DocArea, done inline on the stored value.
            Rectangle doc_rect_lp = Rectangle.Inflate(this.doc_rect_lp.Value, this.doc_inflate_size.Width, this.doc_inflate_size.Height);

            /// Docに便乗して大きくする
            return Rectangle.Union(this.PageArea, doc_rect_lp);
        }

        /// <summary>
        /// ドキュメント情報を考慮した描画矩形を返す
        /// </summary>
        /// <returns></returns>
        public Rectangle DocAndDrawRect()
        {
            /// ドキュメント矩形が未定義
            if (this.doc_rect_lp == null)
                return this.DrawArea;

            Rectangle doc_rect_lp = Rectangle.Inflate(this.doc_rect_lp.Value, this.doc_inflate_size.Width, this.doc_inflate_size.Height);

            /// Docに便乗して大きくする
            return Rectangle.Union(this.DrawArea, doc_rect_lp);
        }
    }

    /// <summary>
    /// Paints the grid and outlines in logical units and implements ITrimPos by snapping points
    /// through the ruler scales; it reads but does not own the page parameters.
    /// </summary>
    public class DrawingGridControl : UserControl, DrawFW.ITrimPos
    {
        /// 描画ツール
        protected DGridGdiParams gdi_prms;

        /// 描画定義
         protected DGridPageParams ref_page_param;

         /// <summary>
        /// 操作テキストボックス
        /// </summary>
        protected TextBox text_box_dynamic;

        /// <summary>
        /// 丸め込みの有無
        /// </summary>
        public bool EnableTrim { get; set; } = true;

        public DrawingGridControl()
        {
            /// 描画ツール
            this.gdi_prms = new DGridGdiParams();

            // Resize only invalidates, because the painted range is computed from the client size
            // at paint time.
            this.Paint += new PaintEventHandler(this.PaintGrid);
            this.Resize += new EventHandler(this.ResizeFunc);
            // Avoids flicker from drawing every grid line directly to the screen.
            this.DoubleBuffered = true;
        }

        /// <summary>
        /// ページ情報
        /// </summary>
        public DGridPageParams RefPageParam
        {
            get { return this.ref_page_param; }
        }

        /// <summary>
        /// 定義
        /// </summary>
        public Rulers.RulerScale RefRsH
        {
            // These pass through RefPageParam, so they need SetPageParam to have been called.
            get { return this.RefPageParam.RulerScaleH; }
        }

        /// <summary>
        /// 定義
        /// </summary>
        public Rulers.RulerScale RefRsV
        {
            get { return this.RefPageParam.RulerScaleV; }
        }

        /// <summary>
        /// 定義
        /// </summary>
        public LUnits.LogicalUnitScalingBase RefLus
        {
            get { return this.RefPageParam.Lus; }
        }

        public TextBox TextBoxDynamic
        {
            get { return this.text_box_dynamic; }
        }

        public void SetPageParam(DGridPageParams pp)
        {
            // Stores the reference without repainting; the caller invalidates when needed.
            this.ref_page_param = pp;
        }

        //-==========

        /// <summary>
        /// V.A in LU
        /// </summary>
        /// <returns></returns>
        public Rectangle VisibleAreaLU()
        {
            // One pixel is removed so the right and bottom edges stay inside the client area,
            // clamped at 0 for a collapsed control, then converted to logical units when a scaling
            // object exists.
            Rectangle rc = this.ClientRectangle;
            rc.Height--;
            if (rc.Height < 0) rc.Height = 0;

            rc.Width--;
            if (rc.Width < 0) rc.Width = 0;

            if (this.RefLus != null)
            {
                rc = this.RefLus.DP2LP(rc);
            }

            return rc;
        }

        /// <summary>
        /// Y軸方向のStepを描画
        /// </summary>
        protected virtual void DrawYStep(Graphics g, DGridGdiObjs gdis, Rectangle rect)
        {
            _ = gdis.PagePen;
            var divMajorPen = gdis.DivMajorPen;
            var divMinorPen = gdis.DivMinorPen;

            int left_lu     = rect.Left;
            int right_lu    = rect.Right;
            int top         = rect.Top;
            int bottom      = rect.Bottom;

            // Only DrawRange and PageRange limit lines to those rectangles; the document modes
            // keep the visible rectangle passed in.
            switch (this.RefPageParam.GridOffset)
            {
                case (DGridPageParams.CoordinateModes.DrawRange):
                    /// Draw相対
                    left_lu     = this.RefPageParam.DrawArea.Left;
                    right_lu    = this.RefPageParam.DrawArea.Right;
                    top         = this.RefPageParam.DrawArea.Top;
                    bottom      = this.RefPageParam.DrawArea.Bottom;
                    break;

                case (DGridPageParams.CoordinateModes.PageRange):
                    /// ページ相対
                    left_lu     = this.RefPageParam.PageArea.Left;
                    right_lu    = this.RefPageParam.PageArea.Right;
                    top         = this.RefPageParam.PageArea.Top;
                    bottom      = this.RefPageParam.PageArea.Bottom;
                    break;
            }

            /// Subステップの補正
            int delta = top % this.RefRsV.SubStep;
            if (0 <= top)
            {
                top += this.RefRsV.SubStep - delta;
            }
            else
            {
                top -= delta;
            }

            for(int i = top; i < bottom; i +=  this.RefRsV.SubStep)
            {
                // Lines on a multiple of MainStep use the major pen, e.g. MainStep 500 with
                // SubStep 50 makes every tenth line major.
                if (i % this.RefRsV.MainStep == 0)
                {
                    Point p0 = new Point(left_lu, i);
                    Point p1 = new Point(right_lu, i);
                    g.DrawLine(divMajorPen, p0, p1);
                }
                else
                {
                    Point p0 = new Point(left_lu, i);
                    Point p1 = new Point(right_lu, i);
                    g.DrawLine(divMinorPen, p0, p1);
                }
            }
        }

        /// <summary>
        /// X軸方向のStepを描画
        /// </summary>
        protected virtual void DrawXStep(Graphics g, DGridGdiObjs gdis, Rectangle rect)
        {
            _ = gdis.PagePen;
            var divMajorPen = gdis.DivMajorPen;
            var divMinorPen = gdis.DivMinorPen;

            int top     = rect.Top;
            int bottom  = rect.Bottom;
            int left    = rect.Left;
            int right   = rect.Right;

            // Same extent choice as DrawYStep, applied to vertical lines.
            switch (this.RefPageParam.GridOffset)
            {
                case (DGridPageParams.CoordinateModes.DrawRange):
                    /// Draw相対
                    top     = this.RefPageParam.DrawArea.Top;
                    bottom  = this.RefPageParam.DrawArea.Bottom;
                    left    = this.RefPageParam.DrawArea.Left;
                    right   = this.RefPageParam.DrawArea.Right;
                    break;

                case (DGridPageParams.CoordinateModes.PageRange):
                    /// ページ相対
                    top     = this.RefPageParam.PageArea.Top;
                    bottom  = this.RefPageParam.PageArea.Bottom;
                    left    = this.RefPageParam.PageArea.Left;
                    right   = this.RefPageParam.PageArea.Right;
                    break;
            }

            /// Subステップの補正
            int delta = left % this.RefRsH.SubStep;
            if (0 <= left)
            {
                left += this.RefRsH.SubStep - delta;
            }
            else
            {
                left -= delta;
            }

            for (int i = left; i < right; i += this.RefRsH.SubStep)
            {
                // Major pen on multiples of the horizontal MainStep, minor pen otherwise.
                if (i % this.RefRsH.MainStep == 0)
                {
                    Point p0 = new Point(i, top);
                    Point p1 = new Point(i, bottom);
                    g.DrawLine(divMajorPen, p0, p1);
                }
                else
                {
                    Point p0 = new Point(i, top);
                    Point p1 = new Point(i, bottom);
                    g.DrawLine(divMinorPen, p0, p1);
                }
            }
        }

        /// <summary>
        /// Grid用のPageを描画
        /// </summary>
        protected void DrawPageRect(Graphics g, DGridGdiObjs gdis, Rectangle rect)
        {
            var pagePen = gdis.PagePen;
            // Both outlines use the page pen with inset alignment, so they stay visible with the
            // negative page rectangle made by SetPageAndMarginBaseDraw.
            g.DrawRectangle(pagePen, this.RefPageParam.PageArea);

            g.DrawRectangle(pagePen, this.RefPageParam.DrawArea);
        }

        /// <summary>
        /// グリッド描画メインサブ
        /// </summary>
        protected void PaintGrid(object sender, PaintEventArgs e)
        {
            // Same one-pixel shrink as VisibleAreaLU, so painted and scrolled extents agree.
            Rectangle rc = this.ClientRectangle;
            rc.Height--;
            rc.Width--;

            // Saved so the logical-unit transform set below does not persist on this Graphics
            // after the grid is painted.
            var matOld = e.Graphics.Transform;
            if (this.RefLus != null)
            {
                // From here on drawing coordinates are logical units, which is why the rectangle
                // is converted with DP2LP too.
                e.Graphics.Transform = this.RefLus.MakePaintMatrix(e.Graphics);

                /// 論理的な描画範囲
                rc = this.RefLus.DP2LP(rc);
            }

            /// 描画
            using (var tDc = new DGridGdiObjs(this.gdi_prms))
            {
                // Grid lines go first so the page outlines paint over them.
                if (this.RefRsH != null && this.RefRsV != null)
                {
                    this.DrawXStep(e.Graphics, tDc, rc);
                    this.DrawYStep(e.Graphics, tDc, rc);
                }

                this.DrawPageRect(e.Graphics, tDc, rc);
            }

            // Restores the transform saved at the start of the paint.
            e.Graphics.Transform = matOld;
        }

        /// <summary>
        /// サイズ変更
        /// </summary>
        protected void ResizeFunc(object sender, System.EventArgs e)
        {
            this.Invalidate();
        }

        /// <summary>
        /// 座標の丸め込み<para />
        /// TrimPositionType.Triming：丸め込み<para />
        /// そのまま
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        public Point TrimPosition(Point src)
        {
            // Each axis is snapped by its own ruler scale through MouseMoveTrim; with EnableTrim
            // off the point is returned as given.
            if (this.EnableTrim)
            {
                /// リミット、０位置は丸め込む
                return new Point(
                      this.RefRsH.MouseMoveTrim(src.X)
                    , this.RefRsV.MouseMoveTrim(src.Y));
            }

            /// 丸め込まない
            return src;
        }
    }
}
