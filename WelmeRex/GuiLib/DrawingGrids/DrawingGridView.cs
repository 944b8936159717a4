/*
 * Combines a DrawingGridControl, horizontal and vertical rulers and scroll bars held by a
 * ScrollBarDecorator, and owns the DGridPageParams they all share. Page, zoom and size changes run
 * the same chain: ruler limits, layout of the grid control and scroll-bar visibility, scroll
 * ranges from the grid control's visible logical area, scroll values copied into the scaling
 * object's Position, ruler steps, then invalidation. The order matters, since UpdateScrollSize
 * reads the grid control's size that UpdateLayout has just set. Scrolling and zooming raise
 * ViewScrolled and ViewScaleChanged with the scaling object.
 */
using System.Windows.Forms;

using GuiUtil = WelmeRex.GuiUtil;
using DrawUtil = WelmeRex.DrawUtil;
using LUnits = WelmeRex.DrawUtil.LogicalScalings;
using Rulers = WelmeRex.GuiLib.Rulers;

namespace WelmeRex.GuiLib.DrawingGrids
{
    /// <summary>
    /// The rulers and grid control read the page parameters this view creates and owns.
    /// </summary>
    public class DrawingGridView : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// LUSで変更された時に発生する
        /// </summary>
        /// <param name="lus"></param>
        public delegate void ViewChangedEventHandler(LUnits.LogicalUnitScalingBase lus);

        /// <summary>
        /// Zoomスケールが変更される
        /// </summary>
        public event ViewChangedEventHandler ViewScaleChanged;

        /// <summary>
        /// 視野表示位置が変更された
        /// </summary>
        public event ViewChangedEventHandler ViewScrolled;

        /// <summary>
        /// 描画コントロール
        /// </summary>
        private DrawingGridControl drawingGridControl1;

        /// <summary>
        /// スクロールバー情報
        /// </summary>
        protected GuiUtil.ScrollDecorators.ScrollBarDecorator decorator;

        /// <summary>
        /// PageParam：ページ用
        /// </summary>
        protected DGridPageParams page_param;

        /// <summary>
        /// 操作テキストボックス
        /// </summary>
        protected System.Windows.Forms.TextBox text_box_dynamic;


        public DrawingGridView()
        {
            Rulers.HRuler hRuler1 = new Rulers.HRuler();
            Rulers.VRuler vRuler1 = new Rulers.VRuler();
            this.drawingGridControl1 = new DrawingGridControl();
            this.SuspendLayout();

            hRuler1.Location = new System.Drawing.Point(48, 8);
            hRuler1.Name = "hRuler1";
            hRuler1.Size = new System.Drawing.Size(176, 16);
            hRuler1.TabIndex = 2;

            vRuler1.Location = new System.Drawing.Point(0, 16);
            vRuler1.Name = "vRuler1";
            vRuler1.Size = new System.Drawing.Size(16, 68);
            vRuler1.TabIndex = 1;

            this.drawingGridControl1.BackColor = System.Drawing.SystemColors.Window;
            // These placement values are temporary; UpdateLayout later moves and sizes the grid
            // control from the decorator's main rectangle.
            this.drawingGridControl1.Location = new System.Drawing.Point(56, 48);
            this.drawingGridControl1.Name = "drawingGridControl1";
            this.drawingGridControl1.Size = new System.Drawing.Size(160, 136);
            this.drawingGridControl1.TabIndex = 0;
            this.drawingGridControl1.Text = "drawingGridControl1";

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.drawingGridControl1);
            this.Controls.Add(hRuler1);
            this.Controls.Add(vRuler1);
            this.Name = "DrawGridView";
            this.Size = new System.Drawing.Size(280, 232);
            this.ResumeLayout(false);

            //-==========
            this.decorator = new GuiUtil.ScrollDecorators.ScrollBarDecorator(this);
            // Gives the decorator the two rulers to manage alongside its scroll bars.
            this.decorator.SetDecoratorControls(hRuler1, vRuler1);

