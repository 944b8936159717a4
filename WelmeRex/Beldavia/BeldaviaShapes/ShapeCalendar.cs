/*
 * Provides the calendar shape. SetupShape loads the embedded calendar template and icon once into
 * static fields, and CreateShape returns clones of that template. While loading, CopyResource
 * works on clones of the template's vertices and edges and replaces its main rectangle edge with a
 * BeldaviaEdgeCalendar under the same mrect key, which GetEdgeMain later casts back to. Write and
 * Read append and consume a version integer after the base data.
 */
using System;

using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using WelmeRex.ShapeLib.VEShapes;
using WelmeRex.ShapeLib.VEShapeElements;
using WelmeRex.StdLib.ExIOs;
using WelmeRex.StdLib.UniqueIDs;
using WelmeRex.Beldavia.BeldaviaCommons;
using WelmeRex.Beldavia.SolriTia;
using WelmeRex.CalendarLib.Data;
using WelmeRex.DrawUtil.DrawUtils;

namespace WelmeRex.Beldavia.BeldaviaShapes
{
	/// <summary>
	/// Calendar shape built from an embedded template whose main rectangle edge is swapped for an
	/// BeldaviaEdgeCalendar when the template is loaded.
	/// </summary>
	public class ShapeCalendar : ShapeBase
	{
		/// <summary>
		/// Cached template; it stays null until SetupShape completes.
		/// </summary>
		protected static ShapeCalendar	shape_data=null;
		/// <summary>
		/// Set only by SetupShape, after the template, so it stays null until the first successful
		/// SetupShape or CreateShape call.
		/// </summary>
		static public Icon				IconObj = null;

		// 規定頂点
		public const string vn_sp = "sp";			// 始点
		public const string vn_ep = "ep";			// 終点

		// 規定線
		public const string main_rect = "mrect";	// 長方形

		public static string ShapeTypeName = "カレンダー";

		public ShapeCalendar()
		{
		}

		static public ShapeCalendar CreateShape ()
		{
			SetupShape();
			return ( (ShapeCalendar)shape_data.Clone() );
		}

		static public void SetupShape ()
		{
			if ( shape_data != null )
				return;

			// 図形データをリソースから読み込んでセットアップ
			Assembly assembly = Assembly.GetExecutingAssembly();
			Stream strm = assembly.GetManifestResourceStream ( "WelmeRex.Beldavia.BeldaviaShapes.calendar.shp" );
			BinaryReader br = new BinaryReader ( strm );
			ShapeEditorFileHeader ch = new ShapeEditorFileHeader();
			// A failed header read or a result other than Success throws, leaving both shape_data
			// and IconObj null so a later call retries the load.
			if ( ch.ReadHeader ( br ) == false )
				throw (new Exception ( "コモンシェイプがリソースから読み込めません" ));
			if ( ch.GetResult() != CustomFileHeader.ReadHeaderResult.Success )
				throw (new Exception ( "コモンシェイプがリソースから読み込めません" ));
			// A string, an integer and a rectangle are read and dropped to reach the shape data;
			// this order must match the resource layout.
			NullSerialize.ReadString ( br );
			br.ReadInt32();
			DrawingSerialize.ReadRectangle ( br );
			VEShape shape_src = VEIShape.ReadCreate ( br );

			// 読み込んだデータをコピーして元素材とする
			shape_data = new ShapeCalendar();
			shape_data.CopyResource ( shape_src );
			IconObj = new Icon ( assembly.GetManifestResourceStream ( "WelmeRex.Beldavia.BeldaviaShapes.calendar.ico") );
		}

		public override int ShapeKind { get { return ( (int)ShapeKinds.Calendar ); } }
		public override string BaseName { get { return ( "calendar" ); } }
		public override string ShapeDispName { get { return ( "カレンダー" ); } }

		// メインラインの全頂点リスト(順対応)を取得
		public override List<VEVertex> GetMainLineVertex ()
		{
			VEEdge edge = (VEEdge)edges.Dic[main_rect];
			List<VEVertex> vert_list = new List<VEVertex>( edge.VertexIDs.Count );
			foreach ( string id in edge.VertexIDs )
			{
				VEVertex v = (VEVertex)verts.Dic[id];
				vert_list.Add ( v );
			}
			return ( vert_list );
		}

