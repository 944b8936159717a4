/*
 * Defines the PDF shape. SetupShape reads pdf.shp once into a cached template, and CreateShape
 * hands out clones of it. The CopyResource override clones the template's vertex and edge
 * collections and replaces the rectangle edge under "mrect" with a BeldaviaEdgePdf, which
 * GetEdgeMain then casts back to. Unlike the other shapes here, Read checks the version int and
 * throws VerException for any value but 1.
 */
namespace WelmeRex.Beldavia.BeldaviaShapes
{
	using System;
	using System.IO;
	using System.Reflection;
	using System.Collections.Generic;

	using WelmeRex.StdLib.ExIOs;
	using WelmeRex.StdLib.UniqueIDs;
	using WelmeRex.ShapeLib.VEShapeElements;
	using WelmeRex.ShapeLib.VEShapes;
	using WelmeRex.Beldavia.BeldaviaCommons;
	using WelmeRex.Beldavia.SolriTia;

	// PDF
	public class ShapePdf : ShapeBase
	{
		/// <summary>
		/// Cached template, set once by SetupShape and only cloned afterwards.
		/// </summary>
		protected static ShapePdf shape_data;

		public ShapePdf()
		{
		}

		// リソースから図形データを作成
		public static ShapePdf CreateShape()
		{
			SetupShape();

			return (ShapePdf)shape_data.Clone();
		}

		public static void SetupShape()
		{
			// Later calls return here, so pdf.shp is parsed only on the first call.
			if( shape_data != null ) return;
			Assembly myAssembly = Assembly.GetExecutingAssembly();

			Stream data_file = myAssembly.GetManifestResourceStream(
				"WelmeRex.Beldavia.BeldaviaShapes.pdf.shp"
				);
			BinaryReader ms = new BinaryReader(data_file);
			ShapeEditorFileHeader hd = new ShapeEditorFileHeader();
			if( ! hd.ReadHeader(ms) )
				throw new Exception("コモンシェイプがリソースから読み込めません");
			if( hd.GetResult() != CustomFileHeader.ReadHeaderResult.Success )
				throw new Exception("コモンシェイプがリソースから読み込めません");
			NullSerialize.ReadString(ms);	// コメント
			int spectype = ms.ReadInt32();
			DrawingSerialize.ReadRectangle(ms);	// sRect
			VEShape shp_data = VEIShape.ReadCreate(ms);
			shape_data = new ShapePdf();
			// This call runs the CopyResource override below, so the cached template already holds
			// a BeldaviaEdgePdf under "mrect".
			shape_data.CopyResource(shp_data);
		}

		// 図形種別
		public override int ShapeKind
		{
			get { return (int)ShapeKinds.Pdf; }
		} 

		// ベース名ラベル
		public override string BaseName
		{
			get { return "pdf"; }
		}

		// 表示用図形名
		public override string ShapeDispName
		{
			get { return "PDF"; }
		}

		// 折れ線座標配列取得
		public override List<VEVertex> GetMainLineVertex()
		{
            VEEdge edg = (VEEdge)edges.Dic[main_rect];
            List<VEVertex> vs = new List<VEVertex>(edg.VertexIDs.Count);
			foreach(string vid in edg.VertexIDs) {
				VEVertex vx = (VEVertex)verts.Dic[vid];
				vs.Add(vx);
			}
			return vs;
		}

		// 始点頂点取得
		public override VEVertex GetVertexSP()
		{
			return (VEVertex)verts.Dic[vn_sp];
		}

		// 終点頂点取得
		public override VEVertex GetVertexEP()
		{
			return (VEVertex)verts.Dic[vn_ep];
		}

		// 本体エッジ取得
		public BeldaviaEdgePdf GetEdgeMain()
		{ return (BeldaviaEdgePdf)edges.Dic[main_rect]; }

		// 本体エッジ取得
		public override VEEdge GetMainEdge()
		{
			return GetEdgeMain();
		}

		public const string vn_sp = "sp";
		public const string vn_ep = "ep";
		public const string main_rect = "mrect";

		/// <summary>
		/// Copies the template, swapping the generic rectangle edge under main_rect for an
		/// BeldaviaEdgePdf that keeps its rectangle data.
		/// </summary>
		public override void CopyResource(VEShape src)
		{
			VEVertexes ss_vs = (VEVertexes)src.Vertexes;
			VEEdges ss_es = (VEEdges)src.Edges;
			// Works on clones of the template's collections rather than on the collections
			// themselves.
			verts = (VEVertexes)ss_vs.Clone();
			edges = (VEEdges)ss_es.Clone();

			// The cast throws InvalidCastException if the template's main edge is not a
			// VEEdgeRectExtra.
			VEEdgeRectExtra rc_edg = (VEEdgeRectExtra)edges.Dic[main_rect];
			// The old edge is removed and the new one added under the same key, so "mrect" ends up
			// holding the BeldaviaEdgePdf.
			edges.Container.Remove(main_rect);
			BeldaviaEdgePdf new_edg = new BeldaviaEdgePdf();
			new_edg.CopyMemberRectExtra(rc_edg);
            // The new edge points back to this shape, not to the template.
            new_edg.RefShape = this;
			edges.Container.Add(main_rect, new_edg);

			Uid = src.Uid;
			// Every vertex and edge is re-pointed at this instance, because the cloned collections
			// came from src.
			Vertexes.UpdateAllRefShape(this);
			Edges.UpdateAllRefShape(this);

			// Both collections get UidStringTool.MakeUniqueID as their ID generator.
			verts.UidCreator = UidStringTool.MakeUniqueID;
			edges.UidCreator = UidStringTool.MakeUniqueID;
		}

		public override void Write(BinaryWriter w)
		{
			base.Write(w);
			int version = 1;
			w.Write(version);
		}

		public override void Read(BinaryReader r)
		{
			base.Read(r);
			int vers = r.ReadInt32();
            // A stream with any other version fails here instead of being misread.
            if( vers != 1 ) throw new VerException(typeof(ShapePdf));
		}

		public static ShapePdf ReadCreate(BinaryReader r)
		{
			ShapePdf shp = new ShapePdf();
			shp.Read(r);
			return shp;
		}

		public override bool CopyMember(object src)
		{
			// Returns false without copying when src is not a ShapePdf.
			if( !( src is ShapePdf ) ) return false;
			ShapePdf ss = (ShapePdf)src;
			base.CopyMember(src);
			return true;
		}

		public override object Clone()
		{
			ShapePdf ret = new ShapePdf();
			ret.CopyMember(this);
			return ret;
		}

		public override bool Equals(object obj)
		{
			// 比較対象がnullならば、Falseを返す
			// 型が違えば、Falseを返す
			if (obj == null || this.GetType() != obj.GetType())
				return false;

			// The runtime types must match exactly before equals_impl is consulted.
			return this.equals_impl(obj);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