            //-==========
            /// 初期化
            this.SizeChanged += new System.EventHandler(this.OnSizeChanged);
            this.page_param = new DGridPageParams();

            // Default page sits at the origin with size LogicalUnitScalingBase.PageSizeHM_A4L, in
            // logical units.
            System.Drawing.Rectangle pageRect = new System.Drawing.Rectangle(new System.Drawing.Point(0, 0), LUnits.LogicalUnitScalingBase.PageSizeHM_A4L);
            // Must run before the grid control and rulers take references, because Init replaces
            // the scaling object and both ruler scales.
            this.page_param.Init(this, pageRect);

            this.drawingGridControl1.SetPageParam(this.PageParam);

            // Rulers hold direct references to the shared scale and scaling objects, so they
            // follow later zoom and scroll changes.
            hRuler1.ref_rs = this.PageParam.RulerScaleH;
            hRuler1.ref_lus = this.PageParam.Lus;

            vRuler1.ref_rs = this.PageParam.RulerScaleV;
            vRuler1.ref_lus = this.PageParam.Lus;

            // One handler serves both bars and tells them apart by ScrollOrientation.
            this.decorator.VScroll.Scroll += new ScrollEventHandler(this.ScrollBar_Scroll);
            this.decorator.HScroll.Scroll += new ScrollEventHandler(this.ScrollBar_Scroll);

            /// ドキュメント
            this.UpdateDocumentSize();

