/*
 * Lays out up to four decorator controls, such as rulers, around a main rectangle inside a host
 * control. SetDecoratorControls wraps each non-null control in a LayoutParam tagged with its side
 * and adds it to the host. RecalcLayout then subtracts the visible sides' thicknesses from the
 * client rectangle to get the main rectangle and places each decorator against its side. Thickness
 * is read from each decorator's current height or width, so that size must be set before layout.
 * TestCalcMainRect runs the same arithmetic for a trial size without moving anything.
 */
using System.Drawing;
using System.Windows.Forms;

namespace WelmeRex.GuiUtil.ControlDecorators
{
    /// <summary>
    /// 装飾コントロール１つ分の配置情報
    /// </summary>
    public class LayoutParam
    {
        /// <summary>
        /// 作成子
        /// </summary>
        /// <param name="c">装飾コントロール</param>
        /// <param name="side">配置する辺（Top, Left, Right, Bottom）</param>
        public LayoutParam(Control c, DockStyle side)
        {
            this.DockingControl = c;
            this.Side = side;
        }

        /// <summary>
        /// 装飾コントロール
        /// </summary>
        public Control DockingControl { get; }

        /// <summary>
        /// 配置する辺
        /// </summary>
        public DockStyle Side { get; }

        /// <summary>
        /// 表示するか
        /// </summary>
        public bool CtrlVisible { get; set; } = true;

        /// <summary>
        /// 厚み：上下はコントロールの高さ、左右は幅
        /// </summary>
        public int Thickness
        {
            get
            {
                // Any side other than Top or Bottom falls through to the width.
                if (this.Side == DockStyle.Top || this.Side == DockStyle.Bottom)
                    return this.DockingControl.Height;
                return this.DockingControl.Width;
            }
        }
    }

    /// <summary>
    /// ホストコントロールの中で、メイン矩形の上下左右に装飾コントロールを配置する
    /// </summary>
    public class ControlDecorator
    {
        /// <summary>
        /// 装飾コントロールを置くコントロール
        /// </summary>
        protected Control host;

        /// <summary>
        /// 各辺の配置情報：コントロールが無い辺はnull
        /// </summary>
        protected LayoutParam top_param, left_param, right_param, bottom_param;

        /// <summary>
        /// 最後に計算したメイン矩形
        /// </summary>
        protected Rectangle main_rect;

        /// <summary>
        /// Without a host, SetDecoratorControls still records the sides but adds no control and
        /// returns false.
        /// </summary>
        public ControlDecorator() { }

        public ControlDecorator(Control host)
        {
            this.host = host;
        }

        public LayoutParam BottomParam { get { return this.bottom_param; } }
        public LayoutParam RightParam { get { return this.right_param; } }

        public Control TopControl { get { return this.top_param == null ? null : this.top_param.DockingControl; } }
        public Control LeftControl { get { return this.left_param == null ? null : this.left_param.DockingControl; } }

        /// <summary>
        /// メイン矩形（RecalcLayoutの結果）
        /// </summary>
        public Rectangle MainRect { get { return this.main_rect; } }

        /// <summary>
        /// 装飾コントロールを設定する。nullの辺は何も置かない。
        /// ホストがあれば、まだ載っていないコントロールをホストに追加する。
        /// </summary>
        /// <returns>true=ホストに配置した</returns>
        public bool SetDecoratorControls(Control top, Control left, Control right, Control bottom)
        {
            // Each call replaces all four sides. A null argument clears that side, and every new
            // LayoutParam starts with CtrlVisible true, so earlier hidden states are lost.
            this.top_param = top == null ? null : new LayoutParam(top, DockStyle.Top);
            this.left_param = left == null ? null : new LayoutParam(left, DockStyle.Left);
            this.right_param = right == null ? null : new LayoutParam(right, DockStyle.Right);
            this.bottom_param = bottom == null ? null : new LayoutParam(bottom, DockStyle.Bottom);

            if (this.host == null)
                return false;

            foreach (var c in new Control[] { top, left, right, bottom })
            {
                // Controls already parented to the host are skipped, so none is added twice.
                if (c != null && c.Parent != this.host)
                    this.host.Controls.Add(c);
            }
            return true;
        }

