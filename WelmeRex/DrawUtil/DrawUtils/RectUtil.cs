using System.Drawing;
using System.Drawing.Printing;

namespace WelmeRex.DrawUtil.DrawUtils
{
    /// <summary>
    /// 矩形の計算ユーティリティ
    /// </summary>
    public static class RectUtil
    {
        /// <summary>
        /// 2点を対角とする矩形。点の順序は問わない。
        /// </summary>
        /// <param name="a">角の一つ</param>
        /// <param name="b">対角</param>
        /// <returns>正規化された矩形</returns>
        public static Rectangle Point2Rect(Point a, Point b)
        {
            return Rectangle.FromLTRB(
                  System.Math.Min(a.X, b.X)
                , System.Math.Min(a.Y, b.Y)
                , System.Math.Max(a.X, b.X)
                , System.Math.Max(a.Y, b.Y));
        }

        /// <summary>
        /// 中心点と大きさから矩形を作る。
        /// </summary>
        /// <param name="center">中心</param>
        /// <param name="size">矩形の大きさ</param>
        /// <returns>中心に置かれた矩形</returns>
        public static Rectangle Point2Rect(Point center, Size size)
        {
            return new Rectangle(center.X - size.Width / 2, center.Y - size.Height / 2, size.Width, size.Height);
        }

        /// <summary>
        /// 中心点の周りの正方形。size は中心から辺までの距離（半径）。
        /// </summary>
        /// <param name="center">中心</param>
        /// <param name="size">半径</param>
        /// <returns>一辺 size*2 の正方形</returns>
        public static Rectangle Point2Rect(Point center, int size)
        {
            return new Rectangle(center.X - size, center.Y - size, size * 2, size * 2);
        }

        /// <summary>
        /// 余白分だけ内側に縮めた矩形。余白が大きい場合は幅・高さが0以下になる。
        /// </summary>
        /// <param name="r">元の矩形</param>
        /// <param name="m">余白</param>
        /// <returns>縮めた矩形</returns>
        public static Rectangle TrimMargin(Rectangle r, Margins m)
        {
            return new Rectangle(
                  r.X + m.Left
                , r.Y + m.Top
                , r.Width - m.Left - m.Right
                , r.Height - m.Top - m.Bottom);
        }

        /// <summary>
        /// 右上の点
        /// </summary>
        public static Point GetRectTR(Rectangle r)
        {
            return new Point(r.Right, r.Top);
        }

        /// <summary>
        /// 右下の点
        /// </summary>
        public static Point GetRectBR(Rectangle r)
        {
            return new Point(r.Right, r.Bottom);
        }

        /// <summary>
        /// 左下の点
        /// </summary>
        public static Point GetRectBL(Rectangle r)
        {
            return new Point(r.Left, r.Bottom);
        }
    }
}
