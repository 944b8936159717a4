/*
 * VEIEdgeTextBoxCP is edge kind 202: a rectangle edge with pen, brush and fill that also carries
 * text and draw gravity parameters. Its serialized form is the full rectangle section followed by
 * its own version 1, the text parameters and the gravity parameters, and Read expects the same
 * order. SetDefault keeps the rectangle defaults and adds a default text parameter and a new
 * gravity parameter. CopyMember copies the rectangle members first and then clones both of these.
 */
using System;
using System.Collections.Generic;
using System.IO;

using WelmeRex.DrawUtil.DrawParameters;
using WelmeRex.DrawUtil.GdiUtils;
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.ShapeLib.VEShapes;
using WelmeRex.StdLib.ExIOs;

namespace WelmeRex.ShapeLib.VEShapeElements
{
    public class VEIEdgeTextBoxCP : VEIEdgeRectangleCP, ITextParamHolder, IDrawGravityParamHolder
    {
        public VEIEdgeTextBoxCP(IEnumerable<string> idx, string id, IVEShape s) : base(idx, id, s)
        { }
        public VEIEdgeTextBoxCP(string id) : base(id)
        { }
        public VEIEdgeTextBoxCP() : base()
        { }
        public VETextParameter TextParam { get; set; }
        public DrawGravityParameter DrawGravityParam { get; set; }

        public override int EdgeFeat
        {
            get
            {
                return 202;
            }
        }

        public override void SetDefault()
        {
            base.SetDefault();
            // Unlike VEIEdgeTextCP, this keeps the Enclose that CreateDefault sets.
            TextParam = VETextParameter.CreateDefault();
            DrawGravityParam = new DrawGravityParameter();
        }
        public override void Write(BinaryWriter w)
        {
            base.Write(w);
            int ver = 1;
            w.Write(ver);
            TextParam.Write(w);
            DrawGravityParam.Write(w);
        }
        public override void Read(BinaryReader r)
        {
            base.Read(r);
            int ver = r.ReadInt32();
            if (ver != 1)
            {
                throw new VerException(typeof(VEIEdgeTextBoxCP));
            }
            TextParam = VETextParameter.ReadCreate(r);
            DrawGravityParam = DrawGravityParameter.ReadCreate(r);
        }
        public static VEIEdgeTextBoxCP ReadCreate(BinaryReader r)
        {
            var ec = new VEIEdgeTextBoxCP();
            ec.Read(r);
            return ec;
        }

        public override bool CopyMember(object src)
        {
            // The check is on VEIEdgeTextBoxCP, so a plain rectangle or ellipse source returns
            // false here, even though the rectangle copy alone would accept it.
            if (!(src is VEIEdgeTextBoxCP)) { return false; }
            var se = (VEIEdgeTextBoxCP)src;
            base.CopyMember(src);
            TextParam = (VETextParameter)se.TextParam.Clone();
            DrawGravityParam = (DrawGravityParameter)se.DrawGravityParam.Clone();
            return true;
        }
        public override object Clone()
        {
            VEIEdgeTextBoxCP edge = new VEIEdgeTextBoxCP(null);
            edge.CopyMember(this);
            return edge;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            // equals_impl walks the chain from the VEIEdge fields to pen, brush and fill, then to
            // text and gravity, and stops at the first difference.
            if (obj == null || GetType() != obj.GetType()) { return false; }
            return equals_impl(obj);
        }
        protected override bool equals_impl(object obj)
        {
            if (!(obj is VEIEdgeTextBoxCP)) { return false; }
            if (!(base.equals_impl(obj))) { return false; }
            var chk = (VEIEdgeTextBoxCP)obj;
            if (!object.Equals(TextParam, chk.TextParam)) { return false; }
            if (!object.Equals(DrawGravityParam, chk.DrawGravityParam)) { return false; }
            return true;
        }
    }
}
