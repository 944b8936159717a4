/*
 * Builds shapes and reads them back from a binary stream. CreateShape assembles an empty shape
 * whose vertex and edge collections draw new ids from UidStringTool.MakeUniqueID, and WriteShape
 * hands a VEShape to its own Write. Reading goes from ReadShape to readVEShape, which calls
 * readVEVertexes (one readVEVertex per entry) and readVEEdges (one readVEEdge per entry), then
 * joins the parts in the shape. Each level first checks a version or type number and throws
 * VerException on any other value, so a stream loads only when every tag matches.
 */
namespace WelmeRex.ShapeLib.VEShapes
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using StdLib.UniqueIDs;
    using StdLib.ExIOs;
    using ShapeLib.VEShapeCommons;

    /// <summary>
    /// Shapeのシリアライザ
    /// </summary>
    public class VEShapeSerializer
    {
        public VEShapeSerializer()
        {
        }

        /// <summary>
        /// SHAPEの作成
        /// </summary>
        public virtual IVEShape CreateShape(int stype, string id)
        {
            // Both collections get the same id generator, so parts added later without an id can
            // be numbered; VEVertexes.Add calls it with the ids already present.
            VEVertexes v = new VEVertexes();
            v.UidCreator = UidStringTool.MakeUniqueID;
            VEEdges e = new VEEdges();
            e.UidCreator = UidStringTool.MakeUniqueID;
            VEShape shp = new VEShape(v, e);
            shp.Uid = id;
            return shp;
        }

        /// <summary>
        /// シリアライズ
        /// </summary>
        public virtual void WriteShape(IVEShape shp, BinaryWriter w)
        {
            // Only VEShape instances are written; for any other IVEShape the writer is left
            // untouched.
            if (shp is VEShape)
            {
                ((VEShape)shp).Write(w);
            }
        }

        /// <summary>
        /// デシリアライズ
        /// </summary>
        public virtual IVEShape ReadShape(BinaryReader r)
        {
            //バージョンチェック
            Int32 ver = r.ReadInt32();
            // The outer tag must be 0, and the tag read next in readVEShape must be 1.
            if (ver != 0)
            {
                throw new VerException(typeof(VEShape));
            }

            // The shape is built empty and filled in place by readVEShape, which takes any
            // VEShape, so derived serializers can reuse it.
            VEShape shp = new VEShape();
            this.readVEShape(shp, r);
            return shp;
        }

        protected void readVEShape(VEShape shp, BinaryReader r)
        {
            //バージョンチェック
            Int32 ver = r.ReadInt32();
            if (ver != 1)
            {
                throw new VerException(typeof(VEShape));
            }

            // The uid is read before the parts, but it is only applied after Setup.
            String uid = NullSerialize.ReadString(r);

            //頂点インタフェースの読み取り
            Int32 VertVer = r.ReadInt32();
            if (VertVer != (int)EnumVertexField.Normal)
            {
                throw new VerException(typeof(VEVertexes));
            }
            VEVertexes verts = this.readVEVertexes(r);

            //図形細部インタフェースの読み取り
            Int32 EdgeVer = r.ReadInt32();
            if (EdgeVer != 0)
            {
                throw new VerException(typeof(VEEdges));
            }
            VEEdges edges = this.readVEEdges(r);

            //設定
            shp.Setup(verts, edges);

            // Uid is assigned after Setup, and UpdateRefShape runs last, once vertices, edges and
            // uid are all in place.
            shp.Uid = uid;
            shp.UpdateRefShape();
        }

        protected VEVertexes readVEVertexes(BinaryReader r)
        {
            //バージョンチェック
            Int32 ver_vs = r.ReadInt32();
            if (ver_vs != 1)
            {
                throw new VerException(typeof(VEVertexes));
            }

            // A negative count makes the List constructor throw ArgumentOutOfRangeException; zero
            // yields an empty collection.
            Int32 num = r.ReadInt32();
            List<IVEVertex> list = new List<IVEVertex>(num);

            //読み込み
            for (Int32 i = 0; i < num; i++)
            {
                //バージョンチェック
                Int32 ver_vt = r.ReadInt32();
                if (ver_vt != (int)EnumVertexType.Normal)
                {
                    throw new VerException(typeof(VEVertex));
                }

                VEVertex ve = this.readVEVertex(r);
                list.Add(ve);
            }

            // The VEVertexes constructor keys vertices by their Uid, so a null or repeated Uid
            // makes it throw; the result has no UidCreator.
            return new VEVertexes(list);
        }

        protected VEVertex readVEVertex(BinaryReader r)
        {
            VEVertex v = new VEVertex();
            v.Read(r);
            return v;
        }

        protected VEEdges readVEEdges(BinaryReader r)
        {
            //バージョンチェック
            Int32 ver_vs = r.ReadInt32();
            if (ver_vs != 1)
            {
                throw new VerException(typeof(VEEdges));
            }

            //サイズ取得
            Int32 num = r.ReadInt32();
            List<IVEEdge> list = new List<IVEEdge>(num);

            //読み込み
            for (Int32 i = 0; i < num; i++)
            {
                //バージョンチェック
                Int32 ver_ed = r.ReadInt32();
                if (ver_ed != 0)
                {
                    throw new VerException(typeof(VEEdges));
                }

                //種別取得
                Int32 edge_kind = r.ReadInt32();
                // A null result means no reader knows the kind, and it is reported as a
                // VerException just like a bad version.
                VEEdge ed = this.readVEEdge(r, edge_kind);
                if (ed == null)
                {
                    throw new VerException(typeof(VEEdges));
                }
                list.Add(ed);
            }

            return new VEEdges(list);
        }

        /// <summary>
        /// Maps a stored kind number to the class that reads it; a kind neither the hook nor a case
        /// here knows makes streams holding it fail to load.
        /// </summary>
        protected VEEdge readVEEdge(BinaryReader r, int edge_kind)
        {
            // Kinds supplied through the VEEdge.CreateReadEvt hook are tried first, as in
            // VEEdge.ReadCreate.
            if (VEEdge.CreateReadEvt != null)
            {
                VEEdge vne = VEEdge.CreateReadEvt(r, edge_kind);
                if (vne != null) return vne;
            }
            // The cases compare against EEdge values, so stored kind numbers are tied to that
            // enum; changing its values changes which class reads existing streams.
            switch (edge_kind)
            {
            case (int)EEdge.LINE:
                return VEEdgeLine.ReadCreate(r);
            case (int)EEdge.LINES:
                return VEEdgeLines.ReadCreate(r);
            case (int)EEdge.POLYGON:
                return VEEdgePolygon.ReadCreate(r);

            case (int)EEdge.CURVE:
                return VEEdgeCurve.ReadCreate(r);
            case (int)EEdge.CLOSEDCURVE:
                return VEEdgeClosedCurve.ReadCreate(r);

            case (int)EEdge.RECTENGLE:
                return VEEdgeRectangleRC.ReadCreate(r);
            case (int)EEdge.ELLIPSE:
                return VEEdgeEllipseRC.ReadCreate(r);

            case (int)EEdge.TEXTBOX:
                return VEEdgeTextRect.ReadCreate(r);
            case (int)EEdge.FONTDRAWING:
                return VEEdgeTextP2.ReadCreate(r);

            case (int)EEdge.METAFILE:
                return VEEdgeMetafile.ReadCreate(r);
            case (int)EEdge.BITMAP:
                return VEEdgeBitmap.ReadCreate(r);
            case (int)EEdge.BITMAPCP:
                return VEEdgeBitmapCP.ReadCreate(r);
            case (int)EEdge.RECTANGLEX:
                return VEEdgeRectExtra.ReadCreate(r);
            default:
                return null;
            }
        }
    }
}
