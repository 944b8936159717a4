/*
 * Converts between device coordinates in pixels and logical coordinates for points, rectangles,
 * lengths and vectors, and builds the Matrix used to paint in logical coordinates, which the
 * caller disposes. LogicalUnitNull is the identity case, where logical and device coordinates are
 * the same.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace WelmeRex.DrawUtil.DrawFW
{
    /// <summary>
    /// デバイス座標（DP：ピクセル）と論理座標（LP）の変換
    /// </summary>
    public interface ILogicalUnit
    {
        /// <summary>DP→LP（座標）</summary>
        Point DP2LP(Point pt);

        /// <summary>DP→LP（矩形）</summary>
        Rectangle DP2LP(Rectangle rc);

        /// <summary>DP→LP（長さ）</summary>
        int DP2LPVec(int v);

        /// <summary>LP→DP（座標）</summary>
        Point LP2DP(Point pt);

        /// <summary>LP→DP（矩形）</summary>
        Rectangle LP2DP(Rectangle rc);

        /// <summary>LP→DP（ベクトル）</summary>
        Point LP2DPVec(Point v);

        /// <summary>
        /// 論理座標で描画するための変換行列を作る。呼び出し側が解放する。
        /// </summary>
        Matrix MakePaintMatrix(Graphics g);
    }

    /// <summary>
    /// 変換をしない ILogicalUnit（論理座標＝デバイス座標）
    /// </summary>
    public class LogicalUnitNull : ILogicalUnit
    {
        /// <summary>
        /// Each conversion returns its argument as is, so DP2LP followed by LP2DP gives back the
        /// same value.
        /// </summary>
        public Point DP2LP(Point pt) { return pt; }

        public Rectangle DP2LP(Rectangle rc) { return rc; }

        public int DP2LPVec(int v) { return v; }

        public Point LP2DP(Point pt) { return pt; }

        public Rectangle LP2DP(Rectangle rc) { return rc; }

        public Point LP2DPVec(Point v) { return v; }

        /// <summary>
        /// 単位行列を返す。
        /// </summary>
        public Matrix MakePaintMatrix(Graphics g) { return new Matrix(); }
    }
}
