/*
 * Defines the arrow line shape: a line whose main edge can gain or lose vertices, and whose arrow
 * vertices are kept in step with the vertices around them. A prototype and its icon are loaded
 * once from embedded resources, and CreateShape hands out clones of that prototype. UpdateByVertex
 * may first delete a vertex that coincides with a neighbour. It then aligns vn_arrow_out and
 * vn_arrow_in and copies or mirrors their indexed positions onto the other named vertices.
 * Extension and deletion both work through the main line edge, and the shape stores only a version
 * int after the base data.
 */
using System;
using System.IO;
using System.Drawing;
using WelmeRex.Beldavia.BeldaviaCommons;
using WelmeRex.StdLib.ExIOs;
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.ShapeLib.VEShapeElements;
using WelmeRex.ShapeLib.VEShapes;
using System.Reflection;

namespace WelmeRex.Beldavia.BeldaviaShapes
{
    public class ShapeArrowLine : ShapeBaseExtendable
    {
        /// <summary>
        /// Vertex IDs looked up in the shape's vertex collection. vn_arrow_out and vn_arrow_in are
        /// the two vertices UpdateByVertex keeps aligned, and the other IDs name the vertices it
        /// rewrites from them.
        /// </summary>
        public const string vn_sp = "sp";
        public const string vn_ep = "ep";
        public const string vn_arrow_out = "sro";
        public const string vn_arrow_in = "sri";
        public const string vn_sr = "sr";
        public const string vn_sl = "sl";
        public const string vn_er = "er";
        public const string vn_el = "el";
        public const string vn_slo = "slo";
        public const string vn_sli = "sli";
        public const string vn_ero = "ero";
        public const string vn_eri = "eri";
        public const string vn_elo = "elo";
        public const string vn_eli = "eli";

        /// <summary>
        /// ID of the edge that serves both as the main line and as the extendable edge.
        /// </summary>
        public const string main_line = "mline";

        public ShapeArrowLine() : base()
        {
        }

        /// <summary>
        /// Each call returns a clone of the shared prototype, so callers get their own instance
        /// rather than the prototype itself.
        /// </summary>
        public static ShapeArrowLine CreateShape()
        {
            SetupShape();   // アイコン初期化および共通部品の情報をロードして生成して、共通データを設定しておく

            return (ShapeArrowLine)(shape_data.Clone());
        }

        protected static ShapeArrowLine shape_data = null;  // コピー元なので、他から初期化しないこと。CreateShapeを使用して初期化すること
        public static System.Drawing.Icon IconObj = null;   // アイコンが必要な場合にはこれから参照すること。CreateInstance等を使用するとアイコン情報が作られないことがある。
        public static string ShapeTypeName = "矢印線";

        /// <summary>
        /// Loads the prototype once. The .shp resource must have a header that reads with Success;
        /// then a string, an int and a rectangle are read and dropped before the shape definition
        /// itself. A failed header throws and leaves shape_data null, so a later call tries again.
        /// shape_data is set before the icon is loaded, so once it is non-null, later calls return
        /// at once without touching IconObj.
        /// </summary>
        public static void SetupShape()
        {
            if (shape_data != null)
            {
                return;
            }

            Assembly assem = Assembly.GetExecutingAssembly();

            BinaryReader r_shp = new BinaryReader(assem.GetManifestResourceStream(@"WelmeRex.Beldavia.BeldaviaShapes.ArrowLine.shp"));  // リソースから共通部品を読み込む

            ShapeEditorFileHeader header = new ShapeEditorFileHeader();

            if (!header.ReadHeader(r_shp))
            {
                throw new Exception("コモンシェイプがリソースから読み込めません");
            }
            if (header.GetResult() != CustomFileHeader.ReadHeaderResult.Success)
            {
                throw new Exception("コモンシェイプがリソースから読み込めません");
            }

            NullSerialize.ReadString(r_shp);
            r_shp.ReadInt32();
            DrawingSerialize.ReadRectangle(r_shp);

            VEShape shape_def = VEIShape.ReadCreate(r_shp);

            shape_data = new ShapeArrowLine();
            shape_data.CopyResource(shape_def);

            Stream m_s = assem.GetManifestResourceStream(@"WelmeRex.Beldavia.BeldaviaShapes.ArrowLine.ico");

            IconObj = new Icon(m_s);
        }

        public override int ShapeKind
        {
            get
            {
                return (int)ShapeKinds.ArrowLine;
            }
        }

        public override string BaseName
        {
            get
            {
                return "ArrowLine";
            }
        }

        public override string ShapeDispName
        {
            get
            {
                return "矢印線";
            }
        }

