using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using WelmeRex.StdLib.ExCollections;
using WelmeRex.StdLib.ExIOs;
using WelmeRex.StdLib.UniqueIDs;
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.ShapeLib.VEShapeElements;
using WelmeRex.ShapeLib.VEShapes;
using WelmeRex.Beldavia.BeldaviaCommons;
using WelmeRex.Beldavia.SolriTia;

namespace WelmeRex.Beldavia.BeldaviaShapes
{
	/// <summary>
	/// 特殊線
	/// </summary>
	public class ShapeSpecialLines : ShapeBaseExtendable
	{
		/// <summary>
		/// The v start
		/// </summary>
		public const string	vn_sp		= "sp";
		/// <summary>
		/// The v end
		/// </summary>
		public const string	vn_ep		= "ep";
		/// <summary>
		/// The main line
		/// </summary>
		public const string	main_line	= "mline";

		// コンストラクタ ///////////////////////////////////////////////////////

		/// <summary>
		/// Initializes a new instance of the <see cref="ShapeSpecialLines"/> class.
		/// </summary>
		public ShapeSpecialLines()
			: base()
		{
			return;
		}

		// 静的メソッド /////////////////////////////////////////////////////////

		/// <summary>
		/// Creates the shape.
		/// </summary>
		/// <returns>ShapeSpecialLines.</returns>
		public static ShapeSpecialLines CreateShape()
		{
			// Callers get a clone, so the shared template held in shape_data is never handed out
			// or edited.
			SetupShape();		// Setup

			// デフォルトパラメータを作成
			ShapeSpecialLines shape = (ShapeSpecialLines)shape_data.Clone();
			return shape;
		}

		/// <summary>
		/// Setups the shape.
		/// </summary>
		/// <exception cref="Exception">コモンシェイプがリソースから読み込めません</exception>
		public static void	SetupShape()
		{
			// The template is built once. Later calls reuse it, and the resources are not read
			// again.
			if (shape_data != null)	return;									// 構築済ならそのまま戻る

			// 初期化
			System.Reflection.Assembly	assembly		= System.Reflection.Assembly.GetExecutingAssembly();

			// ソースの読み込み
			BinaryReader			r	= new BinaryReader(assembly.GetManifestResourceStream("WelmeRex.Beldavia.BeldaviaShapes.SpecialLines.shp"));
			ShapeEditorFileHeader	ser	= new ShapeEditorFileHeader();
			// Both checks must pass: the header has to be readable and also report Success (names
			// and version match). Otherwise the body that follows is not a template of this layout.
			if(!ser.ReadHeader(r))	throw new Exception("コモンシェイプがリソースから読み込めません");
			if (ser.GetResult() != CustomFileHeader.ReadHeaderResult.Success)
				throw new Exception("コモンシェイプがリソースから読み込めません");

			// ヘッダの読み捨て部
			NullSerialize.ReadString(r);	// コメント
			// These header fields are read only to move the stream past them. They must be read in
			// this order, or VEIShape.ReadCreate starts at the wrong offset.
			r.ReadInt32();					// 未使用
			DrawingSerialize.ReadRectangle(r);		// バウンディングボックス

			// バイナリ読み出し
			VEShape	src	= VEIShape.ReadCreate(r);

			// 1st vertex を自動生成しないシェイプの設定
			shape_data = new ShapeSpecialLines();
			shape_data.CopyResource(src);
			// The loaded main edge is captured before its key is removed, because its resource
			// data is copied onto the replacement edge below.
			VEEdgeLines	line0	= (VEEdgeLines)shape_data.GetMainEdge();
			shape_data.edges.Container.Remove(main_line);

			// The replacement edge reuses the main_line key and the sp/ep vertex names.
			// GetMainEdge, GetMainLineVertex and GetEdgeExtendable all look it up by that key.
			BeldaviaEdgeSpecialLines edgeSpecialLines = new BeldaviaEdgeSpecialLines(new List<string>() { vn_sp, vn_ep }, main_line, shape_data);
			edgeSpecialLines.SetDefault();
			// SetDefault runs first so the values copied from the loaded edge override the
			// defaults rather than being overwritten by them.
			edgeSpecialLines.CopyResource(line0);
			shape_data.Edges.Add(edgeSpecialLines);

			// ICON設定
			IconObj = new System.Drawing.Icon(assembly.GetManifestResourceStream("WelmeRex.Beldavia.BeldaviaShapes.SpecialLines.ico"));
		}


