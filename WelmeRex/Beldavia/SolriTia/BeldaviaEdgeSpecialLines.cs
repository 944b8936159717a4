/*
 * Multi-vertex line edge, built on VEEdgeLines, that also holds a SpecialLineParameter. SetDefault
 * sets a wave type with width and distance 100. CopyResource takes vertex limits and pen settings
 * from an ordinary line edge. The parameter is saved after the base data and a version number,
 * deep copied by CopyMember and compared by equality. The drawer and the mold creator reach this
 * type through its feature key.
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
	/// 一筆線以上
	/// 波線や･･･
	/// </summary>
	public class BeldaviaEdgeSpecialLines : VEEdgeLines
	{
		/// <summary>
		/// XMLファイル上でのEdgeタイプ キー
		/// </summary>
		public override Int32 EdgeFeat
		{
			// The drawer and the mold creator switch on this key and hand the edge to their
			// SpecialLines helpers.
			get { return (int)BeldaviaShapeConst.ExtEdgeTypes.SpecialLines; }
		}

		/// <summary>
		/// Write and CopyMember use this without a null check, so SetDefault, Read or CopyMember
		/// must set it first.
		/// </summary>
		public SpecialLineParameter SpecialLineParam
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
		public BeldaviaEdgeSpecialLines(IEnumerable<String> idx, String id, ISC.IVEShape s)
			: base(idx, id, s)
		{
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="id"></param>
		public BeldaviaEdgeSpecialLines(String id)
			: base(id)
		{
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public BeldaviaEdgeSpecialLines()
		{
		}
		#endregion

		#region Initialize
		public override void SetDefault()
		{
			base.SetDefault();

			SpecialLineParam = new SpecialLineParameter();
			// Default: wave type, with width and distance both 100.
			SpecialLineParam.SpecialLineType = BeldaviaShapeConst.SpecialLineTypes.Wave;
			SpecialLineParam.Width = 100;
			SpecialLineParam.Distance = 100;
		}

		/// <summary>
		/// Takes over the fixed flag, the vertex count limits and a cloned pen from another line
		/// edge. Vertices and SpecialLineParam are not copied.
		/// </summary>
		public void CopyResource(VEEdgeLines source)
		{
			this.IsFixed = source.IsFixed;
			this.MinVertexNum = source.MinVertexNum;
			this.MaxVertexNum = source.MaxVertexNum;

			// The pen parameters are cloned, so later pen edits on either edge do not affect the
			// other.
			this.GdiPenParam = (DrawUtil.GdiUtils.PenParameter)source.GdiPenParam.Clone();
		}
		#endregion

		#region File

		/// <summary>
		/// ファイルし出し用書き込みメソッド
		/// </summary>
		/// <param name="w"></param>
		public override void Write(BinaryWriter w)
		{
			// The base data is written first, then version 1, then the parameter; Read mirrors
			// this order.
			base.Write(w);
			Int32 version = 1;
			w.Write(version);

			SpecialLineParam.Write(w);
		}

		/// <summary>
		/// ファイルし出し用読み込みメソッド
		/// </summary>
		/// <param name="r"></param>
		override public void Read(BinaryReader r)
		{
			base.Read(r);
			// Any version other than 1 throws VerException before the parameter is read.
			if (r.ReadInt32() != 1)
				throw new VerException(typeof(BeldaviaEdgeSpecialLines));
			SpecialLineParam = SpecialLineParameter.ReadCreate(r);
		}

		static public BeldaviaEdgeSpecialLines ReadCreate(BinaryReader r)
		{
			// The edge is built with the parameterless constructor and then filled entirely by
			// Read.
			BeldaviaEdgeSpecialLines c = new BeldaviaEdgeSpecialLines();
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
			// Any other type returns false and leaves this edge unchanged.
			if (!(src is BeldaviaEdgeSpecialLines))
				return false;

			BeldaviaEdgeSpecialLines srcBk = (BeldaviaEdgeSpecialLines)src;

			base.CopyMember(src);

			// The parameter is cloned, so the copy can be edited on its own.
			this.SpecialLineParam = (SpecialLineParameter)srcBk.SpecialLineParam.Clone();

			return true;
		}

		/// <summary>
		/// ISCShapeインターフェース オブジェクトのコピー生成
		/// </summary>
		/// <returns>コピー内容</returns>
		override public object Clone()
		{
			// A null id is passed here, and CopyMember fills in every member.
			BeldaviaEdgeSpecialLines c = new BeldaviaEdgeSpecialLines(null);
			c.CopyMember(this);
			return c;
		}

		#endregion

		#region implements equals

		/// <summary>
		/// The hash comes from the base only, so edges that are equal also hash alike.
		/// </summary>
		public override Int32 GetHashCode() { return base.GetHashCode(); }

		public override Boolean Equals(Object obj)
		{
			// The same instance is equal at once, without comparing members.
			if (this == obj)
				return true;
			// The types must match exactly, so instances of derived classes never compare equal.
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
			if (!(obj is BeldaviaEdgeSpecialLines))
			{
				return false;
			}
			var cmp = (BeldaviaEdgeSpecialLines)obj;
			// Object.Equals counts two null parameters as equal and one null parameter as unequal.
			return Object.Equals(SpecialLineParam, cmp.SpecialLineParam);
		}

		#endregion
	}
}