        /// <summary>
        /// Deletion is tried first. When deletion is allowed and canDelete is set, a vertex sitting
        /// on a neighbour's position is removed (see IsDeletableVertex), and true is returned
        /// without touching the arrow vertices. Otherwise the method realigns them and returns
        /// false.
        /// </summary>
        public override bool UpdateByVertex(string vid, bool canDelete)
        {
            if (IsDeletableVertex() & canDelete)
            {
                IVEVertex v = Vertexes.GetByID(vid);

                string del_id = IsDeletableVertex(vid, v.GetPos(this));

                if (del_id != null)
                {
                    DeleteVertex(del_id);

                    return true;
                }
            }

            // The named arrow vertex has its indexed X clamped to at least 0, and that X is then
            // copied to the other arrow vertex, so both share one X. Example: moving vn_arrow_out
            // to (-2, 7) stores (0, 7) and sets vn_arrow_in's X to 0 while keeping its Y.
            if (vid == vn_arrow_out)
            {
                VEIVertex v_arow_o = (VEIVertex)Vertexes.GetByID(vn_arrow_out);

                Point pt_arow_o = v_arow_o.VertElems.ElmIdx.GetIndexPos(v_arow_o);

                if (pt_arow_o.X < 0)
                {
                    pt_arow_o.X = 0;

                    v_arow_o.VertElems.ElmIdx.SetByIndexedPos(pt_arow_o, v_arow_o);
                }

                VEIVertex v_arow_i = (VEIVertex)Vertexes.GetByID(vn_arrow_in);

                Point pt_arow_i = v_arow_i.VertElems.ElmIdx.GetIndexPos(v_arow_i);

                pt_arow_i.X = pt_arow_o.X;

                v_arow_i.VertElems.ElmIdx.SetByIndexedPos(pt_arow_i, v_arow_i);
            }
            else if (vid == vn_arrow_in)
            {
                VEIVertex v_arow_i = (VEIVertex)Vertexes.GetByID(vn_arrow_in);

                Point pt_arow_i = v_arow_i.VertElems.ElmIdx.GetIndexPos(v_arow_i);

                if (pt_arow_i.X < 0)
                {
                    pt_arow_i.X = 0;

                    v_arow_i.VertElems.ElmIdx.SetByIndexedPos(pt_arow_i, v_arow_i);
                }

                VEIVertex v_arow_o = (VEIVertex)Vertexes.GetByID(vn_arrow_out);

                Point pt_arow_o = v_arow_o.VertElems.ElmIdx.GetIndexPos(v_arow_o);

                pt_arow_o.X = pt_arow_i.X;

                v_arow_o.VertElems.ElmIdx.SetByIndexedPos(pt_arow_o, v_arow_o);
            }

            // Positions are re-read here, so the rewrites below also run when vid names some other
            // vertex.
            VEIVertex v_i = (VEIVertex)Vertexes.GetByID(vn_arrow_in);

            Point pt_i = v_i.VertElems.ElmIdx.GetIndexPos(v_i);

            VEIVertex v_o = (VEIVertex)Vertexes.GetByID(vn_arrow_out);

            Point pt_o = v_o.VertElems.ElmIdx.GetIndexPos(v_o);

            // Only Y changes for these four: vn_sr and vn_el take vn_arrow_in's Y, and vn_sl and
            // vn_er take its negation. Example: with vn_arrow_in at (4, 3), vn_sr and vn_el get Y
            // 3 and vn_sl and vn_er get Y -3, each keeping its own X.
            UpdateLineWidth(vn_sr, pt_i.Y);
            UpdateLineWidth(vn_sl, -pt_i.Y);
            UpdateLineWidth(vn_er, -pt_i.Y);
            UpdateLineWidth(vn_el, pt_i.Y);

            // These take both coordinates from an arrow vertex, with Y negated for the vn_sl* and
            // vn_er* pairs. Example: vn_arrow_in (4, 3) and vn_arrow_out (4, 8) give vn_sli and
            // vn_eri (4, -3), vn_slo and vn_ero (4, -8), vn_eli (4, 3) and vn_elo (4, 8).
            UpdateLinePos(vn_sli, pt_i.X, -pt_i.Y);
            UpdateLinePos(vn_slo, pt_o.X, -pt_o.Y);
            UpdateLinePos(vn_eri, pt_i.X, -pt_i.Y);
            UpdateLinePos(vn_ero, pt_o.X, -pt_o.Y);
            UpdateLinePos(vn_eli, pt_i.X, pt_i.Y);
            UpdateLinePos(vn_elo, pt_o.X, pt_o.Y);

            return false;
        }

        /// <summary>
        /// Replaces only the indexed Y of the named vertex and keeps its X.
        /// </summary>
        private void UpdateLineWidth(string vertName, int width)
        {
            VEIVertex v = (VEIVertex)Vertexes.GetByID(vertName);

            Point p = v.VertElems.ElmIdx.GetIndexPos(v);

            v.VertElems.ElmIdx.SetByIndexedPos(new Point(p.X, width), v);
        }