            //-==========
            this.UpdateLayout();
            this.UpdateScrollSize();
            this.UpdateRuler();
        }

        /// <summary>
        /// LUS
        /// </summary>
        public LUnits.LogicalUnitScalingBase LogicalUnitScaling
        {
            get { return this.PageParam.Lus; }
        }

        /// <summary>
        /// DrawingGridController
        /// </summary>
        public DrawingGridControl DrawingControl
        {
            get { return this.drawingGridControl1; }
        }

        /// <summary>
        /// スクロールバー情報
        /// </summary>
        public GuiUtil.ScrollDecorators.ScrollBarDecorator Decorator
        {
            get { return this.decorator; }
        }

        /// <summary>
        /// ページ
        /// </summary>
        public System.Drawing.Rectangle PageArea
        {
            get { return this.PageParam.PageArea; }
            set
            {
                // No margin is passed, so margins reset to zero and the draw area equals the page.
                this.PageParam.SetPageAndMargin(value);

                /// ドキュメント
                this.UpdateDocumentSize();

                this.UpdateLayout();
                this.UpdateScrollSize();
                this.UpdateRuler();
            }
        }

        /// <summary>
        /// 表示ページ定義
        /// </summary>
        public DGridPageParams PageParam
        {
            get { return this.page_param; }
        }

        public System.Windows.Forms.TextBox TextBoxDynamic
        {
            get { return this.text_box_dynamic; }
        }

        /// <summary>
        /// 得点図面表示用のテキストボックスを作成 for DynamicInput
        /// </summary>
        public void CreateTextBoxDynamic(int tabNo = 0)
        {
            // Each call builds and adds another hidden, disabled text box; the field only refers
            // to the latest one.
            this.text_box_dynamic  = new System.Windows.Forms.TextBox();
            this.text_box_dynamic.Enabled   = false;
            this.text_box_dynamic.Location  = new System.Drawing.Point(0, 0);
            this.text_box_dynamic.Name      = "text_box_dynamic";
            this.text_box_dynamic.Size      = new System.Drawing.Size(120, 19);
            this.text_box_dynamic.TabIndex  = tabNo;
            this.text_box_dynamic.Visible   = false;

            /// 親に教え込む
            this.Controls.Add(this.text_box_dynamic);
        }

        /// <summary>
        /// ドキュメントサイズを更新する
        /// </summary>
        public void UpdateDocumentSize()
        {
            this.PageParam.UpdateDocumentSize();
        }

        /// <summary>
        /// スクロールバーの位置・サイズ変更
        /// </summary>
        public void UpdateScrollSize()
        {
            // Visible area comes from the grid control's current size, so UpdateLayout has to run
            // first.
            System.Drawing.Rectangle rc = this.drawingGridControl1.VisibleAreaLU();
            this.PageParam.UpdateScrollSize(rc, this.decorator.HScroll, this.decorator.VScroll);

            /// 再描画
            this.UpdateViewPosition();
            this.InvalidateAll();
        }

        /// <summary>
        /// LUS.Positionを更新する
        /// </summary>
        public void UpdateViewPosition()
        {
            // The scroll values are logical units, so they become the scaling object's top-left
            // position directly.
            this.LogicalUnitScaling.Position = new System.Drawing.Point(this.decorator.HScroll.Value, this.decorator.VScroll.Value);

            this.InvalidateAll();
        }

        /// <summary>
        /// 座標を代入
        /// </summary>
        /// <param name="pt"></param>
        public void SetViewPosition(System.Drawing.Point pt)
        {
            // Upper limit is applied before the lower one, so when the range is smaller than
            // LargeChange the lower limit wins; e.g. range -500..2500 with LargeChange 3000 sets X
            // to -500.
            if (pt.X > this.decorator.HScroll.Maximum - this.decorator.HScroll.LargeChange) pt.X = this.decorator.HScroll.Maximum - this.decorator.HScroll.LargeChange;
            if (pt.X < this.decorator.HScroll.Minimum) pt.X = this.decorator.HScroll.Minimum;

            if (pt.Y > this.decorator.VScroll.Maximum - this.decorator.VScroll.LargeChange) pt.Y = this.decorator.VScroll.Maximum - this.decorator.VScroll.LargeChange;
            if (pt.Y < this.decorator.VScroll.Minimum) pt.Y = this.decorator.VScroll.Minimum;

            this.decorator.HScroll.Value = pt.X;
            this.decorator.VScroll.Value = pt.Y;

            this.UpdateViewPosition();
        }

        /// <summary>
        /// 座標変化量分
        /// </summary>
        /// <param name="ptDelt"></param>
        public void SetViewPositionDelt(System.Drawing.Point ptDelt)
        {
            // Relative move built on SetViewPosition, so the same clamping applies.
            int x = this.decorator.HScroll.Value + ptDelt.X;
            int y = this.decorator.VScroll.Value + ptDelt.Y;

            this.SetViewPosition(new System.Drawing.Point(x, y));
        }

        /// <summary>
        /// レイアウトの更新
        /// </summary>
        public void UpdateLayout()
        {
            // Page size in pixels at the current zoom decides which scroll bars are needed.
            System.Drawing.Size sz = this.LogicalUnitScaling.PageSizeDP;

            /// DrawingGridControlのサイズを求める
            bool fHVisile = false, fVVisile = false;

            // Showing one bar takes space from the other direction, so a second pass re-tests with
            // the bars chosen in the first; note TestCalcMainRect takes the vertical flag before
            // the horizontal one.
            System.Drawing.Rectangle rc = this.Decorator.TestCalcMainRect(this.ClientSize, fVVisile, fHVisile);
            if (sz.Width  > rc.Width) fHVisile = true;
            if (sz.Height > rc.Height) fVVisile = true;
            if (fHVisile | fVVisile)
            {
                rc = this.Decorator.TestCalcMainRect(this.ClientSize, fVVisile, fHVisile);
                if (sz.Width > rc.Width) fHVisile = true;
                if (sz.Height > rc.Height) fVVisile = true;
            }

            // Visibility is set before RecalcLayout so the main rectangle accounts for the bars.
            this.Decorator.BottomParam.CtrlVisible = fHVisile;
            this.Decorator.RightParam.CtrlVisible = fVVisile;

            //-----
            this.decorator.RecalcLayout(this.ClientRectangle);
            this.DrawingControl.Location = this.decorator.MainRect.Location;
            this.DrawingControl.Size = this.decorator.MainRect.Size;

            this.InvalidateAll();
        }

        /// <summary>
        /// ルーラー更新
        /// </summary>
        public void UpdateRuler()
        {
            this.PageParam.UpdateRuler();
        }

        /// <summary>
        /// すべて無効化
        /// </summary>
        public void InvalidateAll()
        {
            // The decorator's top and left controls are repainted too, so they redraw with the
            // view.
            this.DrawingControl.Invalidate();
            this.decorator.TopControl.Invalidate();
            this.decorator.LeftControl.Invalidate();
            this.Invalidate();
        }

        /// <summary>
        /// コントロールのサイズ変更
        /// </summary>
        protected void OnSizeChanged(object sender, System.EventArgs e)
        {
            // Layout first so UpdateScrollSize reads the new grid control size.
            this.UpdateLayout();

            /// 領域を計算
            this.UpdateScrollSize();
        }

        /// <summary>
        /// スクロールバー操作時発生
        /// </summary>
        private void ScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            // For ThumbPosition, EndScroll, First and Last the handler returns without updating
            // Position or raising ViewScrolled; other types such as ThumbTrack and increments are
            // applied.
            if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
            {
                /// 無視する場合
                switch(e.Type)
                {
                    case (ScrollEventType.ThumbPosition):
                    case (ScrollEventType.EndScroll):
                    case (ScrollEventType.First):
                    case (ScrollEventType.Last):
                        return;
                }

                // Value is set from NewValue so that UpdateViewPosition reads the new position.
                this.decorator.HScroll.Value = e.NewValue;
            }
            else
            {
                /// 無視する場合
                switch(e.Type)
                {
                    case (ScrollEventType.ThumbPosition):
                    case (ScrollEventType.EndScroll):
                    case (ScrollEventType.First):
                    case (ScrollEventType.Last):
                        return;
                }
                this.decorator.VScroll.Value = e.NewValue;
            }

            /// LogicalUnitScalingを更新
            this.UpdateViewPosition();

            /// 再描画
            this.InvalidateAll();

            // Raised only for scroll events that were applied above.
            this.OnViewScrolled();
        }

        //-==========

        /// <summary>
        /// ZoomInする
        /// </summary>
        public void ZoomIn()
        {
            // A changed scaling index changes the page size in pixels, so layout, scroll ranges
            // and ruler steps are all rebuilt in the usual order.
            this.PageParam.Lus.ScalingIndex++;

            /// スクロールバー更新
            this.UpdateLayout();
            this.UpdateScrollSize();
            this.UpdateRuler();

            this.OnViewScaleChanged();
        }

        /// <summary>
        /// ZoomOutする
        /// </summary>
        public void ZoomOut()
        {
            // Same rebuild as ZoomIn, in the opposite direction.
            this.PageParam.Lus.ScalingIndex--;

            /// スクロールバー更新
            this.UpdateLayout();
            this.UpdateScrollSize();
            this.UpdateRuler();

            this.OnViewScaleChanged();
        }

        #region   -==========

        /// <summary>
        /// 登録されたイベントハンドラを発生する
        /// </summary>
        public virtual void OnViewScaleChanged()
        {
            // Handlers receive the shared scaling object, not a copy of its values.
            if (ViewScaleChanged != null)
                ViewScaleChanged(this.PageParam.Lus);
        }

        /// <summary>
        /// 登録されたイベントハンドラを発生する
        /// </summary>
        public virtual void OnViewScrolled()
        {
            // Raised from ScrollBar_Scroll only; SetViewPosition and SetViewPositionDelt do not
            // call it.
            if (this.ViewScrolled != null)
                ViewScrolled(this.PageParam.Lus);
        }

        #endregion
    }
}
