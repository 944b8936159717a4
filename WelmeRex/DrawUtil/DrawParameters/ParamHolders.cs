/*
 * Declares four interfaces, each exposing one drawing parameter object through a read-only
 * property, so code can read the pen, brush, fill or text-gravity settings of any type that
 * implements them.
 */
using WelmeRex.DrawUtil.GdiUtils;

namespace WelmeRex.DrawUtil.DrawParameters
{
    /// <summary>
    /// ペンパラメータを持つ
    /// </summary>
    public interface IPenParamHolder
    {
        PenParameter GdiPenParam { get; }
    }

    /// <summary>
    /// ブラシパラメータを持つ
    /// </summary>
    public interface IBrushParamHolder
    {
        BrushParameter GdiBrushParam { get; }
    }

    /// <summary>
    /// 塗りつぶしパラメータを持つ
    /// </summary>
    public interface IFillParamHolder
    {
        FillParameter FillParam { get; }
    }

    /// <summary>
    /// 文字列上下パラメータを持つ
    /// </summary>
    public interface IDrawGravityParamHolder
    {
        DrawGravityParameter DrawGravityParam { get; }
    }
}
