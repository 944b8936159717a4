using System.Drawing;

namespace WelmeRex.DrawUtil.DrawFW
{
    /// <summary>
    /// 座標の丸め込み（グリッドへのスナップ）
    /// </summary>
    public interface ITrimPos
    {
        /// <summary>
        /// 座標を丸め込む。
        /// </summary>
        /// <param name="src">論理座標</param>
        /// <returns>丸め込んだ論理座標</returns>
        Point TrimPosition(Point src);
    }

    /// <summary>
    /// 丸め込みをしない ITrimPos
    /// </summary>
    public class TrimPosNull : ITrimPos
    {
        /// <summary>
        /// そのまま返す。
        /// </summary>
        public Point TrimPosition(Point src)
        {
            return src;
        }
    }
}