        /// <summary>
        /// 辺の厚み：無い辺、非表示の辺は0
        /// </summary>
        protected static int ThicknessOf(LayoutParam p, bool visible)
        {
            if (p == null || !visible)
                return 0;
            return p.Thickness;
        }

        /// <summary>
        /// 上下左右の厚みからメイン矩形を求める（幅・高さは0未満にしない）
        /// </summary>
        protected Rectangle CalcMainRect(Rectangle client, bool rightVisible, bool bottomVisible)
        {
            // Top and left visibility come from their own CtrlVisible, while right and bottom come
            // from the arguments so a caller can test layouts with those toggled.
            int t = ThicknessOf(this.top_param, this.top_param != null && this.top_param.CtrlVisible);
            int l = ThicknessOf(this.left_param, this.left_param != null && this.left_param.CtrlVisible);
            int r = ThicknessOf(this.right_param, rightVisible);
            int b = ThicknessOf(this.bottom_param, bottomVisible);

            // Width and height are floored at 0. A 300x200 client with left 20, right 16, top 20
            // and bottom 16 gives a main rectangle of (20, 20, 264, 164).
            int w = client.Width - l - r;
            int h = client.Height - t - b;
            return new Rectangle(client.Left + l, client.Top + t, w < 0 ? 0 : w, h < 0 ? 0 : h);
        }

        /// <summary>
        /// 右・下の表示を仮定してメイン矩形を求める。コントロールは動かさない。
        /// </summary>
        public Rectangle TestCalcMainRect(Size clientSize, bool rightVisible, bool bottomVisible)
        {
            return this.CalcMainRect(new Rectangle(Point.Empty, clientSize), rightVisible, bottomVisible);
        }

        /// <summary>
        /// 各装飾コントロールをCtrlVisibleに従って配置し、メイン矩形を更新する。
        /// 上下の装飾はメイン矩形の幅、左右の装飾はメイン矩形の高さに合わせる。
        /// </summary>
        public void RecalcLayout(Rectangle clientRect)
        {
            bool rv = this.right_param != null && this.right_param.CtrlVisible;
            bool bv = this.bottom_param != null && this.bottom_param.CtrlVisible;
            Rectangle m = this.CalcMainRect(clientRect, rv, bv);
            this.main_rect = m;

            // Each decorator spans only the main rectangle's width or height, so the corner
            // squares between adjacent decorators stay empty.
            if (this.top_param != null)
            {
                int th = this.top_param.Thickness;
                this.Place(this.top_param, new Rectangle(m.Left, m.Top - th, m.Width, th));
            }
            if (this.left_param != null)
            {
                int th = this.left_param.Thickness;
                this.Place(this.left_param, new Rectangle(m.Left - th, m.Top, th, m.Height));
            }
            // Right and Bottom are exclusive edges of the main rectangle, so these decorators abut
            // it without overlapping.
            if (this.right_param != null)
                this.Place(this.right_param, new Rectangle(m.Right, m.Top, this.right_param.Thickness, m.Height));
            if (this.bottom_param != null)
                this.Place(this.bottom_param, new Rectangle(m.Left, m.Bottom, m.Width, this.bottom_param.Thickness));
        }

        /// <summary>
        /// 表示する場合だけ位置を変える
        /// </summary>
        protected void Place(LayoutParam p, Rectangle bounds)
        {
            // Visibility is applied on every layout, and a hidden decorator keeps its old bounds.
            p.DockingControl.Visible = p.CtrlVisible;
            if (p.CtrlVisible)
                p.DockingControl.Bounds = bounds;
        }
    }
}
