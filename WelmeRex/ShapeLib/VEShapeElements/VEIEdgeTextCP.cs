/*
 * VEIEdgeTextCP is edge kind 203, a text-only edge that derives directly from VEIEdge, so it has
 * no pen, brush or fill. It stores text and draw gravity parameters, serialized after the VEIEdge
 * section with its own version 1, and its default text replaces the standard enclosure. The static
 * CalcDrawRect does not use instance state. From a measured text size, margins and an alignment,
 * it computes an outer rectangle and an inner drawing rectangle, both placed relative to the
 * alignment anchor at the origin.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;

using WelmeRex.DrawUtil.DrawParameters;
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.ShapeLib.VEShapes;
using WelmeRex.StdLib.BaseUtil;
using WelmeRex.StdLib.ExIOs;

namespace WelmeRex.ShapeLib.VEShapeElements
{
    public class VEIEdgeTextCP : VEIEdge, ITextParamHolder, IDrawGravityParamHolder
    {
        public VEIEdgeTextCP(IEnumerable<string> idx, string id, IVEShape s) : base(idx, id, s)
        { }
        public VEIEdgeTextCP(string id) : base(id)
        { }
        public VEIEdgeTextCP() : base()
        { }
        public VETextParameter TextParam { get; set; }
        public DrawGravityParameter DrawGravityParam { get; set; }

        public override int EdgeFeat
        {
            get
            {
                return 203;
            }
        }

        public override void SetDefault()
        {
            base.SetDefault();
            TextParam = VETextParameter.CreateDefault();
            // Overrides the Enclose that CreateDefault set, which VEIEdgeTextBoxCP keeps.
            TextParam.Enclose = VETpEnclose.CreateNothing();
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
                throw new VerException(typeof(VEIEdgeTextCP));
            }
            TextParam = VETextParameter.ReadCreate(r);
            DrawGravityParam = DrawGravityParameter.ReadCreate(r);
        }
        public static VEIEdgeTextCP ReadCreate(BinaryReader r)
        {
            var ec = new VEIEdgeTextCP();
            ec.Read(r);
            return ec;
        }

        public override bool CopyMember(object src)
        {
            if (!(src is VEIEdgeTextCP)) { return false; }
            var se = (VEIEdgeTextCP)src;
            base.CopyMember(src);
            TextParam = (VETextParameter)se.TextParam.Clone();
            DrawGravityParam = (DrawGravityParameter)se.DrawGravityParam.Clone();
            return true;
        }
        public override object Clone()
        {
            VEIEdgeTextCP edge = new VEIEdgeTextCP(null);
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
            if (!(obj is VEIEdgeTextCP)) { return false; }
            if (!(base.equals_impl(obj))) { return false; }
            var chk = (VEIEdgeTextCP)obj;
            if (!object.Equals(TextParam, chk.TextParam)) { return false; }
            if (!object.Equals(DrawGravityParam, chk.DrawGravityParam)) { return false; }
            return true;
        }

        // R : External Rectangle
        // r : Internal Rectangle (for Drawing)
        public static Pack2<Rectangle, Rectangle> CalcDrawRect(SizeF szf, Margins m, VEElemAlign ea)
        {
            // Text Size.  (絶対座標 Limited by internal Rectangle)
            Size tsz = new Size((int)Math.Ceiling(szf.Width), (int)Math.Ceiling(szf.Height));
            // The text size is rounded up to whole pixels, and the outer size adds the margins on
            // each side. For example, 100.2 by 20 with margins of 5 left and right and 3 top and
            // bottom gives an inner 101 by 20 and an outer 111 by 26.
            Size szR = new Size(tsz.Width + m.Left + m.Right,
                tsz.Height + m.Top + m.Bottom);

            // Internal Rectangle inside textbox
            Point opt_r = new Point(0, 0);
            // External Rectangle where texbox ( rotation center )
            Point opt_R = new Point(0, 0);

            // Horizontally, with that example: Left puts the outer box at 0 and the text at 5.
            // Right puts the outer box at -111 and the text at -106, so the text ends 5 before the
            // anchor. Any other alignment centers, giving -55 and -50, since 101 / 2 truncates to
            // 50.
            switch (ea.AlignX)
            {
            case VEElemAlign.AlignXs.Left:
                opt_r.X = m.Left;
                break;
            case VEElemAlign.AlignXs.Right:
                opt_R.X -= szR.Width;
                opt_r.X -= (tsz.Width + m.Right);
                break;
            default:
                opt_R.X -= tsz.Width / 2 + m.Left;
                opt_r.X -= tsz.Width / 2;
                break;
            }

            // Vertically the same pattern holds: Top gives outer 0 and text 3, Bottom gives -26
            // and -23, and the centered default gives -13 and -10.
            switch (ea.AlignY)
            {
            case VEElemAlign.AlignYs.Top:
                opt_r.Y = m.Top;
                break;
            case VEElemAlign.AlignYs.Bottom:
                opt_R.Y -= szR.Height;
                opt_r.Y -= (tsz.Height + m.Bottom);
                break;
            default:
                opt_R.Y -= tsz.Height / 2 + m.Top;
                opt_r.Y -= tsz.Height / 2;
                break;
            }

            Rectangle R = new Rectangle(opt_R, szR);
            Rectangle r = new Rectangle(opt_r, tsz);

            // R is packed first and r second.
            return new Pack2<Rectangle, Rectangle>(R, r);
        }
    }
}
