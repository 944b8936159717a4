/*
 * A polyline edge whose vertex count can change. On top of its base it stores a pen parameter.
 * Default setup, versioned serialization, copying, cloning and equality each handle the base part
 * first and then the pen. Write and CopyMember dereference the pen, so SetDefault, Read or
 * CopyMember must have set it before either is used.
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
  /// Polyline through its vertices, whose vertex list can grow or shrink; GdiPenParam stays null
  /// until SetDefault, Read or CopyMember sets it.
  /// </summary>
  public class VEEdgeLines : VEEdgeExtendableVertex, IPenParamHolder
  {
    public VEEdgeLines(System.Collections.Generic.IEnumerable<string> idx, string id, IVEShape s)
    : base(idx, id, s)
    { }
    public VEEdgeLines(string id)
    : base(id)
    { }
    public VEEdgeLines()
    { }

    public override int EdgeFeat
    { get { return (int)EEdge.LINES; } }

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
      GdiPenParam.Write(w);
    }
    public override void Read(BinaryReader r)
    {
      base.Read(r);
      int level = r.ReadInt32();
      // A version other than 1 stops reading with VerException after the base part has already
      // been consumed.
      if (level != 1) throw new VerException(typeof(VEEdgeLines));
      GdiPenParam = PenParameter.ReadCreate(r);
    }

    public static VEEdgeLines ReadCreate(BinaryReader r)
    {
      VEEdgeLines ve = new VEEdgeLines();
      ve.Read(r);
      return ve;
    }

    public override bool CopyMember(object src)
    {
      if (!(src is VEEdgeLines)) return false;
      VEEdgeLines vel = (VEEdgeLines)src;
      base.CopyMember(src);
      // The pen is cloned, not shared, so the copy and the source can change their pens
      // independently.
      GdiPenParam = (PenParameter)vel.GdiPenParam.Clone();
      return true;
    }
    public override object Clone()
    {
      // The copy is then filled from this polyline by CopyMember, base part first.
      VEEdgeLines vel = new VEEdgeLines((string)null);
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
      if (!(obj is VEEdgeLines)) return false;
      if (!base.equals_impl(obj)) return false;
      VEEdgeLines vel = (VEEdgeLines)obj;
      // Object.Equals counts two null pens as equal and otherwise calls the pen's own Equals.
      if (!Object.Equals(GdiPenParam, vel.GdiPenParam)) return false;
      return true;
    }
  }
}
