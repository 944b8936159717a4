/*
 * Defines the rectangle shape. SetupShape reads the template from rectangle.shp and the icon from
 * rectangle.ico once, caching both in static fields, and CreateShape returns a clone of the
 * template. The main edge is stored under "body" and must be a VEEdgeRectangleRC for GetEdgeMain
 * and GetMainEdge to work. The start and end vertices are keyed "sp" and "ep". Write and Read
 * append and consume a version int after the base data.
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
	using System.Drawing;
	
	// 矩形
	public class ShapeRectangle : ShapeBase
	{
		/// <summary>
		/// Cached template, null until SetupShape first runs.
		/// </summary>
		protected static ShapeRectangle shape_data = null;

		// 図形アイコン
		public static Icon IconObj = null;

		// 図形種別名
		public static string ShapeTypeName = "矩形";

		public ShapeRectangle()
		{
		}

		// リソースから図形データを作成
		public static ShapeRectangle CreateShape()
		{
			SetupShape();
			// Callers receive a separate instance filled by CopyMember, not the cache.
			return (ShapeRectangle)shape_data.Clone();
		}

		public static void SetupShape()
		{
			// Later calls return here, so the resource and icon load only once.
			if( shape_data != null ) return;
			Assembly myAssembly = Assembly.GetExecutingAssembly();
			Stream data_file = myAssembly.GetManifestResourceStream(
				"WelmeRex.Beldavia.BeldaviaShapes.rectangle.shp"
				);
			BinaryReader ms = new BinaryReader(data_file);
			ShapeEditorFileHeader hd = new ShapeEditorFileHeader();
			if( ! hd.ReadHeader(ms) )
				throw new Exception("コモンシェイプがリソースから読み込めません");
			if( hd.GetResult() != CustomFileHeader.ReadHeaderResult.Success )
				throw new Exception("コモンシェイプがリソースから読み込めません");
			NullSerialize.ReadString(ms);	// コメント
			int spectype = ms.ReadInt32();
			// The comment, spec type and rectangle are consumed in file order to reach the shape
			// body.
			DrawingSerialize.ReadRectangle(ms);	// sRect
			VEShape shp_data = VEIShape.ReadCreate(ms);
			shape_data = new ShapeRectangle();
			shape_data.CopyResource(shp_data);
			// The icon loads after the template is cached, so an icon failure leaves IconObj null
			// while later calls skip loading.
			IconObj = new Icon(myAssembly.GetManifestResourceStream("WelmeRex.Beldavia.BeldaviaShapes.rectangle.ico"));
		}

		// 図形種別
		public override int ShapeKind
		{
			get { return (int)ShapeKinds.Rectangle; }
		} 

		// ベース名ラベル
		public override string BaseName
		{
			get { return "rectangle"; }
		}

		// 表示用図形名
		public override string ShapeDispName
		{
			get { return "矩形"; }
		}

		// 折れ線座標配列取得
		public override List<VEVertex> GetMainLineVertex()
		{
            // Vertices come back in the main edge's VertexIDs order.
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
		public VEEdgeRectangleRC GetEdgeMain()
		{ return (VEEdgeRectangleRC)edges.Dic[main_rect]; }

		// 本体エッジ取得
		public override VEEdge GetMainEdge()
		{
			// Throws InvalidCastException if the edge under "body" is not a VEEdgeRectangleRC.
			return GetEdgeMain();
		}

		public const string vn_sp = "sp";
		public const string vn_ep = "ep";
		/// <summary>
		/// Unlike the metafile and PDF shapes, the main edge key here is "body", not "mrect", and
		/// it must match the template.
		/// </summary>
		public const string main_rect = "body";

		public override void Write(BinaryWriter w)
		{
			base.Write(w);
			int version = 1;
			w.Write(version);
		}

		public override void Read(BinaryReader r)
		{
			base.Read(r);
			// Consumes the version int so the stream ends after this shape.
			r.ReadInt32();
		}

		public static ShapeRectangle ReadCreate(BinaryReader r)
		{
			ShapeRectangle shp = new ShapeRectangle();
			shp.Read(r);
			return shp;
		}

		public override bool CopyMember(object src)
		{
			// Returns false and copies nothing when src is not a ShapeRectangle.
			if( !( src is ShapeRectangle ) ) return false;
			ShapeRectangle ss = (ShapeRectangle)src;
			base.CopyMember(src);
			return true;
		}

		public override object Clone()
		{
			ShapeRectangle ret = new ShapeRectangle();
			ret.CopyMember(this);
			return ret;
		}

		public override bool Equals(object obj)
		{
			// 比較対象がnullならば、Falseを返す
			// 型が違えば、Falseを返す
			if (obj == null || this.GetType() != obj.GetType())
				return false;

			// The runtime types must match exactly before equals_impl runs.
			return this.equals_impl(obj);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
