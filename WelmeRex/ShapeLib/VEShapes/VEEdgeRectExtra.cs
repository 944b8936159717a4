using System.IO;

using WelmeRex.StdLib.ExIOs;
using WelmeRex.ShapeLib.VEShapeCommons;

namespace WelmeRex.ShapeLib.VEShapes
{
  /// <summary>
  /// Two-point rectangle that extended edges (PDF, calendar) build on; adds only an empty level-1
  /// block.
  /// </summary>
  public class VEEdgeRectExtra : VEEdgeRectangleRC
  {
    public VEEdgeRectExtra(System.Collections.Generic.IEnumerable<string> idx, string id, IVEShape s)
    : base(idx, id, s)
    { }
    public VEEdgeRectExtra(string id)
    : base(id)
    { }
    public VEEdgeRectExtra()
    { }

    public override int EdgeFeat
    { get { return (int)EEdge.RECTANGLEX; } }

    public override void Write(BinaryWriter w)
    {
      base.Write(w);

      int level = 1;
      w.Write(level);
    }
    public override void Read(BinaryReader r)
    {
      base.Read(r);

      int level = r.ReadInt32();
      if (level != 1) throw new VerException(typeof(VEEdgeRectExtra));
    }

    public static VEEdgeRectExtra ReadCreate(BinaryReader r)
    {
      VEEdgeRectExtra ve = new VEEdgeRectExtra();
      ve.Read(r);
      return ve;
    }

    /// <summary>
    /// Copies the rectangle part (uid, vertex ids, shape, pen, brush, fill) of any rect-extra
    /// edge, whatever the runtime types; a subclass's own CopyMember may refuse a plain source.
    /// </summary>
    public bool CopyMemberRectExtra(VEEdgeRectExtra src)
    {
      return base.CopyMember(src);
    }

    public override bool CopyMember(object src)
    {
      if (!(src is VEEdgeRectExtra)) return false;
      return base.CopyMember(src);
    }
    public override object Clone()
    {
      VEEdgeRectExtra ielc = new VEEdgeRectExtra((string)null);
      ielc.CopyMember(this);
      return ielc;
    }

    public override int GetHashCode()
    {
      return base.GetHashCode();
    }
    public override bool Equals(object obj)
    {
      if (obj == null) return false;
      if (GetType() != obj.GetType()) return false;
      return equals_impl(obj);
    }
    protected override bool equals_impl(object obj)
    {
      if (!(obj is VEEdgeRectExtra)) return false;
      if (!base.equals_impl(obj)) return false;
      return true;
    }
  }
}
