using System;
using System.Collections.Generic;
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
	/// 星型多角形
	/// </summary>
	public class ShapeStarPolygon : ShapeBase
	{
		/// <summary>
		/// The v cp
		/// </summary>
		public const string	vn_cp		= "CP";
		/// <summary>
		/// The main body
		/// </summary>
		public const string	main_body	= "body";

		// コンストラクタ ///////////////////////////////////////////////////////

		/// <summary>
		/// Initializes a new instance of the <see cref="ShapeStarPolygon"/> class.
		/// </summary>
		public ShapeStarPolygon()
			: base()
		{
		}

		// クリエータ ///////////////////////////////////////////////////////

		/// <summary>
		/// 外部向けのインスタンス作成
		/// </summary>
		/// <returns>ShapeStarPolygon.</returns>
		public static ShapeStarPolygon CreateShape()
		{
			// Callers get a clone, so the shared template held in shape_data is never handed out
			// or edited.
			SetupShape ();		// Setup

			// デフォルトパラメータを作成
			return	(ShapeStarPolygon)shape_data.Clone();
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
			BinaryReader			r	= new BinaryReader(assembly.GetManifestResourceStream("WelmeRex.Beldavia.BeldaviaShapes.StarPolygon.shp"));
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
			shape_data = new ShapeStarPolygon();
			shape_data.CopyResource(src);
			// The star edge is built on the single CP vertex and stored under main_body, the key
			// GetMainEdge looks up.
			BeldaviaEdgeStarPolygon	edgeStarPolygon	= new BeldaviaEdgeStarPolygon(new List<string>() { vn_cp }, main_body, shape_data);
			edgeStarPolygon.SetDefault();
			shape_data.Edges.Add(edgeStarPolygon);

			// ICON設定
			IconObj = new System.Drawing.Icon(assembly.GetManifestResourceStream("WelmeRex.Beldavia.BeldaviaShapes.StarPolygon.ico"));
		}


		// 変数 abstract 実装 ////////////////////////////////////////////////////

		/// <summary>
		/// Gets the shape kind.
		/// </summary>
		/// <value>The shape kind.</value>
		public override		int		ShapeKind
		{
			get	{return	(int)ShapeKinds.StarPolygon;}
		}

		/// <summary>
		/// Gets the name of the base.
		/// </summary>
		/// <value>The name of the base.</value>
		public override		string	BaseName
		{
			get	{return	"StarPolygon";}
		}

		/// <summary>
		/// Gets the name of the shape disp.
		/// </summary>
		/// <value>The name of the shape disp.</value>
		public override	string	ShapeDispName
		{
			get	{return	"星型多角形";}
		}


		// メソッド ///////////////////////////////////////////////////

		/// <summary>
		/// メインのエッジを返す
		/// </summary>
		/// <returns>VEEdge.</returns>
		public override VEEdge GetMainEdge()			// --2010/10/21
		{
			return (VEEdge)edges.Dic[main_body];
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
		/// <exception cref="WelmeRex.StdLib.ExIOs.VerException"></exception>
		public override void	Read ( BinaryReader r )
		{
			base.Read ( r );
			// Only version 1 is accepted. Any other value throws VerException after the base data
			// has already been read.
			if ( r.ReadInt32 () != 1 )	throw	new VerException ( typeof ( ShapeStarPolygon ) );
		}

		/// <summary>
		/// Reads the create.
		/// </summary>
		/// <param name="r">The r.</param>
		/// <returns>ShapeStarPolygon.</returns>
		public static ShapeStarPolygon	ReadCreate ( BinaryReader r )
		{
			ShapeStarPolygon	inst	= new ShapeStarPolygon ();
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
			if ( ! ( src is ShapeStarPolygon ) )	return	false;
			ShapeStarPolygon		shape	= (ShapeStarPolygon)src;
			base.CopyMember ( src );
				
			return	true;
		}

		/// <summary>
		/// Clones this instance.
		/// </summary>
		/// <returns>System.Object.</returns>
		public override object	Clone ()
		{
			ShapeStarPolygon	temp	= new ShapeStarPolygon ();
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
		protected static ShapeStarPolygon	shape_data	= null;

		/// <summary>
		/// The icon object
		/// </summary>
		public static System.Drawing.Icon	IconObj		= null;

		/// <summary>
		/// The shape type name
		/// </summary>
		public static string			ShapeTypeName	= "星型多角形";
	}
}
