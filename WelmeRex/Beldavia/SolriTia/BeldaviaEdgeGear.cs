/*
 * Gear edge positioned by a centre point; it carries a GearParameter that the drawer and the mold
 * creator turn into a polygon. SetDefault creates the parameter. Write saves it after the base
 * data and a version number, and Read restores it in the same order. CopyMember makes a deep copy,
 * and equality compares the base data and the parameter.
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
	/// 歯車
	/// </summary>
	public class BeldaviaEdgeGear : VEEdgeCenterPoint
	{
		/// <summary>
		/// XMLファイル上でのEdgeタイプ キー
		/// </summary>
		public override Int32 EdgeFeat
		{
			// The drawer and the mold creator switch on this key to reach the gear routines.
			get { return (int)BeldaviaShapeConst.ExtEdgeTypes.Gear; }
		}

		/// <summary>
		/// Write and CopyMember use this without a null check, so it must be set by SetDefault,
		/// Read or CopyMember before either is called.
		/// </summary>
		public GearParameter GearParam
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
		public BeldaviaEdgeGear(IEnumerable<String> idx, String id, ISC.IVEShape s)
			: base(idx, id, s)
		{
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="id"></param>
		public BeldaviaEdgeGear(String id)
			: base(id)
		{
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public BeldaviaEdgeGear()
		{
		}
		#endregion

		#region Initialize
		public override void SetDefault()
		{
			base.SetDefault();

			// Default gear: radius 1000, teeth size 100, 50 teeth, steps 0/1/0/1, unit scale and
			// no rotation.
			GearParam = new GearParameter();
			GearParam.Radius = 1000;
			GearParam.TeethSize = 100;
			GearParam.NumOfTeeth = 50;
			GearParam.OuterStep = 0;
			GearParam.OutToInStep = 1;
			GearParam.InnerStep = 0;
			GearParam.InToOutStep = 1;
			GearParam.ScaleX = 1.0;
			GearParam.ScaleY = 1.0;
			GearParam.RotationDegree = 0d;
		}
		#endregion

		#region File

		/// <summary>
		/// ファイルし出し用書き込みメソッド
		/// </summary>
		/// <param name="w"></param>
		public override void Write(BinaryWriter w)
		{
			// The stored layout is the base block, then the version 1, then the parameter, and
			// Read has to consume them in this order.
			base.Write(w);
			Int32 version = 1;
			w.Write(version);

			GearParam.Write(w);
		}

		/// <summary>
		/// ファイルし出し用読み込みメソッド
		/// </summary>
		/// <param name="r"></param>
		override public void Read(BinaryReader r)
		{
			base.Read(r);
			// Any version other than 1 throws VerException before any parameter bytes are read.
			if (r.ReadInt32() != 1)
				throw new VerException(typeof(BeldaviaEdgeGear));

			GearParam = GearParameter.ReadCreate(r);
		}

		static public BeldaviaEdgeGear ReadCreate(BinaryReader r)
		{
			BeldaviaEdgeGear c = new BeldaviaEdgeGear();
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
			if (!(src is BeldaviaEdgeGear))
				return false;

			BeldaviaEdgeGear srcBk = (BeldaviaEdgeGear)src;

			base.CopyMember(src);

			// The parameter is cloned so that editing the copy does not change the source gear.
			GearParam = (GearParameter)srcBk.GearParam.Clone();

			return true;
		}

		/// <summary>
		/// ISCShapeインターフェース オブジェクトのコピー生成
		/// </summary>
		/// <returns>コピー内容</returns>
		override public object Clone()
		{
			// A null id is passed here, and CopyMember then fills in every member.
			BeldaviaEdgeGear c = new BeldaviaEdgeGear(null);
			c.CopyMember(this);
			return c;
		}

		#endregion

		#region implements equals

		/// <summary>
		/// The hash comes from the base only, so two gears that are equal also hash alike.
		/// </summary>
		public override Int32 GetHashCode() { return base.GetHashCode(); }

		public override Boolean Equals(Object obj)
		{
			// The types must match exactly, so an instance of a derived class never equals a plain
			// gear.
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
			if (!(obj is BeldaviaEdgeGear))
			{
				return false;
			}
			var cmp = (BeldaviaEdgeGear)obj;
			// Object.Equals counts two null parameters as equal and one null parameter as unequal.
			return Object.Equals(GearParam, cmp.GearParam);
		}

		#endregion
	}
}
