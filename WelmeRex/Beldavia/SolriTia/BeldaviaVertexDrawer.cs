/*
 * Draws the marks of a shape's vertices, choosing a plain mark or a handle mark for each visible
 * vertex.
 */
using WelmeRex.DrawUtil.DrawFW;
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.ShapeLib.VEShapeDraws;
using System.Drawing;

namespace WelmeRex.Beldavia.SolriTia
{
		/// <summary>
		/// 頂点描画クラスに対する描画指定。IVEVertexのdraw_typeによる描画タイプの指定を考慮するように変更する
		/// </summary>
		public class BeldaviaVertexDrawer : VEVertexDrawer
		{
				/// <summary>
				/// 初期化
				/// </summary>
				public BeldaviaVertexDrawer() { }

				public static BeldaviaVertexDrawer CreateDefault(Graphics g, int vert_size)
				{
						// Sets up the GDI set, the target graphics and the default size that Draw
						// relies on.
						var vd = new BeldaviaVertexDrawer();
						vd.VertexGdis = VEVertexGdis.CreateDefault();
						vd.RefGraphics = g;
						vd.DefaultSize = vert_size;
						return vd;
				}

				/// <summary>
				/// 頂点描画指定の処理
				/// </summary>
				/// <param name="shp"></param>
				/// <param name="vert"></param>
				public override void Draw(IVEShape shp, IVEVertex vert)
				{
						if (!IsVisible(vert))
								return;

						// A vertex gets a handle only when it is controllable and its shape is not
						// locked. All other visible vertices get the default mark.
						if (vert.Controllable == CanVertControl.Yes)
						{
								if (ShapeBase.IsLockedShape(shp))
										OnDrawDefault(ref_g, vert.GetPos(shp));
								else
										OnDrawHandle(ref_g, vert.GetPos(shp));
						}
						else
						{
								OnDrawDefault(ref_g, vert.GetPos(shp));
						}
				}
		}
}
