/*
 * Defines a two-corner rectangle edge that adds pen, brush and fill parameters to the base edge
 * data and carries them through defaults, save and load, copying and equality. Write and Read both
 * run the base first, then handle a level-1 marker and the three parameters in the same fixed
 * order. CopyMember clones each parameter from the source, and Clone builds an empty instance and
 * fills it through CopyMember. Equality requires the same runtime type, equal base data and equal
 * parameters, while the hash comes from the base alone.
 */
using System;
using System.IO;
using System.Drawing;

using WelmeRex.DrawUtil.GdiUtils;

using WelmeRex.StdLib.ExIOs;
using WelmeRex.DrawUtil.DrawParameters;
using WelmeRex.ShapeLib.VEShapeCommons;

namespace WelmeRex.ShapeLib.VEShapes
{
  /// <summary>
  /// Rectangle spanned by two vertices (opposite corners), with pen, brush and fill settings;
  /// these stay null until SetDefault, Read or CopyMember sets them.
  /// </summary>
  public class VEEdgeRectangleRC : VEEdge, IPenParamHolder, IBrushParamHolder, IFillParamHolder
  {
    public VEEdgeRectangleRC(System.Collections.Generic.IEnumerable<string> idx, string id, IVEShape s)
    : base(idx, id, s)
    { }
    public VEEdgeRectangleRC(string id)
    : base(id)
    { }
    public VEEdgeRectangleRC()
    { }

    public override int EdgeFeat
    { get { return (int)EEdge.RECTENGLE; } }

    public PenParameter GdiPenParam { get; set; }
    public BrushParameter GdiBrushParam { get; set; }
    public FillParameter FillParam { get; set; }

    /// <summary>
    /// Pen width 10, white fore color (plain ARGB, which a reloaded colour equals), fill and frame
    /// both drawn.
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
    }

    public override void Write(BinaryWriter w)
    {
      base.Write(w);

      int level = 1;
      // Read accepts only level 1 and throws VerException for any other.
      w.Write(level);
      // Order pen, brush, fill must match Read.
      GdiPenParam.Write(w); GdiBrushParam.Write(w); FillParam.Write(w);
    }
    public override void Read(BinaryReader r)
    {
      base.Read(r);
      int level = r.ReadInt32();
      if (level != 1) throw new VerException(typeof(VEEdgeRectangleRC));
      // Each ReadCreate builds a fresh object, which replaces whatever parameter was set before.
      GdiPenParam = PenParameter.ReadCreate(r);
      GdiBrushParam = BrushParameter.ReadCreate(r);
      FillParam = FillParameter.ReadCreate(r);
    }

    public static VEEdgeRectangleRC ReadCreate(BinaryReader r)
    {
      VEEdgeRectangleRC ve = new VEEdgeRectangleRC();
      ve.Read(r);
      return ve;
    }

    public override bool CopyMember(object src)
    {
      // Sources of any other type are refused with false before anything is changed.
      if (!(src is VEEdgeRectangleRC)) return false;
      VEEdgeRectangleRC verc = (VEEdgeRectangleRC)src;
      // Each parameter is cloned, not shared.
      base.CopyMember(src);
      GdiPenParam = (PenParameter)verc.GdiPenParam.Clone();
      GdiBrushParam = (BrushParameter)verc.GdiBrushParam.Clone();
      FillParam = (FillParameter)verc.FillParam.Clone();
      return true;
    }
    public override object Clone()
    {
      // Null id through the string constructor; the uid and the other base members then come from
      // CopyMember.
      VEEdgeRectangleRC verc = new VEEdgeRectangleRC((string)null);
      verc.CopyMember(this);
      return verc;
    }
    public override int GetHashCode()
    {
      // The hash uses base state only, which stays consistent with equals_impl because that checks
      // base equality first.
      return base.GetHashCode();
    }
    public override bool Equals(object obj)
    {
      if (obj == null) return false;
      // Exact type match, so a VEEdgeRectExtra never equals a plain rectangle with the same
      // fields.
      if (GetType() != obj.GetType()) return false;
      return equals_impl(obj);
    }
    protected override bool equals_impl(object obj)
    {
      if (!(obj is VEEdgeRectangleRC)) return false;
      if (!base.equals_impl(obj)) return false;
      VEEdgeRectangleRC ieb = (VEEdgeRectangleRC)obj;
      // Object.Equals counts two null parameters as equal, so two instances that never got
      // defaults can still compare equal.
      if (!Object.Equals(GdiPenParam, ieb.GdiPenParam)) return false;
      if (!Object.Equals(GdiBrushParam, ieb.GdiBrushParam)) return false;
      if (!Object.Equals(FillParam, ieb.FillParam)) return false;
      return true;
    }
  }
}
