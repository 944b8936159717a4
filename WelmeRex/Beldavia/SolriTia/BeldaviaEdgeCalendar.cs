using WelmeRex.ShapeLib.VEShapes;
using System;
using System.Collections.Generic;
using System.IO;
using WelmeRex.StdLib.ExIOs;
using WelmeRex.CalendarLib.Data;
using WelmeRex.CalendarLib.Forms.Data;

using IM=WelmeRex.ShapeLib.VEShapeMolds;
using ID=WelmeRex.ShapeLib.VEShapeDraws;
using IE=WelmeRex.ShapeLib.VEShapeEdits;
using ISC=WelmeRex.ShapeLib.VEShapeCommons;

namespace WelmeRex.Beldavia.SolriTia
{
	/// <summary>
	/// カレンダー
	/// 認識された境界線の一つである矩形で、作った矩形が内外判定輪郭になる。作った矩形はEdgeExtraVertexに属する。
	/// </summary>
	public class BeldaviaEdgeCalendar : VEEdgeRectExtra, IDisposable
	{
		/// <summary>
		/// XMLファイル上でのEdgeタイプ キー
		/// </summary>
		public override int EdgeFeat
		{
			// Feature key 110 must match the case in BeldaviaEdgeDrawer.Draw and
			// BeldaviaEdgeMoldCreator.CreateMold, or the calendar falls back to the base drawer and
			// mold.
			get { return (int)BeldaviaShapeConst.ExtEdgeTypes.Calendar; }
		}

		/// <summary>
		/// 生成情報
		/// </summary>
		public CalendarGenerateData GenerateData
		{
			// Starts from CreateDefault so a fresh calendar can be written before any settings are
			// chosen.
			get;
			set;
		} = CalendarGenerateData.CreateDefault();

		/// <summary>
		/// 描画情報
		/// </summary>
		public CalendarDrawData DrawData
		{
			get;
			set;
		} = new CalendarDrawData();

		#region Constructor

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="idx">インデックスリスト</param>
		/// <param name="id">UID文字列</param>
		/// <param name="s">親Shape、refBase有り</param>
		public BeldaviaEdgeCalendar(IEnumerable<string> idx, string id, ISC.IVEShape s)
			: base(idx, id, s)
		{
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="id"></param>
		public BeldaviaEdgeCalendar(string id)
			: base(id)
		{
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public BeldaviaEdgeCalendar()
		{
		}

		#endregion

		#region File

		/// <summary>
		/// ファイルし出し用書き込みメソッド
		/// </summary>
		/// <param name="w"></param>
		public override void Write(BinaryWriter w)
		{
			base.Write(w);
			// Sub-version written after the base data; Read rejects anything but 1, so a layout
			// change needs a new number and a reader branch.
			Int32 version = 1;
			w.Write(version);

			// GenerateData then DrawData; Read must consume them in this same order.
			GenerateData.Write(w);
			DrawData.Write(w);
		}

		/// <summary>
		/// ファイルし出し用読み込みメソッド
		/// </summary>
		/// <param name="r"></param>
		override public void Read(BinaryReader r)
		{
			base.Read(r);
			// Only version 1 is accepted; any other value throws VerException instead of reading a
			// misaligned stream.
			if (r.ReadInt32() != 1)
				throw new VerException(typeof(BeldaviaEdgeCalendar));

			GenerateData = CalendarGenerateData.CreateRead(r);
			DrawData = CalendarDrawData.CreateRead(r);
		}

		static public BeldaviaEdgeCalendar ReadCreate(BinaryReader r)
		{
			BeldaviaEdgeCalendar c = new BeldaviaEdgeCalendar();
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
			// Returns false without touching this object when the source is another type.
			if (!(src is BeldaviaEdgeCalendar))
				return false;

			BeldaviaEdgeCalendar srcBk = (BeldaviaEdgeCalendar)src;

			base.CopyMember(src);

			// Clones both data objects so the copy can be edited without changing the source.
			GenerateData = (CalendarGenerateData)srcBk.GenerateData.Clone();
			DrawData = (CalendarDrawData)srcBk.DrawData.Clone();
			return true;
		}

		/// <summary>
		/// ISCShapeインターフェース オブジェクトのコピー生成
		/// </summary>
		/// <returns>コピー内容</returns>
		override public object Clone()
		{
			// The id is passed as null; CopyMember then fills in the members from this object.
			BeldaviaEdgeCalendar c = new BeldaviaEdgeCalendar(null);
			c.CopyMember(this);
			return c;
		}

		#endregion

		#region implements IDisposable

		/// <summary>
		/// オブジェクトの解放
		/// </summary>
		virtual public void Dispose()
		{
		}
		#endregion

		#region implements equals

		public override Int32 GetHashCode() { return base.GetHashCode(); }

		public override Boolean Equals(Object obj)
		{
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
			// Reference shortcut; the base comparison still runs for distinct objects.
			if (this == obj)
				return true;
			var ret = base.equals_impl(obj);
			if (!ret)
			{
				return false;
			}
			if (!(obj is BeldaviaEdgeCalendar))
			{
				return false;
			}
			var cmp = (BeldaviaEdgeCalendar)obj;
			// Object.Equals treats two null data objects as equal and one null as unequal.
			return Object.Equals(GenerateData, cmp.GenerateData) &&
				Object.Equals(DrawData, cmp.DrawData);
		}

		#endregion
	}
}
