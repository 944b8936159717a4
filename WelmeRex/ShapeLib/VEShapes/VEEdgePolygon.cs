/*
 * Defines a closed polygon edge that adds brush and fill settings to the line edge and carries
 * them through defaults, binary save and load, copying and equality. Write and Read each run the
 * base first, then a level-1 block holding the brush and then the fill, so the two methods must
 * keep the same order. Clone builds an empty instance and fills it through CopyMember, which gives
 * the copy its own brush and fill objects.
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
  /// Closed polygon over VEEdgeLines data, adding brush and fill settings; these stay null until
  /// SetDefault, Read or CopyMember sets them.
  /// </summary>
  public class VEEdgePolygon : VEEdgeLines, IBrushParamHolder, IFillParamHolder
  {
    public VEEdgePolygon(System.Collections.Generic.IEnumerable<string> idx, string id, IVEShape s)
    : base(idx, id, s)
    { }
    public VEEdgePolygon(string id)
    : base(id)
    { }
    public VEEdgePolygon()
    { }

    public override int EdgeFeat
    { get { return (int)EEdge.POLYGON; } }

    public BrushParameter GdiBrushParam { get; set; }
    public FillParameter FillParam { get; set; }

    /// <summary>
    /// Pen width 10, white fore color (plain ARGB, which a reloaded colour equals), fill and frame
    /// both drawn.
    /// </summary>
    public override void SetDefault()
    {
      base.SetDefault();
      GdiBrushParam = new BrushParameter();
      GdiBrushParam.ForeColor = Color.FromArgb(255, 255, 255, 255);
      FillParam = new FillParameter();
      FillParam.SetDrawFlagFill(true); FillParam.SetDrawFlagFrame(true);
    }

    public override void Write(BinaryWriter w)
    {
      base.Write(w);

      // Read accepts only this level and rejects any other with VerException.
      int level = 1;
      w.Write(level);
      // Both parameters must already be set by SetDefault, Read or CopyMember, since a null one
      // throws here; the brush goes before the fill, as Read expects.
      GdiBrushParam.Write(w); FillParam.Write(w);
    }
    public override void Read(BinaryReader r)
    {
      base.Read(r);
      int level = r.ReadInt32();
      if (level != 1) throw new VerException(typeof(VEEdgePolygon));
      // base.Read has already consumed the base data, so the stream now sits at the brush block.
      GdiBrushParam = BrushParameter.ReadCreate(r);
      FillParam = FillParameter.ReadCreate(r);
    }

    public static new VEEdgePolygon ReadCreate(BinaryReader r)
    {
      VEEdgePolygon ve = new VEEdgePolygon();
      ve.Read(r);
      return ve;
    }

    public override bool CopyMember(object src)
    {
      // Returns false and leaves this object untouched when src is not a polygon edge; an instance
      // of a derived type passes.
      if (!(src is VEEdgePolygon)) return false;
      VEEdgePolygon vep = (VEEdgePolygon)src;
      base.CopyMember(src);
      // Cloned so the two edges never share a parameter object.
      GdiBrushParam = (BrushParameter)vep.GdiBrushParam.Clone();
      FillParam = (FillParameter)vep.FillParam.Clone();
      return true;
    }
    public override object Clone()
    {
      // Uses the string constructor with a null id; CopyMember then supplies the base members.
      VEEdgePolygon vep = new VEEdgePolygon((string)null);
      vep.CopyMember(this);
      return vep;
    }
    public override int GetHashCode()
    {
      // Only the base state feeds the hash, which still agrees with equals_impl because that
      // requires base equality first.
      return base.GetHashCode();
    }
    public override bool Equals(object obj)
    {
      if (obj == null) return false;
      // Exact runtime type match, so a polygon never equals an instance of a derived type, even
      // when the shared fields agree.
      if (GetType() != obj.GetType()) return false;
      return equals_impl(obj);
    }
    protected override bool equals_impl(object obj)
    {
      if (!(obj is VEEdgePolygon)) return false;
      if (!base.equals_impl(obj)) return false;
      VEEdgePolygon vep = (VEEdgePolygon)obj;
      // Object.Equals counts two nulls as equal and otherwise calls the parameter's own Equals.
      if (!Object.Equals(GdiBrushParam, vep.GdiBrushParam)) return false;
      if (!Object.Equals(FillParam, vep.FillParam)) return false;
      return true;
    }
  }
}
