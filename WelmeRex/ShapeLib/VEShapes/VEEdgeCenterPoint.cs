/*
 * Holds four drawing-parameter objects (pen, brush, fill, rotation) on top of VEEdge state and
 * carries them through serialization, copying and equality. Write appends a level-1 tag after the
 * base data and then the four parameters. Read consumes the same sequence, rebuilds each parameter
 * with its ReadCreate, and throws VerException on any other level. Clone builds an empty instance
 * and fills it through CopyMember, which clones each parameter so the copy shares none with its
 * source. Equals requires the exact same runtime type, then compares base state and all four
 * parameters.
 */
using System;
using System.IO;
using System.Drawing;

using WelmeRex.DrawUtil.GdiUtils;

using WelmeRex.StdLib.ExIOs;
using WelmeRex.StdLib.BaseUtil;
using WelmeRex.DrawUtil.DrawParameters;

namespace WelmeRex.ShapeLib.VEShapes
{
  /// <summary>
  /// Edge with pen, brush, fill and rotation settings; these stay null until SetDefault, Read or
  /// CopyMember sets them.
  /// </summary>
  public class VEEdgeCenterPoint : VEEdge, IPenParamHolder, IBrushParamHolder, IFillParamHolder,
                                   IEdgeRotationParamHolder
  {
    public VEEdgeCenterPoint(System.Collections.Generic.IEnumerable<string> idx, string id, WelmeRex.ShapeLib.VEShapeCommons.IVEShape s)
    : base(idx, id, s)
    { }
    public VEEdgeCenterPoint(string id)
    : base(id)
    { }
    public VEEdgeCenterPoint()
    { }

    public PenParameter GdiPenParam { get; set; }
    public BrushParameter GdiBrushParam { get; set; }
    public FillParameter FillParam { get; set; }
    public VEEdgeRotationParameter RotationParam { get; set; }

    /// <summary>
    /// Pen width 10, white fore color, fill and frame both drawn, default rotation.
    /// </summary>
    public override void SetDefault()
    {
      base.SetDefault();
      GdiPenParam = new PenParameter();
      GdiPenParam.Width = 10.0F;
      GdiBrushParam = new BrushParameter();
      GdiBrushParam.ForeColor = Color.FromArgb(255, 255, 255, 255);
      FillParam = new FillParameter();
      FillParam.SetDrawFlagFill(true); FillParam.SetDrawFlagFrame(true);
      RotationParam = new VEEdgeRotationParameter();
    }

    public override void Write(BinaryWriter w)
    {
      base.Write(w);

      int level = 1;
      w.Write(level);
      // Order pen, brush, fill, rotation must match Read; all four must be non-null or Write
      // throws.
      GdiPenParam.Write(w); GdiBrushParam.Write(w); FillParam.Write(w);
      RotationParam.Write(w);
    }
    public override void Read(BinaryReader r)
    {
      base.Read(r);
      int level = r.ReadInt32();
      if (level != 1) throw new VerException(typeof(VEEdgeCenterPoint));
      // Each property is reassigned from its ReadCreate result, so earlier parameter objects are
      // replaced rather than updated in place.
      GdiPenParam = PenParameter.ReadCreate(r);
      GdiBrushParam = BrushParameter.ReadCreate(r);
      FillParam = FillParameter.ReadCreate(r);
      RotationParam = VEEdgeRotationParameter.ReadCreate(r);
    }

    public override bool CopyMember(object src)
    {
      // A source of any other type returns false with nothing copied.
      if (!(src is VEEdgeCenterPoint)) return false;
      VEEdgeCenterPoint vecp = (VEEdgeCenterPoint)src;
      // The source's four parameters must be non-null; each is cloned, not shared.
      base.CopyMember(src);
      GdiPenParam = (PenParameter)vecp.GdiPenParam.Clone();
      GdiBrushParam = (BrushParameter)vecp.GdiBrushParam.Clone();
      FillParam = (FillParameter)vecp.FillParam.Clone();
      RotationParam = (VEEdgeRotationParameter)vecp.RotationParam.Clone();
      return true;
    }
    public override object Clone()
    {
      // The copy starts with a null id, and CopyMember then copies from this instance.
      VEEdgeCenterPoint vecp = new VEEdgeCenterPoint((string)null);
      vecp.CopyMember(this);
      return vecp;
    }
    /// <summary>
    /// Hashing uses base state only, so two instances that differ only in their parameters are
    /// unequal but share a hash code, which the Equals/GetHashCode contract allows.
    /// </summary>
    public override int GetHashCode()
    {
      return base.GetHashCode();
    }
    public override bool Equals(object obj)
    {
      if (obj == null) return false;
      // An exact type match is required, so a subclass instance never equals a VEEdgeCenterPoint,
      // even with identical data.
      if (GetType() != obj.GetType()) return false;
      return equals_impl(obj);
    }
    protected override bool equals_impl(object obj)
    {
      if (!(obj is VEEdgeCenterPoint)) return false;
      if (!base.equals_impl(obj)) return false;
      VEEdgeCenterPoint ieb = (VEEdgeCenterPoint)obj;
      // Object.Equals treats two null parameters as equal.
      if (!Object.Equals(GdiPenParam, ieb.GdiPenParam)) return false;
      if (!Object.Equals(GdiBrushParam, ieb.GdiBrushParam)) return false;
      if (!Object.Equals(FillParam, ieb.FillParam)) return false;
      if (!Object.Equals(RotationParam, ieb.RotationParam)) return false;
      return true;
    }
  }
}
