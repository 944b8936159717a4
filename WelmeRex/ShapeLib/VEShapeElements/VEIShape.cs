/*
 * VEIShape is shape type 1, a VEShape variant whose vertices Read loads as VEIVertexes. Write
 * emits the type number itself, but Read and ReadEdit start at the version, because the static
 * ReadCreate and ReadCreateEdit consume the type first and choose the class. ReadCreateEdit always
 * returns a VEIShape and wraps the vertices of a type 0 shape, while ReadCreate returns type 0 as
 * a plain VEShape. ConvertVEShape goes the other way and builds a VEShape.
 */
using System;
using System.IO;

using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.ShapeLib.VEShapes;
using WelmeRex.StdLib.BaseUtil;
using WelmeRex.StdLib.ExIOs;

namespace WelmeRex.ShapeLib.VEShapeElements
{
    public class VEIShape : VEShape
    {
        public VEIShape() : base()
        { }
        public VEIShape(VEVertexes v, VEEdges p) : base(v, p)
        { }
        public override int ShapeType
        {
            get
            {
                return 1;
            }
        }
        public override void Write(BinaryWriter w)
        {
            // Write ShapeType
            w.Write(ShapeType);
            // Shape Version
            int ver = 1;
            w.Write(ver);
            // Shape Id
            NullSerialize.Write(w, uid);
            // Given VEVertexes
            verts.Write(w);
            // Given VEEdges
            edges.Write(w);
        }
        public override void Read(BinaryReader r)
        {
            // Shape ver
            int ver = r.ReadInt32();
            if (ver != 1)
            {
                throw new VerException(typeof(VEIShape));
            }
            // The field order must mirror Write: nullable id string, vertices, then edges.
            Uid = NullSerialize.ReadString(r);
            verts = VEIVertexes.ReadCreate(r);
            edges = VEEdges.ReadCreate(r);
        }

        public virtual void ReadEdit(BinaryReader r)
        {
            int ver = r.ReadInt32();
            if(ver != 1)
            {
                throw new VerException(typeof(VEIShape));
            }
            Uid = NullSerialize.ReadString(r);
            // The only difference from Read is that the vertices go through
            // VEIVertexes.ReadCreateEdit.
            verts = VEIVertexes.ReadCreateEdit(r);
            edges = VEEdges.ReadCreate(r);
        }

        public static new VEShape ReadCreate(BinaryReader r)
        {
            int stype = r.ReadInt32();
            switch (stype)
            {
            case 0:
                var s0 = new VEShape();
                s0.Read(r);
                // UpdateRefShape runs only after Read has set the id, vertices and edges.
                s0.UpdateRefShape();
                return s0;
            case 1:
                var s1 = new VEIShape();
                s1.Read(r);
                s1.UpdateRefShape();
                return s1;
            default:
                // An unknown type number throws VerException after the type integer has already
                // been consumed.
                throw new VerException(typeof(VEIShape));
            }
        }
        public static VEIShape ReadCreateEdit(BinaryReader r)
        {
            // ShapeType
            int stype = r.ReadInt32();
            switch(stype)
            {
            case 0:
                // Old Type
                var s0 = new VEShape();
                s0.Read(r);
                // The type 0 shape's vertices are converted with VEIVertexes.CreateFromVertexes
                // and its edges are passed on. The id is copied by hand because the new shape is
                // built from parts rather than read.
                var s1 = new VEIShape(VEIVertexes.CreateFromVertexes((VEVertexes)s0.Vertexes), (VEEdges)s0.Edges);
                s1.Uid = s0.Uid;
                s1.UpdateRefShape();
                return s1;
            case 1:
                // VEIShape Type
                var s2 = new VEIShape();
                s2.ReadEdit(r);
                s2.UpdateRefShape();
                return s2;
            default:
                throw new VerException(typeof(VEIShape));
            }
        }

        public VEShape ConvertVEShape(bool forceConvert)
        {
            var vtxrcp = this.verts;
            if (this.verts is VEIVertexes)
            {
                vtxrcp = ((VEIVertexes)this.verts).ConvertVEVertexes(forceConvert);
                // If ConvertVEVertexes returns null for the given forceConvert, the whole
                // conversion returns null and no shape is built.
                if (vtxrcp == null) { return null; }
            }

            // Vertices that are not VEIVertexes are passed unchanged, and this.edges goes directly
            // to the new shape's constructor.
            var shape_rcp = new VEShape(vtxrcp, this.edges);
            return shape_rcp;
        }

        public override bool CopyMember(object src)
        {
            if (!(src is VEIShape)) { return false; }
            var se = (VEIShape)src;
            base.CopyMember(src);
            return true;
        }
        public override object Clone()
        {
            VEIShape shape = new VEIShape();
            shape.CopyMember(this);
            return shape;
        }
        public override int GetHashCode()
        {
            if (Uid == null) { return 0; }
            return Uid.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            // The exact runtime type is required, so a VEIShape never equals a plain VEShape;
            // equals_impl adds no comparisons beyond the base.
            if (obj == null || GetType() != obj.GetType()) { return false; }
            return equals_impl(obj);
        }
        protected override bool equals_impl(object obj)
        {
            if (!(obj is VEIShape)) { return false; }
            if (!base.equals_impl(obj)) { return false; }
            var se = (VEIShape)obj;
            return true;
        }
    }
}
