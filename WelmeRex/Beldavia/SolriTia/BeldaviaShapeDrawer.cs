using WelmeRex.DrawUtil.DrawFW;
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.ShapeLib.VEShapeDraws;
using WelmeRex.ShapeLib.VEShapes;
using System.Drawing;

namespace WelmeRex.Beldavia.SolriTia
{
		//---
		/// <summary>
		/// Shape描画クラスに対するAIES用拡張を行う
		/// ※Edge:BeldaviaEdgeDrawer（AIES固有図形の変更）
		/// ※Vertex:BeldaviaVertexDrawer（AIES固有図形の変更）
		/// </summary>
		public class BeldaviaShapeDrawer : VEShapeDrawer
		{
				/// <summary>
				/// デフォルの動作
				/// </summary>
				public BeldaviaShapeDrawer(Graphics arg_g, VEEdgeDrawer e_drawer, VEVertexDrawer v_drawer)
						: base(arg_g, e_drawer, v_drawer)
				{ }

				/// <summary>
				/// デフォルトの描画パターンを作成する
				/// </summary>
				/// <param name="g"></param>
				/// <param name="pool"></param>
				/// <param name="edge_size"></param>
				/// <returns></returns>
				public static BeldaviaShapeDrawer CreateDefault(Graphics g, IPoolGdis pool, int arg_def_size)
				{
						// No vertex drawer is given, so shapes drawn with this pattern show no
						// vertices.
						var e_drawer = BeldaviaEdgeDrawer.CreateDefault(g, pool, arg_def_size);
						VEVertexDrawer v_drawer = null;

						return new BeldaviaShapeDrawer(g, e_drawer, v_drawer);
				}

				/// <summary>
				/// マウスによる複数選択向けの描画パターンを作成する
				/// </summary>
				/// <param name="g"></param>
				/// <param name="pool"></param>
				/// <param name="width_lp"></param>
				/// <param name="edge_size"></param>
				/// <param name="edge_width"></param>
				/// <returns></returns>
				public static BeldaviaShapeDrawer CreateSelectMulti(Graphics g, IPoolGdis pool,
						int arg_def_size, float pen_width_lp)
				{
						// Multi-selection draws highlighted edges only; vertices are left out.
						var e_drawer = BeldaviaEdgeDrawerSelect.CreateSelectShape(g, pool, arg_def_size, pen_width_lp);
						VEVertexDrawer v_drawer = null;

						return new BeldaviaShapeDrawer(g, e_drawer, v_drawer);
				}

				/// <summary>
				/// マウスによる単一選択向けの描画パターンを作成する
				/// </summary>
				/// <param name="g"></param>
				/// <param name="pool"></param>
				/// <param name="edge_size"></param>
				/// <param name="edge_width"></param>
				/// <param name="vert_width_lp"></param>
				/// <param name="vert_size"></param>
				/// <returns></returns>
				public static BeldaviaShapeDrawer CreateSelectSingle(Graphics g, IPoolGdis pool,
						int arg_edge_size, int arg_vert_size, float pen_width_lp)
				{
						// Edge and vertex sizes are separate here because single selection also
						// shows vertex handles.
						var e_drawer = BeldaviaEdgeDrawerSelect.CreateSelectShape(g, pool, arg_edge_size, pen_width_lp);

						var v_drawer = BeldaviaVertexDrawer.CreateDefault(g, arg_vert_size);

						return new BeldaviaShapeDrawer(g, e_drawer, v_drawer);
				}
				/// <summary>
				/// 印刷用の描画パターンを作成する
				/// </summary>
				/// <param name="g"></param>
				/// <param name="pool"></param>
				/// <param name="arg_edge_size"></param>
				/// <returns></returns>
				public static BeldaviaShapeDrawer CreatePrint(Graphics g, IPoolGdis pool, int arg_def_size)
				{
						var drawTarget = DrawTargets.Print;
						// The target must be set on both the edge drawer and the shape drawer so
						// each layer applies print-specific output.
						var e_drawer = BeldaviaEdgeDrawer.CreateDefault(g, pool, arg_def_size);
						e_drawer.DrawTarget = drawTarget;
						// Print output draws no vertices.
						var shpDrawer = new BeldaviaShapeDrawer(g, e_drawer, null);
						shpDrawer.DrawTarget = drawTarget;
						return shpDrawer;
				}

				/// <summary>
				/// メタファイル保存用の描画パターンを作成する
				/// </summary>
				/// <param name="g"></param>
				/// <param name="pool"></param>
				/// <param name="arg_edge_size"></param>
				/// <returns></returns>
				public static BeldaviaShapeDrawer CreateMetafile(Graphics g, IPoolGdis pool, int arg_def_size)
				{
						var drawTarget = DrawTargets.Metafile;
						// Same as print but for metafile output; both drawers need the target set.
						var e_drawer = BeldaviaEdgeDrawer.CreateDefault(g, pool, arg_def_size);
						e_drawer.DrawTarget = drawTarget;
						var shpDrawer = new BeldaviaShapeDrawer(g, e_drawer, null);
						shpDrawer.DrawTarget = drawTarget;
						return shpDrawer;
				}

				/// <summary>
				/// 図形の描画（共通処理の分離）
				/// </summary>
				/// <param name="shape"></param>
				public override void Draw(IVEShape shape)
				{
						base.Draw(shape);
				}
		}
}
