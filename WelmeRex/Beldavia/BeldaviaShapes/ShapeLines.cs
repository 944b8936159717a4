/*
 * Defines the connected-straight-lines shape, a polyline read once from the embedded resource
 * lines.shp, cached in a static field, and cloned by CreateShape for every new shape. CreateShape
 * calls SetupShape first, so the cache is always filled before it is cloned, and the same first
 * call loads the lines.ico icon. Vertex and edge lookups go through the fixed keys "sp", "ep" and
 * "mline". Only the start and end vertices can extend the line. Write appends a version int after
 * the base data, and Read consumes it in the same order.
 */
namespace WelmeRex.Beldavia.BeldaviaShapes
{
	using System;
	using System.IO;
	using System.Reflection;
	using System.Collections.Generic;

	using WelmeRex.StdLib.ExIOs;
	using WelmeRex.StdLib.UniqueIDs;
	using WelmeRex.ShapeLib.VEShapeCommons;
	using WelmeRex.ShapeLib.VEShapeElements;
	using WelmeRex.ShapeLib.VEShapes;
	using WelmeRex.Beldavia.BeldaviaCommons;
	using WelmeRex.Beldavia.SolriTia;
	using System.Drawing;
	
	// 連続直線
	public class ShapeLines : ShapeBaseExtendable
	{
		/// <summary>
		/// Cached template built by SetupShape. It is null until then and never handed out
		/// directly.
		/// </summary>
		protected static ShapeLines shape_data = null;

		// 図形アイコン
		public static Icon IconObj = null;

		// 図形種別名
		public static string ShapeTypeName = "連続直線";

		public ShapeLines()
		{
		}

		// リソースから図形データを作成
		public static ShapeLines CreateShape()
		{
			SetupShape();
			// The caller gets a separate ShapeLines filled by CopyMember, not the cached template
			// itself.
			return (ShapeLines)shape_data.Clone();
		}

		public static void SetupShape()
		{
			// Later calls return here, so the resource is parsed and the icon created only on the
			// first call.
			if( shape_data != null ) return;
			Assembly myAssembly = Assembly.GetExecutingAssembly();
			// GetManifestResourceStream returns null for an unknown resource name, and the
			// BinaryReader constructor then throws ArgumentNullException.
			Stream data_file = myAssembly.GetManifestResourceStream(
				"WelmeRex.Beldavia.BeldaviaShapes.lines.shp"
				);
			BinaryReader ms = new BinaryReader(data_file);
			ShapeEditorFileHeader hd = new ShapeEditorFileHeader();
			if( ! hd.ReadHeader(ms) )
				throw new Exception("コモンシェイプがリソースから読み込めません");
			if( hd.GetResult() != CustomFileHeader.ReadHeaderResult.Success )
				throw new Exception("コモンシェイプがリソースから読み込めません");
			// The comment, spec type and rectangle must be consumed in this order to reach the
			// shape body; none of them is kept.
			NullSerialize.ReadString(ms);	// コメント
			int spectype = ms.ReadInt32();
			DrawingSerialize.ReadRectangle(ms);	// sRect
			VEShape shp_data = VEIShape.ReadCreate(ms);
			// The template is cached before the icon loads. If the icon load throws, IconObj stays
			// null and later SetupShape calls still return early.
			shape_data = new ShapeLines();
			shape_data.CopyResource(shp_data);
			IconObj = new Icon(myAssembly.GetManifestResourceStream("WelmeRex.Beldavia.BeldaviaShapes.lines.ico"));
		}

		// 図形種別
		public override int ShapeKind
		{
			get { return (int)ShapeKinds.Lines; }
		}

		// ベース名ラベル
		public override string BaseName
		{
			get { return "lines"; }
		}

		// 表示用図形名
		public override string ShapeDispName
		{
			get { return "連続直線"; }
		}

		// 頂点移動時、削除可能な頂点を削除する
		public override bool UpdateByVertex(string vid, bool canDelete)
		{
			// Deletion needs both the shape-level check and the caller's permission; otherwise
			// nothing changes and false is returned.
			if( IsDeletableVertex() && canDelete ) {
				IVEVertex pVertex = Vertexes.GetByID(vid);
				// The two-argument overload gets the moved vertex's position and returns the name
				// of a vertex to remove, or null when none qualifies.
				string vname = IsDeletableVertex(vid, pVertex.GetPos(this));
				if( vname != null ) {
					DeleteVertex(vname);
					return true;
				}
			}
			return false;
		}

		// 折れ線座標配列取得
		public override List<VEVertex> GetMainLineVertex()
		{
			VEEdge edg = (VEEdge)edges.Dic[main_line];
			List<VEVertex> vs = new List<VEVertex>(edg.VertexIDs.Count);
			// Vertices are added in the main edge's VertexIDs order, so the list runs from its
			// first ID to its last.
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
		public override VEEdge GetMainEdge()
		{ return (VEEdge)edges.Dic[main_line]; }

		// 本体エッジ取得
		public override VEEdgeExtendableVertex GetEdgeExtendable(string vid = null)
		{
			// vid is ignored: every vertex maps to the single main_line edge.
			return (VEEdgeExtendableVertex)edges.Dic[main_line];
		}

		// 始点側にのばせるかどうか
		public override bool IsExtendableSP(string vid)
		{
			// This is an ordinal string comparison against "sp", so any other ID, including null,
			// gives false.
			if( vid == vn_sp ) return true;
			return false;
		}

		// 終点側にのばせるかどうか
		public override bool IsExtendableEP(string vid)
		{
			if( vid == vn_ep ) return true;
			return false;
		}

		/// <summary>
		/// These keys index verts.Dic and edges.Dic, so they must match the IDs in the template
		/// data.
		/// </summary>
		public const string vn_sp = "sp";
		public const string vn_ep = "ep";
		public const string main_line = "mline";

		public override void Write(BinaryWriter w)
		{
			base.Write(w);
			// Read consumes this int right after the base data, so the two methods must keep the
			// same order.
			int version = 1;
			w.Write(version);
		}

		public override void Read(BinaryReader r)
		{
			base.Read(r);
			r.ReadInt32();
		}

		public static ShapeLines ReadCreate(BinaryReader r)
		{
			ShapeLines shp = new ShapeLines();
			shp.Read(r);
			return shp;
		}

		public override bool CopyMember(object src)
		{
			// Returns false without copying anything when src is not a ShapeLines.
			if( !( src is ShapeLines ) ) return false;
			ShapeLines ss = (ShapeLines)src;
			base.CopyMember(src);
			return true;
		}

		public override object Clone()
		{
			ShapeLines ret = new ShapeLines();
			ret.CopyMember(this);
			return ret;
		}

		public override bool Equals(object obj)
		{
			// 比較対象がnullならば、Falseを返す
			// 型が違えば、Falseを返す
			if (obj == null || this.GetType() != obj.GetType())
				return false;

			// The runtime types must match exactly, so a subclass instance never equals a
			// ShapeLines.
			return this.equals_impl(obj);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
