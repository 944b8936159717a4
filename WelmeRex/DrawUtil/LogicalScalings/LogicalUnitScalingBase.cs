/*
 * Converts between logical units of 0.01 mm and device pixels for a view that can zoom and scroll.
 * A subclass supplies the device dpi. Scale combines that dpi with the zoom step chosen by
 * ScalingIndex. Each conversion reads Scale again, so a new dpi, zoom or Position takes effect on
 * the next call. Point and rectangle conversions also subtract or add Position, while the Vec
 * forms only scale. MakePaintMatrix builds the same mapping as a Matrix, but it takes dpi from the
 * Graphics it is given.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using WelmeRex.DrawUtil.DrawFW;

namespace WelmeRex.DrawUtil.LogicalScalings
{
    /// <summary>
    /// 論理単位（HM：0.01mm）とデバイス座標（ピクセル）の変換。
    /// 倍率（ScalingIndex）と表示位置（Position：表示の左上の論理座標）を持つ。
    /// DP = (LP - Position) × (dpi / 2540) × 倍率
    /// </summary>
    public abstract class LogicalUnitScalingBase : ILogicalUnit
    {
        /// <summary>
        /// 論理単位
        /// </summary>
        public enum LogicalUnit
        {
            /// <summary>0.01mm</summary>
            HM = 0,
            /// <summary>0.01mm（HM と同じ）</summary>
            Himetric = HM,
        }

        /// <summary>
        /// A4横のページサイズ（HM）
        /// </summary>
        public static Size PageSizeHM_A4L
        {
            get { return new Size(29700, 21000); }
        }

        /// <summary>
        /// 倍率の段階。ScalingIndex で選ぶ。
        /// </summary>
        private static readonly float[] zoom_steps =
            { 1f / 8f, 1f / 6f, 1f / 4f, 1f / 3f, 1f / 2f, 2f / 3f, 1f, 3f / 2f, 2f, 3f, 4f, 6f, 8f };

        /// <summary>
        /// 等倍の ScalingIndex
        /// </summary>
        private const int scaling_index_1 = 6;

        protected LogicalUnit unit;
        /// <summary>
        /// The default index 6 selects the step 1f in zoom_steps, which is actual size.
        /// </summary>
        protected int scaling_index = scaling_index_1;
        /// <summary>
        /// Position is the logical coordinate that appears at pixel (0,0).
        /// </summary>
        protected Point position;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="u">論理単位</param>
        protected LogicalUnitScalingBase(LogicalUnit u)
        {
            this.unit = u;
        }

        /// <summary>
        /// デバイスの解像度（dpi）
        /// </summary>
        protected abstract SizeF DeviceDpi { get; }

        /// <summary>
        /// ページ矩形の現在の倍率でのピクセルサイズ
        /// </summary>
        public abstract Size PageSizeDP { get; }

        /// <summary>
        /// 論理単位1あたりのピクセル数を dpi から求める（倍率は含まない）。
        /// </summary>
        /// <param name="dpiX">横の dpi</param>
        /// <param name="dpiY">縦の dpi</param>
        /// <param name="u">論理単位</param>
        /// <returns>論理→ピクセルの倍率</returns>
        public static SizeF MakeLogicalUnitScaleFromDpi(float dpiX, float dpiY, LogicalUnit u)
        {
            // HM：1インチ = 25.4mm = 2540 HM
            const float units_per_inch = 2540f;
            // For example, 96 dpi gives 96 / 2540 ≈ 0.0378 pixels per unit, so 1 mm (100 units) is
            // about 3.78 pixels.
            return new SizeF(dpiX / units_per_inch, dpiY / units_per_inch);
        }

        /// <summary>
        /// 表示の左上の論理座標（スクロール位置）
        /// </summary>
        public Point Position
        {
            get { return position; }
            set { position = value; }
        }

        /// <summary>
        /// 倍率の段階。範囲外の値は端の段階になる。
        /// </summary>
        public int ScalingIndex
        {
            get { return scaling_index; }
            // zoom_steps has 13 entries, so the index is clamped to 0..12. Setting 20 stores 12
            // (zoom 8), and setting -3 stores 0 (zoom 1/8).
            set { scaling_index = Math.Max(0, Math.Min(zoom_steps.Length - 1, value)); }
        }

        /// <summary>
        /// 論理単位1あたりのピクセル数（倍率込み）
        /// </summary>
        protected SizeF Scale
        {
            get
            {
                var dpi = this.DeviceDpi;
                var s = MakeLogicalUnitScaleFromDpi(dpi.Width, dpi.Height, this.unit);
                // For example, at 96 dpi and index 8 (zoom 2), each unit is about 0.0756 pixels
                // wide.
                var z = zoom_steps[scaling_index];
                return new SizeF(s.Width * z, s.Height * z);
            }
        }

        private static int Round(double v)
        {
            // Midpoints round away from zero, so 2.5 gives 3 and -2.5 gives -3, instead of the
            // round-to-even default of Math.Round.
            return (int)Math.Round(v, MidpointRounding.AwayFromZero);
        }

        /// <summary>DP→LP（座標）</summary>
        public Point DP2LP(Point pt)
        {
            var s = this.Scale;
            // The pixel offset is divided by the scale, and then Position is added. For example,
            // with Position.X 1000, 96 dpi and zoom 1, pixel x 100 gives 100 × 2540 / 96 ≈ 2645.8,
            // which rounds to 2646, so the result is 3646.
            return new Point(position.X + Round(pt.X / (double)s.Width), position.Y + Round(pt.Y / (double)s.Height));
        }

        /// <summary>DP→LP（矩形）：左上と右下を変換する</summary>
        public Rectangle DP2LP(Rectangle rc)
        {
            var lt = DP2LP(rc.Location);
            var rb = DP2LP(new Point(rc.Right, rc.Bottom));
            // Each corner is rounded separately, so the edges match DP2LP of the same points. The
            // width can still differ by one from converting the size alone.
            return Rectangle.FromLTRB(lt.X, lt.Y, rb.X, rb.Y);
        }

        /// <summary>DP→LP（長さ、横方向の倍率）</summary>
        public int DP2LPVec(int v)
        {
            // Only the horizontal scale is applied, so the result fits a vertical length only when
            // DpiX equals DpiY.
            return Round(v / (double)this.Scale.Width);
        }

        /// <summary>DP→LP（大きさ）</summary>
        public Size DP2LPVec(Size sz)
        {
            var s = this.Scale;
            return new Size(Round(sz.Width / (double)s.Width), Round(sz.Height / (double)s.Height));
        }

        /// <summary>LP→DP（座標）</summary>
        public Point LP2DP(Point pt)
        {
            var s = this.Scale;
            // This is the inverse of DP2LP: Position maps to pixel (0,0), and points left of or
            // above it give negative pixels.
            return new Point(Round((pt.X - position.X) * (double)s.Width), Round((pt.Y - position.Y) * (double)s.Height));
        }

        /// <summary>LP→DP（矩形）：左上と右下を変換する</summary>
        public Rectangle LP2DP(Rectangle rc)
        {
            var lt = LP2DP(rc.Location);
            var rb = LP2DP(new Point(rc.Right, rc.Bottom));
            return Rectangle.FromLTRB(lt.X, lt.Y, rb.X, rb.Y);
        }

        /// <summary>LP→DP（ベクトル：位置を引かない）</summary>
        public Point LP2DPVec(Point v)
        {
            var s = this.Scale;
            // Position is not subtracted, so this form suits differences between two points.
            return new Point(Round(v.X * (double)s.Width), Round(v.Y * (double)s.Height));
        }

        /// <summary>LP→DP（大きさ）</summary>
        protected Size LP2DPVec(Size sz)
        {
            var s = this.Scale;
            // PageSizeDP in the subclass uses this protected overload.
            return new Size(Round(sz.Width * (double)s.Width), Round(sz.Height * (double)s.Height));
        }

        /// <summary>
        /// 論理座標で描くための変換行列（ピクセル単位の Graphics 用）。g の dpi を使う。呼び出し側が解放する。
        /// </summary>
        public Matrix MakePaintMatrix(Graphics g)
        {
            // This uses the dpi of g, not DeviceDpi, so the matrix can differ from the conversion
            // methods when g has another resolution.
            var s = MakeLogicalUnitScaleFromDpi(g.DpiX, g.DpiY, this.unit);
            var z = zoom_steps[scaling_index];
            var m = new Matrix();
            // With the translate below, a point p maps to ((p.X − Position.X) × sx × z, …), which
            // is LP2DP before rounding.
            m.Scale(s.Width * z, s.Height * z);
            // 既定は前から掛かるので、先に Position を引いてから拡大される。
            m.Translate(-position.X, -position.Y);
            return m;
        }
    }
}
