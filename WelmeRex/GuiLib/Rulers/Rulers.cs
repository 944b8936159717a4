/*
 * Draws horizontal and vertical ruler controls whose tick spacing adapts to the zoom. RulerScale
 * picks a sub step and a main step from the 1-2-5 series so that ticks stay at least 8 and 48
 * pixels apart, and it snaps coordinates to the sub step. RecalcStep must run after a zoom change,
 * because OnPaint only reads the stored steps. RulerBase.OnPaint turns the control's pixel span
 * into logical units through ref_lus, walks the tick indices between Minimum and Maximum that are
 * in view, and passes each tick to the subclass's DrawTick with a length chosen from its offset.
 * Both public fields must be set before anything is drawn.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using LUnits = WelmeRex.DrawUtil.LogicalScalings;

namespace WelmeRex.GuiLib.Rulers
{
    /// <summary>
    /// ルーラーの範囲と目盛り間隔（LogicalUnit）
    /// </summary>
    public class RulerScale
    {
        /// <summary>
        /// 副目盛りの最小間隔(pixel)
        /// </summary>
        public const int MinSubStepPixel = 8;

        /// <summary>
        /// 主目盛り（数値を表示）の最小間隔(pixel)
        /// </summary>
        public const int MinMainStepPixel = 48;

        /// <summary>
        /// 範囲の始まり（ルーラーの０位置）
        /// </summary>
        public int Minimum { get; set; }

        /// <summary>
        /// 範囲の終わり
        /// </summary>
        public int Maximum { get; set; }

        /// <summary>
        /// 主目盛り間隔：SubStepの倍数
        /// </summary>
        public int MainStep { get; private set; } = 1000;

        /// <summary>
        /// 副目盛り間隔（グリッドと丸め込みの単位）
        /// </summary>
        public int SubStep { get; private set; } = 100;

        /// <summary>
        /// 1,2,5×10^n の中で lu 以上の最小値
        /// </summary>
        protected static int NiceStep(int lu)
        {
            // Zero or negative input is raised to 1, so the result is never below 1.
            if (lu < 1) lu = 1;
            // Tries 1, 2 and 5 times each power of ten in turn; dec is a long so the products
            // cannot overflow. For lu = 130 the candidates are 1, 2, 5, 10, 20, 50, 100, 200, and
            // 200 is returned.
            long dec = 1;
            while (true)
            {
                foreach (long m in new long[] { 1, 2, 5 })
                {
                    long v = m * dec;
                    // The clamp only matters for lu above 2*10^9, where the first candidate is
                    // 5*10^9 and int.MaxValue is returned instead.
                    if (v >= lu)
                        return (int)Math.Min(v, int.MaxValue);
                }
                dec *= 10;
            }
        }

        /// <summary>
        /// 現在のズームで読みやすい画素間隔になるように目盛り間隔を決める
        /// </summary>
        public void RecalcStep(LUnits.LogicalUnitScalingBase lus)
        {
            // The 8-pixel minimum is passed through DP2LPVec and used as a logical length, and the
            // sub step is the smallest nice value at or above it.
            int sub = NiceStep(lus.DP2LPVec(MinSubStepPixel));
            // The main step must span at least 48 pixels and at least two sub steps.
            int min_main = Math.Max(lus.DP2LPVec(MinMainStepPixel), sub * 2);

            // 1,2,5系列の中で、下限以上かつSubStepの倍数になる最小値
            int main = NiceStep(min_main);
            // Main ticks must land on sub ticks. With sub = 5 and a lower bound of 20, NiceStep
            // gives 20 and it is kept. With sub = 2 and a lower bound of 5, 5 is odd, so
            // NiceStep(6) = 10 is taken.
            while (main % sub != 0)
                main = NiceStep(main + 1);

            this.SubStep = sub;
            this.MainStep = main;
        }

        /// <summary>
        /// 座標をSubStepの倍数（論理座標０が基準）の最も近い値に丸め込む
        /// </summary>
        public int MouseMoveTrim(int v)
        {
            int s = this.SubStep;
            // C# % keeps the sign of v, so a negative remainder is shifted into 0..s-1. For v =
            // -130 and s = 100, r becomes 70 and trimmed starts at -200.
            int r = v % s;
            if (r < 0) r += s;

            int trimmed = v - r;
            // Halfway rounds up. With v = 150 and s = 100, r = 50 and the result is 200. In the
            // -130 example r = 70, so the result is -100.
            if (r * 2 >= s)
                trimmed += s;
            return trimmed;
        }
    }

    /// <summary>
    /// ルーラーの共通部分
    /// </summary>
    public abstract class RulerBase : Control
    {
        /// <summary>
        /// 目盛りの定義
        /// </summary>
        public RulerScale ref_rs;

        /// <summary>
        /// 座標変換
        /// </summary>
        public LUnits.LogicalUnitScalingBase ref_lus;

        /// <summary>
        /// 数値表示の単位：HMの100で1mm
        /// </summary>
        public const int LabelDivisor = 100;

        /// <summary>
        /// The control paints itself double-buffered, repaints fully on resize and never takes
        /// focus.
        /// </summary>
        protected RulerBase()
        {
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.Selectable, false);
            this.BackColor = SystemColors.Control;
            // LabelFont is static, so it is initialized before any instance constructor runs even
            // though it is declared below.
            this.Font = LabelFont;
        }

        /// <summary>
        /// 数値の文字（全ルーラーで共有）
        /// </summary>
        protected static readonly Font LabelFont = new Font(FontFamily.GenericSansSerif, 6.5f);

        /// <summary>
        /// ルーラー方向の論理座標を、このコントロールの画素位置にする
        /// </summary>
        protected abstract int ToPixel(int lu);

        /// <summary>
        /// このコントロールの長さ(pixel)
        /// </summary>
        protected abstract int Length { get; }

        /// <summary>
        /// 目盛りを１本描く
        /// </summary>
        protected abstract void DrawTick(Graphics g, int pos, int len, string label);

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Nothing is drawn until both the scale and the coordinate converter are assigned.
            if (this.ref_rs == null || this.ref_lus == null)
                return;

            RulerScale rs = this.ref_rs;
            int sub = rs.SubStep;

            // 見えている範囲の目盛り番号だけを描く：０位置はMinimum
            int lu0 = Math.Min(this.ToLogical(0), this.ToLogical(this.Length));
            // Taking the min and max of both ends keeps lu0 <= lu1 even if the pixel-to-logical
            // mapping runs in reverse.
            int lu1 = Math.Max(this.ToLogical(0), this.ToLogical(this.Length));
            // k counts sub steps from Minimum. k0 is floored and clamped to 0 so that no tick
            // falls before Minimum, and k1 is ceiled and clamped to the last tick at or below
            // Maximum. For example, Minimum 0, sub 100 and a view of 250..930 give k0 = 2 and k1 =
            // 10.
            long k0 = Math.Max(0, (long)Math.Floor((double)(lu0 - rs.Minimum) / sub));
            long k1 = Math.Min((long)(rs.Maximum - rs.Minimum) / sub, (long)Math.Ceiling((double)(lu1 - rs.Minimum) / sub));

            int full = this.Thickness;
            for (long k = k0; k <= k1; k++)
            {
                long off = k * sub;
                int pos = this.ToPixel((int)(rs.Minimum + off));
                // With MainStep 1000 and sub 100, offset 1000 gets a full tick with a label, 500 a
                // half tick because 500*2 is a multiple of 1000, and 300 a quarter tick.
                if (off % rs.MainStep == 0)
                {
                    // The label is the offset from Minimum, not the raw coordinate, divided by
                    // LabelDivisor. Offset 1000 prints 10 and offset 50 prints 0.5.
                    this.DrawTick(e.Graphics, pos, full, (off / (double)LabelDivisor).ToString("0.##"));
                }
                else if ((off * 2) % rs.MainStep == 0)
                {
                    this.DrawTick(e.Graphics, pos, full / 2, null);
                }
                else
                {
                    this.DrawTick(e.Graphics, pos, full / 4, null);
                }
            }
        }

        /// <summary>
        /// 目盛りの方向と直交する厚み
        /// </summary>
        protected abstract int Thickness { get; }

        /// <summary>
        /// 画素位置から論理座標へ
        /// </summary>
        protected abstract int ToLogical(int px);
    }

    /// <summary>
    /// 水平ルーラー（上側）
    /// </summary>
    public class HRuler : RulerBase
    {
        protected override int Length { get { return this.ClientSize.Width; } }
        protected override int Thickness { get { return this.ClientSize.Height; } }

        protected override int ToPixel(int lu)
        {
            // Only X of the converted point is used, and the other axis is fixed at 0.
            return this.ref_lus.LP2DP(new Point(lu, 0)).X;
        }

        protected override int ToLogical(int px)
        {
            return this.ref_lus.DP2LP(new Point(px, 0)).X;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The base ticks are drawn first, then a dark border along the bottom row.
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, this.ClientSize.Height - 1, this.ClientSize.Width, this.ClientSize.Height - 1);
        }

        protected override void DrawTick(Graphics g, int pos, int len, string label)
        {
            int h = this.ClientSize.Height;
            // Ticks grow upward from the bottom edge by len, and labels sit at the top, one pixel
            // right of their tick.
            g.DrawLine(SystemPens.ControlText, pos, h - len, pos, h);
            if (label != null)
                g.DrawString(label, this.Font, SystemBrushes.ControlText, pos + 1, 0);
        }
    }

    /// <summary>
    /// 垂直ルーラー（左側）
    /// </summary>
    public class VRuler : RulerBase
    {
        protected override int Length { get { return this.ClientSize.Height; } }
        protected override int Thickness { get { return this.ClientSize.Width; } }

        protected override int ToPixel(int lu)
        {
            // Only Y of the converted point is used, and the other axis is fixed at 0.
            return this.ref_lus.LP2DP(new Point(0, lu)).Y;
        }

        protected override int ToLogical(int px)
        {
            return this.ref_lus.DP2LP(new Point(0, px)).Y;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawLine(SystemPens.ControlDark, this.ClientSize.Width - 1, 0, this.ClientSize.Width - 1, this.ClientSize.Height);
        }

        protected override void DrawTick(Graphics g, int pos, int len, string label)
        {
            int w = this.ClientSize.Width;
            // Ticks grow leftward from the right edge by len.
            g.DrawLine(SystemPens.ControlText, w - len, pos, w, pos);
            if (label != null)
            {
                // 数値は時計回りに90度回転して、左端・目盛りの下側に書く
                var st = g.Save();
                // After the translate and the 90-degree rotation, local (x, y) lands at screen
                // (-y, pos + 1 + x). Drawing at y = -Font.Height therefore fills screen x from
                // Font.Height down to 0.
                g.TranslateTransform(0, pos + 1);
                g.RotateTransform(90);
                g.DrawString(label, this.Font, SystemBrushes.ControlText, 0, -this.Font.Height);
                // Restoring the saved state drops the transform, so later ticks and lines use
                // plain client coordinates.
                g.Restore(st);
            }
        }
    }
}
