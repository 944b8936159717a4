/*
 * A straight edge that adds a pen parameter to its base edge. Default setup, versioned
 * serialization, copying, cloning and equality each handle the base part first and then the pen.
 * Write and CopyMember dereference the pen, so it must already be set before either runs.
 */
using System;
using System.IO;

using WelmeRex.DrawUtil.GdiUtils;

using WelmeRex.StdLib.ExIOs;
using WelmeRex.DrawUtil.DrawParameters;
using WelmeRex.ShapeLib.VEShapeCommons;

namespace WelmeRex.ShapeLib.VEShapes
{
  /// <summary>
  /// Straight line between two vertices, drawn with its pen; GdiPenParam stays null until
  /// SetDefault, Read or CopyMember sets it.
  /// </summary>
  public class VEEdgeLine : VEEdge, IPenParamHolder
  {
    public VEEdgeLine(System.Collections.Generic.IEnumerable<string> idx, string id, IVEShape s)
    : base(idx, id, s)
    { }
    public VEEdgeLine(string id)
    : base(id)
    { }
    public VEEdgeLine()
    { }

    public override int EdgeFeat
    { get { return (int)EEdge.LINE; } }

    public PenParameter GdiPenParam { get; set; }

    /// <summary>
    /// Pen width 10.
    /// </summary>
    public override void SetDefault()
    {
      base.SetDefault();
      GdiPenParam = new PenParameter();
      GdiPenParam.Width = 10.0F;
    }

    public override void Write(BinaryWriter w)
    {
      base.Write(w);

      int level = 1;
      w.Write(level);
      // The pen record follows the version tag, in the order Read expects.
      GdiPenParam.Write(w);
    }
    public override void Read(BinaryReader r)
    {
      base.Read(r);
      int level = r.ReadInt32();
      if (level != 1) throw new VerException(typeof(VEEdgeLine));
      GdiPenParam = PenParameter.ReadCreate(r);
    }

    public static VEEdgeLine ReadCreate(BinaryReader r)
    {
      VEEdgeLine ve = new VEEdgeLine();
      ve.Read(r);
      return ve;
    }

    public override bool CopyMember(object src)
    {
      if (!(src is VEEdgeLine)) return false;
      VEEdgeLine vel = (VEEdgeLine)src;
      base.CopyMember(src);
      // The pen is cloned, not shared, so the copy and the source can change their pens
      // independently.
      GdiPenParam = (PenParameter)vel.GdiPenParam.Clone();
      return true;
    }
    public override object Clone()
    {
      // The copy is then filled from this edge by CopyMember, base part first.
      VEEdgeLine vel = new VEEdgeLine((string)null);
      vel.CopyMember(this);
      return vel;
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
      if (!(obj is VEEdgeLine)) return false;
      if (!base.equals_impl(obj)) return false;
      VEEdgeLine vel = (VEEdgeLine)obj;
      // Object.Equals counts two null pens as equal and otherwise calls the pen's own Equals.
      if (!Object.Equals(GdiPenParam, vel.GdiPenParam)) return false;
      return true;
    }
  }
}
