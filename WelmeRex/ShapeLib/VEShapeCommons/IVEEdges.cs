using System;
using WelmeRex.StdLib.ExCollections;

namespace WelmeRex.ShapeLib.VEShapeCommons
{
  /// <summary>
  /// The edge set of a shape, keyed by edge id in insertion order.
  /// </summary>
  public interface IVEEdges
  {
    TDicList<string, IVEEdge> Container { get; }

    void ForEach(Action<IVEEdge> act);
    void Add(IVEEdge e);
    void UpdateAllRefShape(IVEShape shp);
  }
}