        /// <summary>
        /// Overwrites both indexed coordinates of the named vertex.
        /// </summary>
        private void UpdateLinePos(string vertName, int x, int y)
        {
            VEIVertex v = (VEIVertex)Vertexes.GetByID(vertName);

            Point p = v.VertElems.ElmIdx.GetIndexPos(v);

            v.VertElems.ElmIdx.SetByIndexedPos(new Point(x, y), v);
        }

        /// <summary>
        /// A clone of near_vid with a new UID is added to verts, and its ID is inserted into the
        /// main line. Next to the start it goes at index 1, and next to the end at Count - 1; in
        /// both cases the endpoint itself is returned. Elsewhere it goes just before the original
        /// and the clone is returned. Returns null when near_vid cannot be extended. Example: [sp,
        /// a, ep] extended at a becomes [sp, new, a, ep] and returns new.
        /// </summary>
        public override VEVertex ExtendVertex(string near_vid)
        {
            if (!IsExtendableVertex(near_vid))  // 指定ideが拡張可能か確認する
            {
                return null;
            }

            VEEdgeExtendableVertex edge = GetEdgeExtendable();  // 拡張可能辺を取得する

            VEVertex v_original = (VEVertex)verts.Dic[near_vid];
            VEVertex v_extend = (VEVertex)v_original.Clone();

            v_extend.Uid = CreateVertexUID(null);

            verts.Add(v_extend);

            // Edgeに送りIDを登録する
            if (IsExtendableSP(near_vid))
            {
                edge.VertexIDs.Insert(1, v_extend.Uid);

                return v_original;
            }

            if (IsExtendableEP(near_vid))
            {
                int ep_count = edge.VertexIDs.Count;

                edge.VertexIDs.Insert(ep_count - 1, v_extend.Uid);

                return v_original;
            }

            int inxOrg = edge.VertexIDs.IndexOf(v_original.Uid);

            edge.VertexIDs.Insert(inxOrg, v_extend.Uid);

            return v_extend;
        }

        /// <summary>
        /// Resolves the main line's vertex IDs to vertices, keeping edge order.
        /// </summary>
        public override System.Collections.Generic.List<VEVertex> GetMainLineVertex()
        {
            VEEdge edge = (VEEdge)edges.Dic[main_line];

            System.Collections.Generic.List<VEVertex> l = new System.Collections.Generic.List<VEVertex>(edge.VertexIDs.Count);

            foreach (string vid in edge.VertexIDs)
            {
                VEVertex v = (VEVertex)verts.Dic[vid];

                l.Add(v);
            }

            return l;
        }

        public override VEVertex GetVertexSP()
        {
            return (VEVertex)verts.Dic[vn_sp];
        }

        public override VEVertex GetVertexEP()
        {
            return (VEVertex)verts.Dic[vn_ep];
        }

        public override VEEdge GetMainEdge()
        {
            return (VEEdge)edges.Dic[main_line];
        }

        /// <summary>
        /// vid is ignored; the main line edge is always returned, cast to the extendable type.
        /// </summary>
        public override VEEdgeExtendableVertex GetEdgeExtendable(string vid = null)
        {
            return (VEEdgeExtendableVertex)edges.Dic[main_line];
        }

        public override bool IsExtendableSP(string vid)
        {
            return vid == vn_sp;
        }

        public override bool IsExtendableEP(string vid)
        {
            return vid == vn_ep;
        }

        /// <summary>
        /// Appends a version int after the base data. Read consumes that int and ignores its value,
        /// so the two must stay paired.
        /// </summary>
        public override void Write(BinaryWriter w)
        {
            base.Write(w);

            int ver = 1;

            w.Write(ver);
        }

        public override void Read(BinaryReader r)
        {
            base.Read(r);

            r.ReadInt32();   // ver
        }

        public static ShapeArrowLine ReadCreate(BinaryReader r)
        {
            ShapeArrowLine shp = new ShapeArrowLine();

            shp.Read(r);

            return shp;
        }

        /// <summary>
        /// Returns false for anything that is not a ShapeArrowLine. The class has no fields of its
        /// own, so only the base copy runs.
        /// </summary>
        public override bool CopyMember(object src)
        {
            if (!(src is ShapeArrowLine))
            {
                return false;
            }

            ShapeArrowLine _src = (ShapeArrowLine)src;

            base.CopyMember(src);

            return true;
        }

        public override object Clone()
        {
            ShapeArrowLine shp = new ShapeArrowLine();

            shp.CopyMember(this);

            return shp;
        }

        /// <summary>
        /// Requires the exact runtime type, so a subclass instance never equals a ShapeArrowLine;
        /// the member comparison is left to equals_impl.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            return equals_impl(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
