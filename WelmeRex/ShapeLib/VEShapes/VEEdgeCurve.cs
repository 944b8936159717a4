/*
 * Defines the curve edge kind as a line-chain edge whose only additions are its EdgeFeat value and
 * a version marker. Write, Read, CopyMember and equality all run the VEEdgeLines logic first and
 * then handle this class's marker or type check, so the stored form is the line-chain data plus
 * one int.
 */
using System.IO;

using WelmeRex.StdLib.ExIOs;
using WelmeRex.StdLib.BaseUtil;

namespace WelmeRex.ShapeLib.VEShapes
{
  public class VEEdgeCurve : VEEdgeLines
  {
    public VEEdgeCurve(System.Collections.Generic.IEnumerable<string> idx, string id, WelmeRex.ShapeLib.VEShapeCommons.IVEShape s)
    : base(idx, id, s)
    { }
    public VEEdgeCurve(string id)
    : base(id)
    { }
    public VEEdgeCurve()
    { }

    public override int EdgeFeat
    { get { return (int)WelmeRex.ShapeLib.VEShapeCommons.EEdge.CURVE; } }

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
      if (level != 1) throw new VerException(typeof(VEEdgeCurve));
    }

    /// <summary>
    /// Used by VEEdge.ReadCreate for the CURVE kind; Read consumes the base data before this
    /// class's marker.
    /// </summary>
    public static VEEdgeCurve ReadCreate(BinaryReader r)
    {
      VEEdgeCurve ve = new VEEdgeCurve();
      ve.Read(r);
      return ve;
    }

    public override bool CopyMember(object src)
    {
      if (!(src is VEEdgeCurve)) return false;
      return base.CopyMember(src);
    }
    public override object Clone()
    {
      VEEdgeCurve ielc = new VEEdgeCurve((string)null); ;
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
      // Exact type match, so a curve never equals a plain line chain with the same vertices.
      if (GetType() != obj.GetType()) return false;
      return equals_impl(obj);
    }

    protected override bool equals_impl(object obj)
    {
      if (!(obj is VEEdgeCurve)) return false;
      if (!base.equals_impl(obj)) return false;
      return true;
    }
  }
}
