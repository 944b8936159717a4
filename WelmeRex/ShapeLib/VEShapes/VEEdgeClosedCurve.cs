/*
 * Defines the closed-curve edge kind as a polygon edge that differs only in its EdgeFeat value and
 * one extra version marker. Serialization, copying and equality defer to the polygon base and then
 * add only this class's marker or type check, so the stored form is the polygon data followed by
 * one int.
 */
using System.IO;

using WelmeRex.StdLib.ExIOs;
using WelmeRex.StdLib.BaseUtil;

namespace WelmeRex.ShapeLib.VEShapes
{
  public class VEEdgeClosedCurve : VEEdgePolygon
  {
    public VEEdgeClosedCurve(System.Collections.Generic.IEnumerable<string> idx, string id, WelmeRex.ShapeLib.VEShapeCommons.IVEShape s)
    : base(idx, id, s)
    { }
    public VEEdgeClosedCurve(string id)
    : base(id)
    { }
    public VEEdgeClosedCurve()
    { }

    public override int EdgeFeat
    { get { return (int)WelmeRex.ShapeLib.VEShapeCommons.EEdge.CLOSEDCURVE; } }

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
      if (level != 1) throw new VerException(typeof(VEEdgeClosedCurve));
    }

    /// <summary>
    /// Used by VEEdge.ReadCreate for the CLOSEDCURVE kind; Read consumes the base data first.
    /// </summary>
    public static VEEdgeClosedCurve ReadCreate(BinaryReader r)
    {
      VEEdgeClosedCurve ve = new VEEdgeClosedCurve();
      ve.Read(r);
      return ve;
    }

    public override bool CopyMember(object src)
    {
      if (!(src is VEEdgeClosedCurve)) return false;
      return base.CopyMember(src);
    }
    public override object Clone()
    {
      VEEdgeClosedCurve ielc = new VEEdgeClosedCurve((string)null); ;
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
      // A subclass instance never equals a plain closed curve, even with identical data.
      if (GetType() != obj.GetType()) return false;
      return equals_impl(obj);
    }

    protected override bool equals_impl(object obj)
    {
      if (!(obj is VEEdgeClosedCurve)) return false;
      if (!base.equals_impl(obj)) return false;
      return true;
    }
  }
}
