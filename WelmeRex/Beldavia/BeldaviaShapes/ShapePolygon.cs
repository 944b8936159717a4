/*
 * Defines the polygon shape, an extendable shape whose template is read once from polygon.shp and
 * cached with its icon in static fields. CreateShape clones that template for every new instance.
 * Vertices use the string IDs "0" for the start and "2" for the end, and the single edge is stored
 * under "body". Only the start and end vertices can extend the shape, and GetEdgeExtendable
 * returns the body edge whichever vertex is given. When a vertex moves, UpdateByVertex may delete
 * the vertex that IsDeletableVertex names.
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
	
	// 多角形
	public class ShapePolygon : ShapeBaseExtendable
	{
		/// <summary>
		/// Cached template, null until the first SetupShape.
		/// </summary>
		protected static ShapePolygon shape_data = null;

		// 図形アイコン
		public static Icon IconObj = null;

		// 図形種別名
		public static string ShapeTypeName = "多角形";

		public ShapePolygon()
		{
		}

		// リソースから図形データを作成
		public static ShapePolygon CreateShape()
		{
			SetupShape();
			// Callers get a separate instance, never the cached template.
			return (ShapePolygon)shape_data.Clone();
		}

		public static void SetupShape()
		{
			// Returns early once loaded, so the resource and icon are read only once.
			if( shape_data != null ) return;
			Assembly myAssembly = Assembly.GetExecutingAssembly();
			Stream data_file = myAssembly.GetManifestResourceStream(
				"WelmeRex.Beldavia.BeldaviaShapes.polygon.shp"
				);
			BinaryReader ms = new BinaryReader(data_file);
			ShapeEditorFileHeader hd = new ShapeEditorFileHeader();
			if( ! hd.ReadHeader(ms) )
				throw new Exception("コモンシェイプがリソースから読み込めません");
			if( hd.GetResult() != CustomFileHeader.ReadHeaderResult.Success )
				throw new Exception("コモンシェイプがリソースから読み込めません");
			// The fields ahead of the shape body must be read in this order to reach it.
			NullSerialize.ReadString(ms);	// コメント
			int spectype = ms.ReadInt32();
			DrawingSerialize.ReadRectangle(ms);	// sRect
			VEShape shp_data = VEIShape.ReadCreate(ms);
			shape_data = new ShapePolygon();
			// The template is cached before the icon loads. If the icon load fails, IconObj stays
			// null while later SetupShape calls return early.
			shape_data.CopyResource(shp_data);
			IconObj = new Icon(myAssembly.GetManifestResourceStream("WelmeRex.Beldavia.BeldaviaShapes.polygon.ico"));
		}

		// 図形種別
		public override int ShapeKind
		{
			get { return (int)ShapeKinds.Polygon; }
		}

		// ベース名ラベル
		public override string BaseName
		{
			get { return "polygon"; }
		}

		// 表示用図形名
		public override string ShapeDispName
		{
			get { return "多角形"; }
		}

		// 頂点移動時、削除可能な頂点を削除する
		public override bool UpdateByVertex(string vid, bool canDelete)
		{
			// Both conditions must hold; otherwise the shape is untouched and false is returned.
			if( IsDeletableVertex() && canDelete ) {
				IVEVertex pVertex = Vertexes.GetByID(vid);
				// Returns the name of the vertex to remove for this position, or null; true comes
				// back only after a deletion.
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
            VEEdge edg = (VEEdge)edges.Dic[main_body];
            List<VEVertex> vs = new List<VEVertex>(edg.VertexIDs.Count);
			// The list follows the body edge's VertexIDs order.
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
		{ return (VEEdge)edges.Dic[main_body]; }

		// 本体エッジ取得
		public override VEEdgeExtendableVertex GetEdgeExtendable(string vid = null)
		{
			// vid is ignored: the polygon has one extendable edge.
			return (VEEdgeExtendableVertex)edges.Dic[main_body];
		}

		// 始点側にのばせるかどうか
		public override bool IsExtendableSP(string vid)
		{
			// Only the start vertex "0" qualifies; null or any other ID gives false.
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
		/// These IDs key verts.Dic and must match the IDs in the template data.
		/// </summary>
		public const string vn_sp = "0";		// 始点
		public const string vn_p1 = "1";
		public const string vn_ep = "2";		// 終点
		public const string main_body = "body";

		public override void Write(BinaryWriter w)
		{
			base.Write(w);
			int version = 1;
			w.Write(version);
		}

		public override void Read(BinaryReader r)
		{
			base.Read(r);
			// Reads past the version int written by Write.
			r.ReadInt32();
		}

		public static ShapePolygon ReadCreate(BinaryReader r)
		{
			ShapePolygon shp = new ShapePolygon();
			shp.Read(r);
			return shp;
		}

		public override bool CopyMember(object src)
		{
			// Returns false without copying when src is not a ShapePolygon.
			if( !( src is ShapePolygon ) ) return false;
			ShapePolygon ss = (ShapePolygon)src;
			base.CopyMember(src);
			return true;
		}

		public override object Clone()
		{
			ShapePolygon ret = new ShapePolygon();
			ret.CopyMember(this);
			return ret;
		}

		public override bool Equals(object obj)
		{
			// 比較対象がnullならば、Falseを返す
			// 型が違えば、Falseを返す
			if (obj == null || this.GetType() != obj.GetType())
				return false;

			// An exact runtime type match is required, so subclass instances are never equal.
			return this.equals_impl(obj);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
