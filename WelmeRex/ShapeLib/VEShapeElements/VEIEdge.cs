/*
 * VEIEdge extends VEEdge with an optional VEEdgeElems payload and is the common base of the
 * rectangle, ellipse, text box and text edges in this namespace. Serialization is layered. Write
 * and Read first run the base class, then handle this class's version number, a presence flag and
 * the elements, and each subclass appends its own section after that. The static ReadCreate picks
 * a subclass reader by edge kind number. Cloning goes through CopyMember, which copies EdgeElems
 * through its Clone, and equality requires the exact same runtime type.
 */
using System;
using System.Collections.Generic;
using System.IO;

using WelmeRex.DrawUtil.DrawParameters;
using WelmeRex.DrawUtil.GdiUtils;
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.ShapeLib.VEShapes;
using WelmeRex.StdLib.BaseUtil;
using WelmeRex.StdLib.ExIOs;
using WelmeRex.StdLib.UniqueIDs;

namespace WelmeRex.ShapeLib.VEShapeElements
{
    public class VEIEdge:VEEdge,IEdgeElemsHolder
    {
        public VEIEdge(IEnumerable<string> idx, string n,IVEShape s):base(idx,n,s)
        { }
        public VEIEdge(string n):base(n)
        { }
        public VEIEdge():base()
        { }

        public override int EdgeType
        {
            get
            {
                return 1;
            }
        }
        public VEEdgeElems EdgeElems { get; set; }

        public override void SetDefault()
        {
            base.SetDefault();
            // Subclass SetDefault methods reach this through their base call before they touch
            // EdgeElems; VEIEdgeRectangleCP sets EdgeElems.ElmSize right after, which would throw
            // if EdgeElems were left null.
            EdgeElems = new VEEdgeElems();
        }
        public override void Write(BinaryWriter w)
        {
            base.Write(w);
            int ver = 1;
            w.Write(ver);
            // The flag lets Read tell a null element set from a present one, and Read expects
            // exactly this order: version, flag, elements.
            if (EdgeElems == null)
            {
                w.Write(false);
            } else
            {
                w.Write(true);
                EdgeElems.Write(w);
            }
        }
        public override void Read(BinaryReader r)
        {
            base.Read(r);
            int ver = r.ReadInt32();
            if (ver != 1)
            {
                throw new VerException(typeof(VEIEdge));
            }
            if (r.ReadBoolean())
            {
                EdgeElems = VEEdgeElems.ReadCreate(r);
            } else
            {
                EdgeElems = null;
            }
        }

        /// <summary>
        /// Edge kinds 200, 201, 202 and 203 map to the rectangle, ellipse, text box and text readers
        /// here; every other kind falls back to the base reader.
        /// </summary>
        public static new VEEdge ReadCreate(BinaryReader r, int edge_kind)
        {
            // Kinds 200 to 203 equal the EdgeFeat values that VEIEdgeRectangleCP,
            // VEIEdgeEllipseCP, VEIEdgeTextBoxCP and VEIEdgeTextCP return, so each kind number
            // leads back to the class that reports it.
            switch (edge_kind)
            {
            case 200:
                return VEIEdgeRectangleCP.ReadCreate(r);
            case 201:
                return VEIEdgeEllipseCP.ReadCreate(r);
            case 202:
                return VEIEdgeTextBoxCP.ReadCreate(r);
            case 203:
                return VEIEdgeTextCP.ReadCreate(r);
            default:
                return VEEdge.ReadCreate(r, edge_kind);
            }
        }
        public override bool CopyMember(object src)
        {
            // A source of another type is rejected before anything is copied, so this instance
            // stays unchanged and the caller gets false.
            if (!(src is VEIEdge)) { return false; }
            VEIEdge se = (VEIEdge)src;
            base.CopyMember(src);
            if (se.EdgeElems != null)
            {
                EdgeElems = (VEEdgeElems)se.EdgeElems.Clone();
            } else
            {
                EdgeElems = null;
            }
            return true;
        }
        public override object Clone()
        {
            VEIEdge edge = new VEIEdge();
            edge.CopyMember(this);
            return edge;
        }
        public override int GetHashCode()
        {
            if (Uid == null) { return 0; }
            return Uid.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType()) { return false; }
            return equals_impl(obj);
        }
        protected override bool equals_impl(object obj)
        {
            if (!(obj is VEIEdge)) { return false; }
            if (!base.equals_impl(obj)) { return false; }
            var chk = (VEIEdge)obj;
            if (!object.Equals(EdgeElems, chk.EdgeElems)) { return false; }
            return true;
        }
    }
}
