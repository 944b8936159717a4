/*
 * Defines the metafile shape, whose template is read once from the embedded resource metafile.shp,
 * cached in a static field, and cloned by CreateShape for each new shape. It loads no icon and
 * does not override CopyResource. GetEdgeMain and GetMainEdge therefore work only if the edge
 * stored under "mrect" is already a VEEdgeMetafile. Write adds a version int after the base data,
 * and Read reads it back in the same order.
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
	
	// メタファイル
	public class ShapeMetafile : ShapeBase
	{
		/// <summary>
		/// Null until the first SetupShape. Once set, later SetupShape calls return early.
		/// </summary>
		protected static ShapeMetafile shape_data;

		public ShapeMetafile()
		{
		}

		// リソースから図形データを作成
		public static ShapeMetafile CreateShape()
		{
			SetupShape();

			// Returning a clone keeps callers from holding the cached template.
			return (ShapeMetafile)shape_data.Clone();
		}

		public static void SetupShape()
		{
			if( shape_data != null ) return;
			Assembly myAssembly = Assembly.GetExecutingAssembly();
			Stream data_file = myAssembly.GetManifestResourceStream(
				"WelmeRex.Beldavia.BeldaviaShapes.metafile.shp"
				);
			BinaryReader ms = new BinaryReader(data_file);
			ShapeEditorFileHeader hd = new ShapeEditorFileHeader();
			if( ! hd.ReadHeader(ms) )
				throw new Exception("コモンシェイプがリソースから読み込めません");
			if( hd.GetResult() != CustomFileHeader.ReadHeaderResult.Success )
				throw new Exception("コモンシェイプがリソースから読み込めません");
			// The fields ahead of the shape body are consumed in file order; spectype and the
			// rectangle are not kept.
			NullSerialize.ReadString(ms);	// コメント
			int spectype = ms.ReadInt32();
			DrawingSerialize.ReadRectangle(ms);	// sRect
			VEShape shp_data = VEIShape.ReadCreate(ms);
			shape_data = new ShapeMetafile();
			shape_data.CopyResource(shp_data);
		}

		// 図形種別
		public override int ShapeKind
		{
			get { return (int)ShapeKinds.MetaFile; }
		} 

		// ベース名ラベル
		public override string BaseName
		{
			get { return "metafile"; }
		}

		// 表示用図形名
		public override string ShapeDispName
		{
			get { return "メタファイル"; }
		}

		// 折れ線座標配列取得
		public override List<VEVertex> GetMainLineVertex()
		{
            // Vertices follow the order of the main edge's VertexIDs.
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
		public VEEdgeMetafile GetEdgeMain()
		{ return (VEEdgeMetafile)edges.Dic[main_rect]; }

		// 本体エッジ取得
		public override VEEdge GetMainEdge()
		{
			// Goes through GetEdgeMain, so it throws InvalidCastException if the edge under
			// "mrect" is not a VEEdgeMetafile.
			return GetEdgeMain();
		}

		/// <summary>
		/// Keys into verts.Dic and edges.Dic; they must match the IDs in the template data.
		/// </summary>
		public const string vn_sp = "sp";
		public const string vn_ep = "ep";
		public const string main_rect = "mrect";

		public override void Write(BinaryWriter w)
		{
			base.Write(w);
			int version = 1;
			w.Write(version);
		}

		public override void Read(BinaryReader r)
		{
			base.Read(r);
			// Consumes the version int written last by Write, leaving the stream after this shape.
			r.ReadInt32();
		}

		public static ShapeMetafile ReadCreate(BinaryReader r)
		{
			ShapeMetafile shp = new ShapeMetafile();
			shp.Read(r);
			return shp;
		}

		public override bool CopyMember(object src)
		{
			// Any src that is not a ShapeMetafile returns false and leaves this instance
			// unchanged.
			if( !( src is ShapeMetafile ) ) return false;
			ShapeMetafile ss = (ShapeMetafile)src;
			base.CopyMember(src);
			return true;
		}

		public override object Clone()
		{
			ShapeMetafile ret = new ShapeMetafile();
			ret.CopyMember(this);
			return ret;
		}

		public override bool Equals(object obj)
		{
			// 比較対象がnullならば、Falseを返す
			// 型が違えば、Falseを返す
			if (obj == null || this.GetType() != obj.GetType())
				return false;

			// An exact runtime type match is required before equals_impl is consulted.
			return this.equals_impl(obj);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