		// 始点を取得
		public override VEVertex GetVertexSP ()
		{
			return ( (VEVertex)verts.Dic[vn_sp]);
		}

		// 終点を取得
		public override VEVertex GetVertexEP ()
		{
			return ( (VEVertex)verts.Dic[vn_ep]);
		}

		// メイン線分を取得
		public BeldaviaEdgeCalendar GetEdgeMain ()
		{
			return ( (BeldaviaEdgeCalendar)edges.Dic[main_rect] );
		}

		public override VEEdge GetMainEdge ()
		{
			return ( GetEdgeMain() );
		}

		/// <summary>
		/// リソースからのデータをコピー
		/// </summary>
		/// <param name="src">コピー元データ</param>
		public override void CopyResource ( VEShape src )
		{
			// This shape keeps the results of Clone rather than src's own vertex and edge
			// collections.
			VEVertexes v = (VEVertexes)src.Vertexes;
			VEEdges e = (VEEdges)src.Edges;
			this.verts = (VEVertexes)v.Clone();
			this.edges = (VEEdges)e.Clone();

			// The cast throws InvalidCastException if the template's mrect edge is not a
			// VEEdgeRectExtra.
			VEEdgeRectExtra ore = (VEEdgeRectExtra)this.edges.Dic[main_rect];
			// The old edge is removed first so the replacement can be added under the same key.
			this.edges.Container.Remove ( main_rect );
			// The calendar edge takes the rectangle data of the old edge, points back at this
			// shape, draws its pen inside the outline and has frame drawing turned on.
			BeldaviaEdgeCalendar cal = new BeldaviaEdgeCalendar();
			cal.CopyMemberRectExtra ( ore );
			cal.RefShape = this;
			cal.GdiPenParam.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;
			cal.FillParam.SetDrawFlagFrame ( true );
			this.edges.Container.Add ( ShapeCalendar.main_rect, cal );

			// After the swap, every vertex and edge is pointed at this shape, and new element ids
			// come from UidStringTool.MakeUniqueID.
			this.Uid = src.Uid;
			Vertexes.UpdateAllRefShape ( this );
			Edges.UpdateAllRefShape ( this );
			verts.UidCreator = new VEVertexes.UidCreateFunc ( UidStringTool.MakeUniqueID );
			edges.UidCreator = new VEEdges.UidCreateFunc ( UidStringTool.MakeUniqueID );
		}

		/// <summary>
		/// 図形の内容を出力する
		/// </summary>
		/// <param name="w">出力先のバイナリライタ</param>
		public override void Write ( BinaryWriter w )
		{
			base.Write(w);
			int personal_version = 1;
			w.Write ( personal_version );
		}

		/// <summary>
		/// 図形の内容を入力する
		/// </summary>
		/// <param name="r">入力先のバイナリリーダ</param>
		public override void Read ( BinaryReader r )
		{
			base.Read(r);
			int personal_version = r.ReadInt32();
		}

		static public ShapeCalendar ReadCreate ( BinaryReader r )
		{
			ShapeCalendar shape = new ShapeCalendar();
			shape.Read(r);
			return ( shape );
		}

		/// <summary>
		/// 要素のコピー
		/// <param name="src">コピー元</param>
		/// <returns>正しく実行できた場合はtrue、そうでなければfalse</returns>
		/// </summary>
		public override bool CopyMember ( object src )
		{
			// A source that is not a ShapeCalendar returns false without copying.
			if ( (src is ShapeCalendar) == false )
				return ( false );
			ShapeCalendar cpy = (ShapeCalendar)src;

			base.CopyMember(src);
			return ( true );
		}

		/// <summary>
		/// クローン作成
		/// <returns>作成したオプジェクトを返す</returns>
		/// </summary>
		public override object Clone ()
		{
			ShapeCalendar cpy = new ShapeCalendar();
			cpy.CopyMember ( this );
			return ( cpy );
		}

		public override bool Equals ( Object obj ) 
		{
			// Equality requires the exact same runtime type before deferring to equals_impl.
			if (obj == null || GetType() != obj.GetType())
			{
				return ( false );
			}

			return ( this.equals_impl(obj) );
		}

		public override int GetHashCode ()
		{
			return ( base.GetHashCode() );
		}
	}
}
