/*
 * VEIShapeSerializer extends VEShapeSerializer so it can create, write and read VEIShape objects
 * as well as plain VEShape ones. ReadShape reads the shape type number, sends type 0 to the base
 * reader and sends type 1 to readVEIShape. readVEIShape reads the version, id, a vertex field
 * kind, the vertices, an edge kind and the edges, then assembles the shape. A vertex list of the
 * indexed kind may mix ordinary vertices and VEIVertex items, each prefixed by its own kind
 * number.
 */
using System.IO;
using System.Collections.Generic;

using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.ShapeLib.VEShapes;
using WelmeRex.StdLib.ExIOs;
using WelmeRex.StdLib.UniqueIDs;

namespace WelmeRex.ShapeLib.VEShapeElements
{
    public class VEIShapeSerializer:VEShapeSerializer
    {
        public VEIShapeSerializer() : base()
        { }
        public override IVEShape CreateShape(int stype, string id)
        {
            var vts = new VEIVertexes();
            // Both collections get UidStringTool.MakeUniqueID as their UidCreator, and the new
            // shape takes the given id.
            vts.UidCreator = UidStringTool.MakeUniqueID;
            var edgs = new VEEdges();
            edgs.UidCreator = UidStringTool.MakeUniqueID;
            var shp = new VEIShape(vts, edgs) { Uid = id };
            return shp;
        }

        /// <summary>
        /// A shape that is not VEIShape is written by the base serializer.
        /// </summary>
        public override void WriteShape(IVEShape shp, BinaryWriter w)
        {
            // VEIShape.Write writes its type number first, which is the value ReadShape reads
            // before choosing a reader.
            if(shp is VEIShape)
            {
                ((VEIShape)shp).Write(w);
            }
            else
            {
                base.WriteShape(shp, w);
            }
        }

        public override IVEShape ReadShape(BinaryReader r)
        {
            int st = r.ReadInt32();
            switch (st)
            {
            case 0:
                var s0 = new VEShape();
                base.readVEShape(s0, r);
                return s0;

            case 1:
                var s1 = new VEIShape();
                readVEIShape(s1, r);
                return s1;

            default:
                throw new VerException(typeof(VEIShape));
            }
        }

        protected void readVEIShape(VEIShape shp, BinaryReader r)
        {
            int iver = r.ReadInt32();
            if (iver != 1)
            {
                throw new VerException(typeof(VEShape));
            }
            string id = NullSerialize.ReadString(r);
            VEVertexes v_push = null;
            int vtype = r.ReadInt32();
            switch (vtype)
            {
            case (int)EnumVertexField.Normal:
                v_push = base.readVEVertexes(r);
                break;
            case (int)EnumVertexField.IndexedElement:
                v_push = this.readVEIVertexes(r);
                break;
            default:
                throw new VerException(typeof(VEIVertexes));
            }

            int ety = r.ReadInt32();
            // Only edge kind 0 is handled; any other value throws VerException before the edges
            // are read.
            if (ety != 0)
            {
                throw new VerException(typeof(VEEdges));
            }
            VEEdges epush = base.readVEEdges(r);

            // Setup installs the vertices and edges, then the id is assigned, and UpdateRefShape
            // runs last, once all three are in place.
            shp.Setup(v_push, epush);
            shp.Uid = id;
            shp.UpdateRefShape();
        }

        protected VEIVertexes readVEIVertexes(BinaryReader r)
        {
            int vver = r.ReadInt32();
            if (vver != 1)
            {
                throw new VerException(typeof(VEVertexes));
            }
            int cnt = r.ReadInt32();
            // cnt is the initial list capacity, so a negative count makes the List constructor
            // throw ArgumentOutOfRangeException, and zero gives an empty VEIVertexes.
            var vs = new List<IVEVertex>(cnt);
            for (int i = 0; i < cnt; i++)
            {
                int kind = r.ReadInt32();
                switch (kind)
                {
                case (int)EnumVertexType.Normal:
                    var v = base.readVEVertex(r);
                    vs.Add(v);
                    break;
                case (int)EnumVertexType.IElements:
                    var v_ri = readVEIVertex(r);
                    vs.Add(v_ri);
                    break;
                default:
                    throw new VerException(typeof(VEIVertex));
                }
            }
            return new VEIVertexes(vs);
        }
        protected VEIVertex readVEIVertex(BinaryReader r)
        {
            // The vertex is built empty and filled by its own Read; readVEIVertexes has already
            // consumed its kind number.
            var v_ri= new VEIVertex();
            v_ri.Read(r);
            return v_ri;
        }
    }
}
