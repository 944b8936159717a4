using System.Drawing;

namespace WelmeRex.ShapeLib.VEShapeCommons
{
  /// <summary>
  /// A vertex of a shape.
  /// </summary>
  public interface IVEVertex
  {
    string Uid { get; }
    Point RawPos { get; set; }
    /// <summary>
    /// CanVertControl value; greater than 0 means the vertex can be dragged.
    /// </summary>
    int Controllable { get; }

    Point GetPos(IVEShape shp);
    void SetPos(IVEShape shp, Point pt, bool doMoveAlso);
  }
}
