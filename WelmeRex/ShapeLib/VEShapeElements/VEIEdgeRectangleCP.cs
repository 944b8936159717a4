/*
 * VEIEdgeRectangleCP adds GDI pen, brush and fill parameters to VEIEdge and reports edge kind 200;
 * the ellipse and text box edges derive from it. SetDefault fills every parameter and gives the
 * element set a 500 by 500 size. Write, Read and CopyMember all handle the three parameters in the
 * fixed order pen, brush, fill, after the VEIEdge section. All three must be non-null on an
 * instance being written and on a CopyMember source, since each is used without a null check.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

using WelmeRex.DrawUtil.DrawParameters;
using WelmeRex.DrawUtil.GdiUtils;
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.StdLib.ExIOs;

namespace WelmeRex.ShapeLib.VEShapeElements
{
    public class VEIEdgeRectangleCP : VEIEdge,
        IPenParamHolder,IFillParamHolder,IBrushParamHolder
    {
        public VEIEdgeRectangleCP(IEnumerable<string> idx,string id, IVEShape s) : base(idx, id, s)
        { }
        public VEIEdgeRectangleCP(string id) : base(id)
        { }
        public VEIEdgeRectangleCP() : base()
        { }
        public override int EdgeFeat
        {
            get
            {
                return 200;
            }
        }

        public PenParameter GdiPenParam { get; set; }
        public BrushParameter GdiBrushParam { get; set; }
        public FillParameter FillParam { get; set; }

        public override void SetDefault()
        {
            base.SetDefault();
            GdiPenParam = new PenParameter
            {
                Width = 10f,
            };
            GdiBrushParam = new BrushParameter
            {
                ForeColor = Color.White,
            };
            FillParam = new FillParameter();
            FillParam.SetDrawFlagFill(true);
            FillParam.SetDrawFlagFrame(true);

            var es = new VEElemSizeWH()
            {
                Size = new Size(500, 500),
            };
            // This relies on base.SetDefault having created EdgeElems; the base call must stay
            // first.
            EdgeElems.ElmSize = es;
        }
        public override void Write(BinaryWriter w)
        {
            base.Write(w);
            // Writes version 2, while Read still accepts version 1 as well.
            int ver = 2;
            w.Write(ver);
            GdiPenParam.Write(w);
            GdiBrushParam.Write(w);
            FillParam.Write(w);
        }
        public override void Read(BinaryReader r)
        {
            base.Read(r);
            int ver = r.ReadInt32();
            // Versions 1 and 2 are read identically, as pen, brush, then fill; any other version
            // throws VerException.
            if(ver != 1 && ver != 2)
            {
                throw new VerException(typeof(VEIEdgeRectangleCP));
            }
            GdiPenParam = PenParameter.ReadCreate(r);
            GdiBrushParam = BrushParameter.ReadCreate(r);
            FillParam = FillParameter.ReadCreate(r);
        }
        public static VEIEdgeRectangleCP ReadCreate(BinaryReader r)
        {
            var ec = new VEIEdgeRectangleCP();
            ec.Read(r);
            return ec;
        }

        public override bool CopyMember(object src)
        {
            if(!(src is VEIEdgeRectangleCP)) { return false; }
            var se = (VEIEdgeRectangleCP)src;
            base.CopyMember(src);
            // Each parameter is taken through its Clone rather than by assigning the source's
            // reference.
            GdiPenParam = (PenParameter)se.GdiPenParam.Clone();
            GdiBrushParam = (BrushParameter)se.GdiBrushParam.Clone();
            FillParam = (FillParameter)se.FillParam.Clone();
            return true;
        }
        public override object Clone()
        {
            // The id is passed as null, and CopyMember then fills the members from this instance.
            VEIEdgeRectangleCP edge = new VEIEdgeRectangleCP(null);
            edge.CopyMember(this);
            return edge;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType()) { return false; }
            return equals_impl(obj);
        }
        protected override bool equals_impl(object obj)
        {
            if (!(obj is VEIEdgeRectangleCP)) { return false; }
            if (!(base.equals_impl(obj))) { return false; }
            var chk = (VEIEdgeRectangleCP)obj;
            if (!object.Equals(GdiPenParam,chk.GdiPenParam)) { return false; }
            if (!object.Equals(GdiBrushParam,chk.GdiBrushParam)) { return false; }
            if(!object.Equals(FillParam,chk.FillParam)) { return false; }
            return true;
        }
    }
}
