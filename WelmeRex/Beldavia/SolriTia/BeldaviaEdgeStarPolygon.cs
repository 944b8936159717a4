/*
 * Star polygon edge positioned by a centre point, carrying a StarPolygonParameter. Its GetPolygon
 * output, one or more point arrays, is drawn by the drawer and outlined by the mold creator.
 * SetDefault creates the parameter. Write saves it after the base data and a version number, and
 * Read restores it in that order. CopyMember makes a deep copy, and equality compares the base
 * data and the parameter.
 */
using WelmeRex.ShapeLib.VEShapes;
using System;
using System.Collections.Generic;
using System.IO;
using WelmeRex.StdLib.ExIOs;

using IM = WelmeRex.ShapeLib.VEShapeMolds;
using ID = WelmeRex.ShapeLib.VEShapeDraws;
using IE = WelmeRex.ShapeLib.VEShapeEdits;
using ISC = WelmeRex.ShapeLib.VEShapeCommons;

namespace WelmeRex.Beldavia.SolriTia
{
	/// <summary>
	/// 星型
	/// </summary>
	public class BeldaviaEdgeStarPolygon : VEEdgeCenterPoint
	{
		/// <summary>
		/// XMLファイル上でのEdgeタイプ キー
		/// </summary>
		public override Int32 EdgeFeat
		{
			// The drawer and the mold creator switch on this key to reach the star routines.
			get { return (int)BeldaviaShapeConst.ExtEdgeTypes.StarPolygon; }
		}

		/// <summary>
		/// Write and CopyMember use this without a null check, so it must be set by SetDefault,
		/// Read or CopyMember first.
		/// </summary>
		public StarPolygonParameter StarPolygonParam
		{
			get;
			set;
		}

		#region Constructor

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="idx">インデックスリスト</param>
		/// <param name="id">UID文字列</param>
		/// <param name="s">親Shape、refBase有り</param>
		public BeldaviaEdgeStarPolygon(IEnumerable<String> idx, String id, ISC.IVEShape s)
			: base(idx, id, s)
		{
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="id"></param>
		public BeldaviaEdgeStarPolygon(String id)
			: base(id)
		{
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public BeldaviaEdgeStarPolygon()
		{
		}
		#endregion

		#region Initialize
		public override void SetDefault()
		{
			base.SetDefault();

			StarPolygonParam = new StarPolygonParameter();
			StarPolygonParam.Radius = 1000;
			// Defaults: radius 1000, 5 tops, next-top step 2, unit scale and no rotation.
			StarPolygonParam.NumOfTops = 5;
			StarPolygonParam.NextTopStep = 2;
			StarPolygonParam.ScaleX = 1.0;
			StarPolygonParam.ScaleY = 1.0;
			StarPolygonParam.RotationDegree = 0d;
		}
		#endregion

		#region File

		/// <summary>
		/// ファイルし出し用書き込みメソッド
		/// </summary>
		/// <param name="w"></param>
		public override void Write(BinaryWriter w)
		{
			// The layout is the base block, then version 1, then the parameter, and Read has to
			// consume them in the same order.
			base.Write(w);
			Int32 version = 1;
			w.Write(version);

			StarPolygonParam.Write(w);
		}

		/// <summary>
		/// ファイルし出し用読み込みメソッド
		/// </summary>
		/// <param name="r"></param>
		override public void Read(BinaryReader r)
		{
			base.Read(r);
			// Any version other than 1 throws VerException before the parameter bytes are read.
			if (r.ReadInt32() != 1)
				throw new VerException(typeof(BeldaviaEdgeStarPolygon));

			StarPolygonParam = StarPolygonParameter.ReadCreate(r);
		}

		static public BeldaviaEdgeStarPolygon ReadCreate(BinaryReader r)
		{
			// The edge is built with the parameterless constructor and then filled entirely by
			// Read.
			BeldaviaEdgeStarPolygon c = new BeldaviaEdgeStarPolygon();
			c.Read(r);
			return c;
		}
		#endregion

		#region implements ISCShape

		/// <summary>
		/// ISCShapeインターフェース オブジェクトのコピー
		/// </summary>
		/// <param name="src">コピーもと</param>
		/// <returns>成否</returns>
		override public bool CopyMember(object src)
		{
			// Returns false for any other type, without copying anything.
			if (!(src is BeldaviaEdgeStarPolygon))
				return false;

			BeldaviaEdgeStarPolygon srcBk = (BeldaviaEdgeStarPolygon)src;

			base.CopyMember(src);

			// The parameter is cloned, so reshaping the copy does not change the source star.
			StarPolygonParam = (StarPolygonParameter)srcBk.StarPolygonParam.Clone();

			return true;
		}

		/// <summary>
		/// ISCShapeインターフェース オブジェクトのコピー生成
		/// </summary>
		/// <returns>コピー内容</returns>
		override public object Clone()
		{
			// A null id is passed here, and CopyMember then fills in every member.
			BeldaviaEdgeStarPolygon c = new BeldaviaEdgeStarPolygon(null);
			c.CopyMember(this);
			return c;
		}

		#endregion

		#region implements equals

		/// <summary>
		/// The hash comes from the base only, so equal stars also hash alike.
		/// </summary>
		public override Int32 GetHashCode() { return base.GetHashCode(); }

		public override Boolean Equals(Object obj)
		{
			// The types must match exactly, so instances of derived classes are never equal.
			if (obj == null || this.GetType() != obj.GetType())
			{
				return false;
			}
			return this.equals_impl(obj);
		}

		/// <summary>
		/// オブジェクトの等価比較
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		protected override Boolean equals_impl(Object obj)
		{
			var ret = base.equals_impl(obj);
			if (!ret)
			{
				return false;
			}
			if (!(obj is BeldaviaEdgeStarPolygon))
			{
				return false;
			}
			var cmp = (BeldaviaEdgeStarPolygon)obj;
			// Object.Equals counts two null parameters as equal and one null parameter as unequal.
			return Object.Equals(StarPolygonParam, cmp.StarPolygonParam);
		}

		#endregion
	}
}
