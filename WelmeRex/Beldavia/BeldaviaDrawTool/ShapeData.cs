/*
 * Packs shapes into a byte array for clipboard and drag-and-drop transfer, and unpacks them again.
 * CreateFromShape writes a file header, a count of 1 and one shape into ShapeBinData. GetShapes
 * reads back the header, the count and that many shapes. The overload that takes a point then
 * moves the result on a 200-unit grid. The ISerializable members carry only ShapeBinData under a
 * single key, so the byte layout is what both ends must agree on.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Drawing;
using System.IO;
using System.Runtime.Serialization;

using WelmeRex.Beldavia.BeldaviaShapes;
using WelmeRex.Beldavia.SolriTia;
using WelmeRex.ShapeLib.VEShapes;
//////////////////////////////////////////////////////////////////////////
namespace WelmeRex.Beldavia.BeldaviaDrawTool
{
	// 図形 クリップボード・ドラッグ＆ドロップ用データ
	[Serializable()]
	class ShapeData : ISerializable {
		public ShapeData() {
			// データを保存するメンバを初期化する
			this.ShapeBinData = null;
		}
		public ShapeData(SerializationInfo info, StreamingContext context) {
			// The key must match the one written in GetObjectData, or deserialization finds no
			// value.
			this.ShapeBinData = (byte[])info.GetValue("ShapeBinData", typeof(byte[]));
		}
		// プロパティ
		public byte[] ShapeBinData { get; set;}

		public bool CreateFromShape(ShapeBase shp) {
			try
			{
				using (MemoryStream ms = new MemoryStream())
				{
					using (BinaryWriter w = new BinaryWriter(ms))
					{
						// ファイルヘッダ書き出し
						AdtFileHeader fileHeader = new AdtFileHeader();
						fileHeader.WriteHeader(w);
						// 世代1 個数
						w.Write(1);
						// 図形データのシリアライザをヘッダーバージョンで作る。後続バージョンの図形を読み込めないようにする処理
						BeldaviaShapeSerializer sr = new BeldaviaShapeSerializer(fileHeader.VerID);
						sr.WriteShape(w, shp);

						this.ShapeBinData = ms.ToArray();
					}
				}
			}
			catch (Exception)
			{
				// Any failure reports false and leaves ShapeBinData at its previous value.
				return false;
			}
			return true;
		}
		public List<ShapeBase> GetShapes() {
			List<ShapeBase> shps = null;
			try
			{
				// A null ShapeBinData makes the MemoryStream constructor throw, which the catch
				// turns into a null result.
				using (MemoryStream ms = new MemoryStream(this.ShapeBinData))
				{
					using (BinaryReader r = new BinaryReader(ms))
					{
						AdtFileHeader fh = new AdtFileHeader();
						if (!fh.ReadHeader(r))
						{
							return null;
						}
						var rres = fh.GetResult();
						if (rres != AdtFileHeader.ReadHeaderResult.Success)
						{
							return null;
						}

						// 世代1 個数
						int cntGen = r.ReadInt32();
						// A negative count from damaged data makes the List capacity throw, which
						// also ends in null.
						shps = new List<ShapeBase>(cntGen);
						// 図形データのシリアライザをヘッダーバージョンで作る。後続バージョンの図形を読み込めないようにする処理
						BeldaviaShapeSerializer sr = new BeldaviaShapeSerializer(fh.ReadedVerID);
						for (int i = 0; i < cntGen; i++)
						{
							ShapeBase shp = (ShapeBase)sr.ReadShape(r);
							shps.Add(shp);
						}
					}
				}

			}
			catch (Exception)
			{
				return null;
			}
			return shps;
		}
		public List<ShapeBase> GetShapes(Point cp) {
			List<ShapeBase> shps = GetShapes();
			if (shps == null) return null;
			Rectangle rc = VEShape.GetShapeRange(shps);
			Point psCenter = new Point(rc.X + rc.Width / 2, rc.Y + rc.Height / 2);
			// This is the offset from the centre of the shapes' range to cp, rounded to a multiple
			// of 200. For example, 250 gives 350/200=1, so 200, and 99 gives 0. Integer division
			// truncates toward zero, so -350 gives -250/200=-1, so -200.
			Point gap = new Point(cp.X - psCenter.X, cp.Y - psCenter.Y);
			gap.X += 100;
			gap.Y += 100;
			gap.X /= 200;
			gap.Y /= 200;
			gap.X *= 200;
			gap.Y *= 200;
			foreach (ShapeBase shp in shps) {
				shp.MoveIndexed(gap, true);
			}
			return shps;
		}

		// ISerializableを実装したオブジェクトをシリアル化するために
		// GetObjectData メソッドが必要
		public void GetObjectData(SerializationInfo info, StreamingContext context) {
			// データをSerializationInfoに保存する
			// AddValueメソッドの第1引数にB:シリアル化したデータに付けられる名前を、
			//第2引数にシリアル化するデータを指定する
			info.AddValue("ShapeBinData", this.ShapeBinData);
		}
	} // end class
}
