/*
 * Provides a bitmap shape whose geometry comes from a template embedded in the assembly.
 * SetupShape parses that resource once into the static shape_data, and CreateShape hands out
 * clones of it, so setup must succeed before any clone exists. Vertices are looked up by the fixed
 * keys sp, ep and cp, and the main rectangle edge by mrect. When the sp vertex moves, UpdateBySP
 * resizes the edge so it stays symmetric about cp. Write and Read add a trailing version integer
 * after the base data, so the two must stay in step.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using WelmeRex.ShapeLib.VEShapes;
using WelmeRex.ShapeLib.VEShapeElements;
using WelmeRex.StdLib.ExIOs;
using WelmeRex.StdLib.UniqueIDs;
using WelmeRex.Beldavia.BeldaviaCommons;
using WelmeRex.Beldavia.SolriTia;

namespace WelmeRex.Beldavia.BeldaviaShapes
{
	public class ShapeBitmapCP : ShapeBase
	{
		/// <summary>
		/// Template loaded once by SetupShape; it is null until then and is not replaced
		/// afterwards, because SetupShape returns early once it is set.
		/// </summary>
		protected static ShapeBitmapCP shape_data;

		// 規定頂点
		public const string vn_sp = "sp";
		public const string vn_ep = "ep";
		public const string vn_cp = "cp";
		public const string vn_lp = "lp";
		public const string vn_rp = "rp";
		public const string vn_tp = "tp";
		public const string vn_bp = "bp";

		// 規定線
		public const string main_rect = "mrect";

		public ShapeBitmapCP()
		{
		}

		static public ShapeBitmapCP CreateShape ()
		{
			SetupShape();
			// Each call returns its own clone of the template, so callers work on a shape object
			// distinct from the cached one.
			return (ShapeBitmapCP)shape_data.Clone();
		}

		static public void SetupShape ()
		{
			if ( shape_data != null )
				return;

			// 図形データをリソースから読み込んでセットアップ
			Stream strm = Assembly.GetExecutingAssembly().GetManifestResourceStream ( "WelmeRex.Beldavia.BeldaviaShapes.bitmap_cp.shp" );
			// The resource is read in a fixed order: header, then a string, an integer and a
			// rectangle that are read and dropped, then the shape itself; reordering these reads
			// would misalign the stream.
			BinaryReader br = new BinaryReader ( strm );
			ShapeEditorFileHeader ch = new ShapeEditorFileHeader();
			// A failed header read and a header whose result is not Success both stop setup with
			// an exception, leaving shape_data null so a later call tries the load again.
			if ( ch.ReadHeader ( br ) == false )
				throw (new Exception ( "コモンシェイプがリソースから読み込めません" ));
			if ( ch.GetResult() != CustomFileHeader.ReadHeaderResult.Success )
				throw (new Exception ( "コモンシェイプがリソースから読み込めません" ));
			NullSerialize.ReadString ( br );
			br.ReadInt32();
			DrawingSerialize.ReadRectangle ( br );
			VEShape shape_src = VEIShape.ReadCreate ( br );

			// 読み込んだデータをコピーして元素材とする
			shape_data = new ShapeBitmapCP();
			shape_data.CopyResource ( shape_src );
		}

		public override int ShapeKind { get { return 0; } }
		public override string BaseName { get { return "bitmap_cp"; } }
		public override string ShapeDispName { get { return "ビットマップ"; } }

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

		// 回転中心点を取得
		public VEVertex GetVertexCP ()
		{
			return ( (VEVertex)verts.Dic[vn_cp]);
		}

		// メイン線分を取得
		public VEEdgeBitmapCP GetEdgeMain ()
		{
			return ( (VEEdgeBitmapCP)edges.Dic[main_rect]);
		}

		public override VEEdge GetMainEdge ()
		{
			return ( GetEdgeMain() );
		}

		/// <summary>
		/// 指定された頂点が移動した際ヘの処理
		/// <param name="vid">移動した頂点の識別子</param>
		/// <returns>引き上げ処理を許す場合はtrue、そうでなければfalse</returns>
		/// </summary>
		public override bool UpdateByVertex ( string vid, bool canDelete )
		{
			// Only a move of sp triggers a size update and returns true; every other vertex id
			// returns false.
			if ( vid == vn_sp )
			{
				UpdateBySP();
				return true;
			}
			return false;
		}

		/// <summary>
		/// ビットマップのサイズを指定する
		/// </summary>
		/// <param name="s">ビットマップのサイズ</param>
		public void SetBitmapSize ( Size s )
		{
			// Sets both the imported size and the current edge size to s, so the two start out
			// equal.
			VEEdgeBitmapCP edge = GetEdgeMain();
			edge.ImportSizeParam.ImportSize = s;
			edge.ImportSizeParam.EdgeSize = s;
		}

		/// <summary>
		/// 始点について対高をビットマップのサイズに適用する
		/// </summary>
		public void UpdateBySP ()
		{
			VEVertex v1 = GetVertexSP();
			VEVertex v3 = GetVertexCP();
			Point sp = v1.GetPos ( this );
			Point cp = v3.GetPos ( this );
			// Size is twice the absolute offset from the centre point per axis, e.g. sp
			// (130,90) and cp (100,50) give 60 x 80. Zero when sp sits on cp.
			int tw = Math.Abs ( sp.X - cp.X ) * 2;
			int th = Math.Abs ( sp.Y - cp.Y ) * 2;
			GetEdgeMain().ImportSizeParam.EdgeSize = new Size ( tw, th );
		}

		/// <summary>
		/// 図形の内容を出力する
		/// </summary>
		/// <param name="w">出力先のバイナリライタ</param>
		public override void Write ( BinaryWriter w )
		{
			base.Write(w);
			// The version integer follows the base data; Read consumes it at the same position.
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

		static public ShapeBitmapCP ReadCreate ( BinaryReader r )
		{
			ShapeBitmapCP shape = new ShapeBitmapCP();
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
			// A source of another type returns false without copying anything; Clone does not
			// check this result.
			if ( (src is ShapeBitmapCP) == false )
				return ( false );
			ShapeBitmapCP cpy = (ShapeBitmapCP)src;

			base.CopyMember(src);
			return ( true );
		}

		/// <summary>
		/// クローン作成
		/// <returns>作成したオプジェクトを返す</returns>
		/// </summary>
		public override object Clone ()
		{
			ShapeBitmapCP cpy = new ShapeBitmapCP();
			cpy.CopyMember ( this );
			return ( cpy );
		}

		public override bool Equals ( Object obj )
		{
			// Objects match only when their runtime types are identical, so an instance of a
			// derived class never equals a ShapeBitmapCP.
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
