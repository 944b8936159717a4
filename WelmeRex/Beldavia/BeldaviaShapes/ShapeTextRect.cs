using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;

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
	/// 矩形テキスト
	/// </summary>
	public class ShapeTextRect : ShapeBase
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
		/// The main text
		/// </summary>
		public const string	main_text	= "text";

		// コンストラクタ ///////////////////////////////////////////////////////

		/// <summary>
		/// Initializes a new instance of the <see cref="ShapeTextRect"/> class.
		/// </summary>
		public ShapeTextRect()
			: base()
		{
			return;
		}

		// クリエータ ///////////////////////////////////////////////////////

		/// <summary>
		/// Creates the shape.
		/// </summary>
		/// <returns>ShapeTextRect.</returns>
		public static ShapeTextRect		CreateShape()
		{
			// Callers get a clone, so the shared template held in shape_data is never handed out
			// or edited.
			SetupShape();		// Setup

			// デフォルトパラメータを作成
			return	(ShapeTextRect)shape_data.Clone();
		}

		/// <summary>
		/// Setups the shape.
		/// </summary>
		/// <exception cref="Exception">コモンシェイプがリソースから読み込めません</exception>
		public static void	SetupShape()
		{
			// The template is built once. Later calls reuse it, and the resources are not read
			// again.
			if (shape_data != null) return;									// 構築済ならそのまま戻る

			// 初期化
			System.Reflection.Assembly	assembly		= System.Reflection.Assembly.GetExecutingAssembly();

			// ソースの読み込み
			BinaryReader			r	= new BinaryReader(assembly.GetManifestResourceStream("WelmeRex.Beldavia.BeldaviaShapes.textrect.shp"));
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
			shape_data = new ShapeTextRect();
			// The edges come from the resource unchanged. The main edge stored under main_text
			// must be a VEEdgeTextRect for GetEdgeMain's cast to succeed.
			shape_data.CopyResource(src);

			// ICON設定
			IconObj = new System.Drawing.Icon(assembly.GetManifestResourceStream("WelmeRex.Beldavia.BeldaviaShapes.textrect.ico"));
		}


		// 変数 abstract 実装 ////////////////////////////////////////////////////

		/// <summary>
		/// Gets the shape kind.
		/// </summary>
		/// <value>The shape kind.</value>
		public override		int		ShapeKind
		{
			get	{return	(int)ShapeKinds.TextRect;}
		}

		/// <summary>
		/// Gets the name of the base.
		/// </summary>
		/// <value>The name of the base.</value>
		public override		string	BaseName
		{
			get	{return	"textrect";}
		}

		/// <summary>
		/// Gets the name of the shape disp.
		/// </summary>
		/// <value>The name of the shape disp.</value>
		public override	string	ShapeDispName
		{
			get	{return	"矩形テキスト";}
		}



		/// <summary>
		/// 本線を構築している point列を返す
		/// コネクタや寸法線などを構築するのに必要
		/// </summary>
		/// <returns>List&lt;VEVertex&gt;.</returns>
		public override	List<VEVertex>	GetMainLineVertex()
		{
			// エッジを構築する点列を集める
			VEEdge				mainedge	= (VEEdge)edges.Dic[main_text];
			// Points are returned in the order of the main text edge's VertexIDs.
			List<VEVertex>	temp_points	= new List<VEVertex>(mainedge.VertexIDs.Count);
			foreach (string vid in mainedge.VertexIDs)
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
		/// <returns>VEEdgeTextRect.</returns>
		public VEEdgeTextRect GetEdgeMain()		// --2010/10/21
		{
			return (VEEdgeTextRect)edges.Dic[main_text];
		}

		/// <summary>
		/// メインのエッジを返す
		/// </summary>
		/// <returns>VEEdge.</returns>
		public override VEEdge GetMainEdge()			// --2010/10/21
		{
			// The base-typed accessor delegates to the typed one, so both share the same cast
			// requirement.
			return GetEdgeMain();
		}


		/// <summary>
		/// Writes the specified w.
		/// </summary>
		/// <param name="w">The w.</param>
		public override void	Write ( BinaryWriter w )
		{
			base.Write ( w );
			const int	version	= 1;
			// The version is written after the base data, so Read must take it in the same
			// position.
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
			int	version	= r.ReadInt32 ();
		}

		/// <summary>
		/// Reads the create.
		/// </summary>
		/// <param name="r">The r.</param>
		/// <returns>ShapeTextRect.</returns>
		public static ShapeTextRect	ReadCreate ( BinaryReader r )
		{
			ShapeTextRect	inst	= new ShapeTextRect ();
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
			if ( ! ( src is ShapeTextRect ) )	return	false;
			ShapeTextRect		shape	= (ShapeTextRect)src;
			base.CopyMember ( src );
				
			return	true;
		}

		/// <summary>
		/// Clones this instance.
		/// </summary>
		/// <returns>System.Object.</returns>
		public override object	Clone ()
		{
			ShapeTextRect	temp	= new ShapeTextRect ();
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
		protected static ShapeTextRect	shape_data	= null;

		/// <summary>
		/// The icon object
		/// </summary>
		public static System.Drawing.Icon	IconObj		= null;

		/// <summary>
		/// The shape type name
		/// </summary>
		public static string			ShapeTypeName	= "テキストボックス";
	}
}
