namespace WelmeRex.ShapeLib.VEShapeCommons
{
  /// <summary>
  /// Per-vertex type word written first by VEVertex.Write.
  /// </summary>
  public enum EnumVertexType
  {
    Normal = 0,
    IElements = 1,
  }

  /// <summary>
  /// Type word of a vertex set.
  /// </summary>
  public enum EnumVertexField
  {
    Normal = 0,
    IndexedElement = 1,
  }

  /// <summary>
  /// Edge feature codes (IVEEdge.EdgeFeat), written in every edge record and switched on by the
  /// readers, drawers and mold creators. 106-110 are taken by the Beldavia edges, 200-203 by the
  /// VEIEdge*CP edges.
  /// </summary>
  public enum EEdge : int
  {
    LINE = 1,
    LINES = 2,
    POLYGON = 3,
    CURVE = 4,
    CLOSEDCURVE = 5,
    RECTENGLE = 6,
    ELLIPSE = 7,
    TEXTBOX = 8,
    FONTDRAWING = 9,
    METAFILE = 101,
    BITMAP = 102,
    BITMAPCP = 104,
    RECTANGLEX = 105,
  }

  public static class VEConst
  {
    /// <summary>
    /// Cursor shown over a vertex.
    /// </summary>
    public enum CursorTypes
    {
      Cursor_Normal = 0,
      Dir4,
      DirLR,
      DirUD,
      Select,
    }
  }

  /// <summary>
  /// Values of IVEVertex.Controllable.
  /// </summary>
  public static class CanVertControl
  {
    public const int Yes = 1;
  }
}
