using WelmeRex.ShapeLib.VEShapeEdits;
using WelmeRex.ShapeLib.VEShapeMolds;
using WelmeRex.ShapeLib.VEShapes;
using System.Collections.Generic;

namespace WelmeRex.Beldavia.SolriTia
{
		#region ShapePickerClasses

		/// <summary>
		/// 図形を構成する型板部品を作成するために使うItemInfo
		/// </summary>
		public class BeldaviaShapePicker : VEShapePicker<VEShape>
		{
				//---
				/// <summary>
				/// 型板生成を行うクラス
				/// </summary>
				protected VEShapeMoldCreator ref_mold_creator;

				/// <summary>
				/// 合成型板キャッシュへの参照
				/// </summary>
				protected Dictionary<string, VEShapeCompositeMold> ref_molds;
				/// <summary>
				/// 図形の型板を取得する関数
				/// </summary>
				protected GetMoldDelegator mold_func;

				/// <summary>
				/// 型板生成を行うクラスを初期化する
				/// </summary>
				/// <param name="mc"></param>
				public BeldaviaShapePicker(VEShapeMoldCreator mc)
				{
						// This constructor leaves mold_func null, so GetMold and the selection
						// tracker's MoldFunc cannot be used with it.
						ref_mold_creator = mc;
				}

				public BeldaviaShapePicker(GetMoldDelegator func)
				{
						// This constructor leaves the mold creator null, so CreateMold cannot be
						// used with it.
						mold_func = func;
				}

				/// <summary>
				/// 合成型板キャッシュへの参照
				/// </summary>
				public Dictionary<string, VEShapeCompositeMold> RefMolds
				{
						get => ref_molds;
						set => ref_molds = value;
				}

				public GetMoldDelegator MoldFunc { get => mold_func; set => mold_func = value; }

				/// <summary>
				/// キャッシュされた図形の型板を取得する（通常はキャッシュがヒットするので、新規型板生成は行われない）
				/// </summary>
				/// <param name="shp"></param>
				/// <returns></returns>
				protected override IVEShapeMold GetMold(VEShape shp)
				{
						// The mold is fetched through the delegate rather than created here, so a
						// cache behind it is reused.
						return mold_func(shp);
				}

				/// <summary>
				/// 図形から型板を作成する
				/// </summary>
				/// <param name="shp"></param>
				/// <returns></returns>
				protected override IVEShapeMold CreateMold(VEShape shp)
				{
						return ref_mold_creator.CreateMold(shp);
				}

				/// <summary>
				/// 図形が選択可能図形であるかどうか
				/// </summary>
				/// <param name="item"></param>
				/// <returns></returns>
				protected override bool IsSelectable(VEShape shp)
				{
						// Every shape passes this test; filtering is by area alone.
						return true;
				}

				public delegate IVEShapeMold GetMoldDelegator(VEShape shp);
		}
		#endregion
}
