using System.Drawing;
using System.Collections.Generic;

namespace WelmeRex.ShapeLib.VEShapeCommons
{
  /// <summary>
  /// An edge of a shape; EdgeFeat is one of the EEdge codes (or a code of an extension).
  /// </summary>
  public interface IVEEdge
  {
    int EdgeFeat { get; }
    IVEShape RefShape { get; set; }
    Point[] GetPointArray();
  }

  /// <summary>
  /// An edge that names its vertices by id.
  /// </summary>
  public interface IVEEdgeRefVertexIDs
  {
    List<string> VertexIDs { get; }
  }
}
