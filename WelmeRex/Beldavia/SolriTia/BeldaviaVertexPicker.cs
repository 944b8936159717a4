/*
 * Finds the controllable vertices of one shape that lie inside a logical hit rectangle and returns
 * one of them. Repeated requests cycle through overlapping vertices.
 */
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.ShapeLib.VEShapeMolds;
using WelmeRex.ShapeLib.VEShapes;
using System;
using System.Drawing;
using System.Linq;

namespace WelmeRex.Beldavia.SolriTia
{
		/// <summary>
		/// 頂点に対する対話処理。IVEVertexのcontrollableを考慮して、頂点を表示しないように変更
		/// </summary>
		public class BeldaviaVertexPicker : VEVertexPicker
		{
				/// <summary>
				/// 直前にどの頂点を返したか
				/// </summary>
				protected int before_vert_idx = 0;

				/// <summary>
				/// 初期化
				/// </summary>
				public BeldaviaVertexPicker() { }

				/// <summary>
				/// 図形中を果敢してゆき、入力された広狭に座標があればその図形の頂点を返す
				/// </summary>
				/// <param name="rectLP"></param>
				/// <returns></returns>
				public VEVertex PickupVertex(VEShape shp, Rectangle rectLP, bool bNext)
				{
						Setup(rectLP);
						shp.Vertexes.ForEach(v => Pick(shp, v));
						if (Results.Count == 0)
								return null;
						VEVertex ret = null;
						if (bNext)
						{
								// Example: with three hits and the index at 2, the next request
								// wraps to 0. The index persists between calls, so repeated calls
								// step through stacked vertices.
								before_vert_idx++;
								if (Results.Count <= before_vert_idx)
										before_vert_idx = 0;
								ret = (VEVertex)Results[before_vert_idx];
						}
						else
						{
								ret = (VEVertex)Results[0];
								before_vert_idx = 0;
						}
						return ret;
				}

				/// <summary>
				/// 頂点が、VEVertexの場合、Controllableが1以上という条件をつける
				/// </summary>
				/// <param name="vert"></param>
				/// <returns></returns>
				protected override bool judge_impl(IVEVertex vert)
				{
						// Each vertex is cast to VEVertex. Those with Controllable 0 or below are
						// never picked.
						if (((VEVertex)vert).Controllable <= 0)
								return false;
						return true;
				}
		}


}
