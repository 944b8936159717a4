/*
 * Adds an import size parameter to the center-point edge kind. The parameter is serialized after
 * the base data behind its own version marker and cloned on copy; SetDefault sets it to 300 by
 * 300.
 */
using System;
using System.IO;

using WelmeRex.DrawUtil.GdiUtils;

using WelmeRex.StdLib.ExIOs;
using WelmeRex.StdLib.BaseUtil;

namespace WelmeRex.ShapeLib.VEShapes
{
  public class VEEdgeImportCP : VEEdgeCenterPoint, IEdgeImportSizeParamHolder
  {
    public VEEdgeImportCP(System.Collections.Generic.IEnumerable<string> idx, string id, WelmeRex.ShapeLib.VEShapeCommons.IVEShape s)
    : base(idx, id, s)
    { }
    public VEEdgeImportCP(string id)
    : base(id)
    { }
    public VEEdgeImportCP()
    { }

    /// <summary>
    /// Starts null. Write needs it set, and CopyMember needs it on the source; SetDefault or Read
    /// provide one.
    /// </summary>
    public VEEdgeImportSizeParameter ImportSizeParam { get; set; }

    public override void SetDefault()
    {
      base.SetDefault();
      ImportSizeParam = new VEEdgeImportSizeParameter(300, 300);
    }

    public override void Write(BinaryWriter w)
    {
      base.Write(w);

      int level = 1;
      w.Write(level);
      ImportSizeParam.Write(w);
    }
    public override void Read(BinaryReader r)
    {
      base.Read(r);
      int level = r.ReadInt32();
      if (level != 1) throw new VerException(typeof(VEEdgeImportCP));
      // A new parameter object is built from the stream, replacing any earlier value.
      ImportSizeParam = VEEdgeImportSizeParameter.ReadCreate(r);
    }

    public override bool CopyMember(object src)
    {
      if (!(src is VEEdgeImportCP)) return false;
      VEEdgeImportCP vecp = (VEEdgeImportCP)src;
      base.CopyMember(src);
      // Cloned so the copy does not share the parameter object with the source.
      ImportSizeParam = (VEEdgeImportSizeParameter)vecp.ImportSizeParam.Clone();
      return true;
    }
    public override object Clone()
    {
      VEEdgeImportCP vecp = new VEEdgeImportCP((string)null);
      vecp.CopyMember(this);
      return vecp;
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
      if (!(obj is VEEdgeImportCP)) return false;
      if (!base.equals_impl(obj)) return false;
      VEEdgeImportCP ieb = (VEEdgeImportCP)obj;
      // Compared through Object.Equals, so two null parameters count as equal.
      if (!Object.Equals(ImportSizeParam, ieb.ImportSizeParam)) return false;
      return true;
    }
  }
}
