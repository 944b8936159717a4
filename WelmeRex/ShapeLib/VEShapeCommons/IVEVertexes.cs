using System;
using System.Collections.Generic;

namespace WelmeRex.ShapeLib.VEShapeCommons
{
  /// <summary>
  /// The vertex set of a shape, keyed by vertex id.
  /// </summary>
  public interface IVEVertexes
  {
    Dictionary<string, IVEVertex> Dic { get; }

    void ForEach(Action<IVEVertex> act);
    IVEVertex GetByID(string id);
    void Add(IVEVertex v);
    void RemoveByID(string id);
    void UpdateAllRefShape(IVEShape shp);
  }
}
