/*
 * Gives the scaling base a screen resolution and a page rectangle in logical units. The resolution
 * starts at 96 by 96 and changes only when SetCtrl reads it from a control's Graphics, so SetCtrl
 * must run first when a control has another resolution.
 */
using System.Drawing;
using System.Windows.Forms;

namespace WelmeRex.DrawUtil.LogicalScalings
{
    /// <summary>
    /// コントロールに表示するための LogicalUnitScaling。dpi はコントロールの Graphics から得る。
    /// </summary>
    public class LogicalUnitScaling4Contorl : LogicalUnitScalingBase
    {
        private SizeF dpi = new SizeF(96f, 96f);
        private Rectangle page_rect;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="unit">論理単位</param>
        /// <param name="pageRect">ページ矩形（論理単位）</param>
        public LogicalUnitScaling4Contorl(LogicalUnit unit, Rectangle pageRect)
            : base(unit)
        {
            this.page_rect = pageRect;
        }

        /// <summary>
        /// 表示先のコントロールを設定し、その dpi を使う。
        /// </summary>
        /// <param name="c">表示先</param>
        public void SetCtrl(Control c)
        {
            using (var g = c.CreateGraphics())
            {
                // The dpi is copied before the Graphics is disposed, so no Graphics object is
                // kept.
                this.dpi = new SizeF(g.DpiX, g.DpiY);
            }
        }

        /// <summary>
        /// ページ矩形（論理単位）
        /// </summary>
        public Rectangle PageRect
        {
            get { return page_rect; }
            set { page_rect = value; }
        }

        protected override SizeF DeviceDpi
        {
            get { return dpi; }
        }

        /// <summary>
        /// ページ矩形の現在の倍率でのピクセルサイズ
        /// </summary>
        public override Size PageSizeDP
        {
            // The size is converted as a vector, so Position is not subtracted. For example, at 96
            // dpi and zoom 1 a width of 29700 gives 29700 × 96 / 2540 ≈ 1122.5, which rounds to
            // 1123 pixels.
            get { return LP2DPVec(page_rect.Size); }
        }
    }
}