		// 変数 abstract 実装 ////////////////////////////////////////////////////

		/// <summary>
		/// Gets the shape kind.
		/// </summary>
		/// <value>The shape kind.</value>
		public override int	ShapeKind
		{
			get
			{
				return	(int)ShapeKinds.SpecialLines;
			}
		}

		/// <summary>
		/// Gets the name of the base.
		/// </summary>
		/// <value>The name of the base.</value>
		public override string	BaseName
		{
			get
			{
				return	"specialLines";
			}
		}

		/// <summary>
		/// Gets the name of the shape disp.
		/// </summary>
		/// <value>The name of the shape disp.</value>
		public override string	ShapeDispName
		{
			get
			{
				return	"特殊線";
			}
		}


		// メソッド abstract 実装 ////////////////////////////////////////////////

		/// <summary>
		/// Updates by vertex.
		/// </summary>
		/// <param name="vid">The vid.</param>
		/// <param name="canDelete">if set to <c>true</c> [can delete].</param>
		/// <returns><c>true</c> if a vertex was deleted, <c>false</c> otherwise.</returns>
		public override bool UpdateByVertex(string vid, bool canDelete)
		{
			// A vertex is removed only when the shape allows deletion and the caller passes
			// canDelete. The key actually deleted comes from IsDeletableVertex and may differ from
			// vid.
			if (IsDeletableVertex() && canDelete)
			{
				IVEVertex	v		= Vertexes.GetByID(vid);
				string		key		= IsDeletableVertex(vid, v.GetPos(this));
				if (key != null)
				{
					DeleteVertex(key);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 本線を構築している point列を返す
		/// コネクタや寸法線などを構築するのに必要
		/// </summary>
		/// <returns>List&lt;VEVertex&gt;.</returns>
		public override	List<VEVertex>	GetMainLineVertex()
		{
			// エッジを構築する点列を集める
			VEEdge				edge		= (VEEdge)edges.Dic[main_line];
			// Points are returned in the order of the main edge's VertexIDs.
			List<VEVertex>	temp_points	= new List<VEVertex>(edge.VertexIDs.Count);
			foreach (string vid in edge.VertexIDs)
			{
				VEVertex	vertex	= (VEVertex)verts.Dic[vid];
				temp_points.Add(vertex);
			}
			return	temp_points;
		}

		/// <summary>
		/// 線分の始点を取得する
		/// </summary>
		/// <returns>VEVertex.</returns>
		public override VEVertex GetVertexSP()			// --2010/10/13
		{
			return (VEVertex)verts.Dic[vn_sp];
		}

		/// <summary>
		/// 線分の終点を取得する
		/// </summary>
		/// <returns>VEVertex.</returns>
		public override VEVertex GetVertexEP()			// --2010/10/13
		{
			return (VEVertex)verts.Dic[vn_ep];
		}

		/// <summary>
		/// メインのエッジを返す
		/// </summary>
		/// <returns>VEEdge.</returns>
		public override VEEdge GetMainEdge()			// --2010/10/21
		{
			return (VEEdge)edges.Dic[main_line];
		}

		/// <summary>
		/// 伸縮するポイントを持つエッジを返す
		/// </summary>
		/// <param name="vid">The vid.</param>
		/// <returns>VEEdgeExtendableVertex.</returns>
		public override VEEdgeExtendableVertex GetEdgeExtendable(string vid=null)
		{
			// The main edge is returned whatever vid is passed, including null. It must be a
			// VEEdgeExtendableVertex, or the cast throws.
			return (VEEdgeExtendableVertex)edges.Dic[main_line];
		}

		/// <summary>
		/// VIDが始点座標を伸ばせる点かどうか
		/// </summary>
		/// <param name="vid">The vid.</param>
		/// <returns><c>true</c> if vid is extendable sp; otherwise, <c>false</c>.</returns>
		public override bool IsExtendableSP(string vid)
		{
			// Only the start vertex can extend the start side. The end vertex is handled by
			// IsExtendableEP.
			return vid == vn_sp;
		}

		/// <summary>
		/// VIDが終点座標を伸ばせる点かどうか
		/// </summary>
		/// <param name="vid">The vid.</param>
		/// <returns><c>true</c> if vid is extendable ep; otherwise, <c>false</c>.</returns>
		public override bool IsExtendableEP(string vid)
		{
			return vid == vn_ep;
		}




		/// <summary>
		/// Writes the specified w.
		/// </summary>
		/// <param name="w">The w.</param>
		public override void	Write ( BinaryWriter w )
		{
			base.Write ( w );
			// The version is written after the base data, so Read must take it in the same
			// position.
			const int	version	= 1;
			w.Write ( version );
		}

		/// <summary>
		/// Reads the specified r.
		/// </summary>
		/// <param name="r">The r.</param>
		public override void	Read ( BinaryReader r )
		{
			base.Read ( r );
			// The version is read to keep the stream aligned, but any value is accepted.
			int		version	= r.ReadInt32 ();
		}

		/// <summary>
		/// Reads the create.
		/// </summary>
		/// <param name="r">The r.</param>
		/// <returns>ShapeSpecialLines.</returns>
		public static ShapeSpecialLines	ReadCreate ( BinaryReader r )
		{
			ShapeSpecialLines	inst	= new ShapeSpecialLines ();
			inst.Read ( r );
			return	inst;
		}

		/// <summary>
		/// Copies the member.
		/// </summary>
		/// <param name="src">The source.</param>
		/// <returns><c>true</c> if copied, <c>false</c> otherwise.</returns>
		public override bool CopyMember ( object src )
		{
			// Any other type is rejected without copying anything.
			if ( ! ( src is ShapeSpecialLines ) )	return	false;
			ShapeSpecialLines		shape	= (ShapeSpecialLines)src;
			base.CopyMember ( src );
				
			return	true;
		}

		/// <summary>
		/// Clones this instance.
		/// </summary>
		/// <returns>System.Object.</returns>
		public override object	Clone ()
		{
			// The clone starts as a fresh instance and takes all of its state through CopyMember.
			ShapeSpecialLines	temp	= new ShapeSpecialLines ();
			temp.CopyMember ( this );
			return	temp;
		}

		/// <summary>
		/// Determines whether the specified object is equal to this instance.
		/// </summary>
		/// <param name="obj">The object to compare with the current object.</param>
		/// <returns><c>true</c> if the specified object is equal to this instance; otherwise, <c>false</c>.</returns>
		public override bool	Equals(object obj)
		{
			// An exact type match is required, so a subclass instance never compares equal.
			if ( obj == null || this.GetType () != obj.GetType () )	return	false;

			return	this.equals_impl ( obj );
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>A hash code for the current <see cref="T:System.Object"></see>.</returns>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		// メンバ変数 ////////////////////////////////////////////////////////////

		// シェイプデータ

		/// <summary>
		/// The shape data
		/// </summary>
		protected static ShapeSpecialLines	shape_data	= null;

		/// <summary>
		/// The icon object
		/// </summary>
		public static System.Drawing.Icon	IconObj		= null;

		/// <summary>
		/// The shape type name
		/// </summary>
		public static string			ShapeTypeName	= "特殊線";
	}
}
