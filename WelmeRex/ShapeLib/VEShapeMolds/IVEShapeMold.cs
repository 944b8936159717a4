/*
 * Declares the hit area a shape can expose in logical coordinates and the interface through which
 * a shape hands that area out. Callers test selection rectangles against it and release it with
 * DestroyMold.
 */
using System.Drawing;

namespace WelmeRex.ShapeLib.VEShapeMolds {
    //=====================================================================
    /// <summary>図形の型板（論理座標の当たり領域）</summary>
    public interface IVEShapeMold {
        /// <summary>外接矩形（論理座標）</summary>
        Rectangle RectArea { get; }
        /// <summary>選択矩形（論理座標）が型板の領域にかかるか</summary>
        bool IsHit(Rectangle rectLP);
        /// <summary>破棄</summary>
        void DestroyMold();
    }

    //=====================================================================
    /// <summary>型板を保持する図形</summary>
    public interface IVEShapeMoldHolder {
        IVEShapeMold Mold { get; }
    }
}
