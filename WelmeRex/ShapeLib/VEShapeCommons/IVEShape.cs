using System.Drawing;

namespace WelmeRex.ShapeLib.VEShapeCommons
{
  /// <summary>
  /// A shape: its vertex set and edge set.
  /// </summary>
  public interface IVEShape
  {
    IVEVertexes Vertexes { get; }
    IVEEdges Edges { get; }

    /// <summary>
    /// Placed positions of the edge's vertices, in the order of its vertex ids.
    /// </summary>
    Point[] GetVertexPointByEdge(IVEEdge edge);
  }
}
