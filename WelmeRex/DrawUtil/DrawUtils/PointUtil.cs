using System;
using System.Drawing;

namespace WelmeRex.DrawUtil.DrawUtils
{
    /// <summary>
    /// 点・ベクトルの計算ユーティリティ
    /// </summary>
    public static class PointUtil
    {
        /// <summary>
        /// 2点間の距離
        /// </summary>
        public static double Distance(Point a, Point b)
        {
            double dx = b.X - a.X;
            double dy = b.Y - a.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// sp→ep に垂直な単位ベクトル（sp→ep を画面座標で時計回りに90度回した向き）。
        /// 長さ0の線分では求まらないので false。
        /// </summary>
        /// <param name="sp">始点</param>
        /// <param name="ep">終点</param>
        /// <param name="v">垂直な単位ベクトル</param>
        /// <returns>求まった場合 true</returns>
        public static bool CrossDirection(Point sp, Point ep, out PointF v)
        {
            double len = Distance(sp, ep);
            if (len == 0.0)
            {
                v = PointF.Empty;
                return false;
            }
            v = new PointF((float)(-(ep.Y - sp.Y) / len), (float)((ep.X - sp.X) / len));
            return true;
        }

        /// <summary>
        /// a - b
        /// </summary>
        public static Point Minus(Point a, Point b)
        {
            return new Point(a.X - b.X, a.Y - b.Y);
        }
    }
}
