/*
 * VEIEdgeEllipseCP is the kind 201 variant of VEIEdgeRectangleCP. It adds no fields and reuses the
 * rectangle's pen, brush and fill parameters, appending only its own version number after the
 * rectangle's serialized section. ReadCreate builds an empty instance and fills it through Read,
 * while Clone and CopyMember rely on the rectangle logic.
 */
using System.Collections.Generic;
using System.IO;

using WelmeRex.DrawUtil.DrawParameters;
using WelmeRex.DrawUtil.GdiUtils;
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.StdLib.ExIOs;
using WelmeRex.ShapeLib.VEShapes;

namespace WelmeRex.ShapeLib.VEShapeElements
{
    public class VEIEdgeEllipseCP : VEIEdgeRectangleCP
    {
        public VEIEdgeEllipseCP(IEnumerable<string> idx,string id,IVEShape s):base(idx,id,s)
        { }
        public VEIEdgeEllipseCP(string id):base(id)
        { }
        public VEIEdgeEllipseCP():base()
        { }
        public override int EdgeFeat
        {
            get
            {
                return 201;
            }
        }

        public override void Write(BinaryWriter w)
        {
            base.Write(w);
            int ver = 1;
            w.Write(ver);
        }
        public override void Read(BinaryReader r)
        {
            base.Read(r);
            int ver = r.ReadInt32();
            if (ver != 1)
            {
                throw new VerException(typeof(VEIEdgeEllipseCP));
            }
        }
        public static VEIEdgeEllipseCP ReadCreate(BinaryReader r)
        {
            var ec = new VEIEdgeEllipseCP();
            ec.Read(r);
            return ec;
        }


        public override bool CopyMember(object src)
        {
            // This delegates to the rectangle check, so any VEIEdgeRectangleCP source is accepted
            // and copied, not only an ellipse.
            return base.CopyMember(src);
        }
        public override object Clone()
        {
            VEIEdgeEllipseCP edge = new VEIEdgeEllipseCP(null);
            edge.CopyMember(this);
            return edge;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            // Because the runtime types must match, an ellipse never equals a rectangle that holds
            // the same parameters.
            if (obj == null || GetType() != obj.GetType()) { return false; }
            return equals_impl(obj);
        }
        protected override bool equals_impl(object obj)
        {
            if (!(obj is VEIEdgeEllipseCP)) { return false; }
            if (!(base.equals_impl(obj))) { return false; }
            return true;
        }
    }
}
