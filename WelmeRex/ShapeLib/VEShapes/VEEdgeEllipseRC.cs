/*
 * Defines the ellipse edge kind on top of the rectangle edge, adding only its EdgeFeat value and a
 * version marker. Serialization, copying and equality run the rectangle logic first and then
 * handle this class's marker or type check, so the stored form is the rectangle data followed by
 * one int.
 */
using System.IO;

using WelmeRex.StdLib.ExIOs;

namespace WelmeRex.ShapeLib.VEShapes
{
  public class VEEdgeEllipseRC : VEEdgeRectangleRC
  {
    public VEEdgeEllipseRC(System.Collections.Generic.IEnumerable<string> idx, string id, WelmeRex.ShapeLib.VEShapeCommons.IVEShape s)
    : base(idx, id, s)
    { }
    public VEEdgeEllipseRC(string id)
    : base(id)
    { }
    public VEEdgeEllipseRC()
    { }

    public override int EdgeFeat
    { get { return (int)WelmeRex.ShapeLib.VEShapeCommons.EEdge.ELLIPSE; } }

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
      if (level != 1) throw new VerException(typeof(VEEdgeEllipseRC));
    }

    /// <summary>
    /// Used by VEEdge.ReadCreate for the ELLIPSE kind; the base data is read before this class's
    /// marker.
    /// </summary>
    public static VEEdgeEllipseRC ReadCreate(BinaryReader r)
    {
      VEEdgeEllipseRC ve = new VEEdgeEllipseRC();
      ve.Read(r);
      return ve;
    }

    public override bool CopyMember(object src)
    {
      if (!(src is VEEdgeEllipseRC)) return false;
      return base.CopyMember(src);
    }
    public override object Clone()
    {
      // The null id is replaced by the source's Uid in CopyMember.
      VEEdgeEllipseRC ielc = new VEEdgeEllipseRC((string)null); ;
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
      if (!(obj is VEEdgeEllipseRC)) return false;
      if (!base.equals_impl(obj)) return false;
      return true;
    }
  }
}
