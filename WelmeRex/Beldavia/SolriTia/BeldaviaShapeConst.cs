namespace WelmeRex.Beldavia.SolriTia
{
		public class BeldaviaShapeConst
		{
				// 追加部品の識別コードを表す
				public enum ExtEdgeTypes
				{
						PdfRC = 106, // PDFReferenceControl
						StarPolygon = 107,
						Gear = 108,
						SpecialLines = 109, // 特殊線
						Calendar = 110,
				}

				/// <summary>
				/// 特殊ペン線のTypeを表す
				/// </summary>
				public enum SpecialLineTypes
				{
						/// <summary>
						/// 波
						/// </summary>
						Wave = 0,
						/// <summary>
						/// コイル
						/// </summary>
						Coil = 1,
						/// <summary>
						/// ジグザグ
						/// </summary>
						Zigzag = 2,
						/// <summary>
						/// パルス
						/// </summary>
						Pulse = 3,
						/// <summary>
						/// クロス
						/// </summary>
						Cross = 4,
				};

		}
}
