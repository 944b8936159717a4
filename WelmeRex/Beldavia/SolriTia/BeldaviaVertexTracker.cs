/*
 * Drags a single vertex and edits its shape live. Each mouse move repaints the area the shape
 * covered and writes the trimmed logical pointer position into the vertex. The shape then updates
 * itself from that vertex, and the new area is repainted. OnPaint draws the current shape with
 * selection styling in logical units.
 */
using WelmeRex.DrawUtil.DrawFW;
using WelmeRex.DrawUtil.DrawUtils;
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.ShapeLib.VEShapeMolds;
using WelmeRex.ShapeLib.VEShapes;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VEShape = WelmeRex.ShapeLib.VEShapes.VEShape;

namespace WelmeRex.Beldavia.SolriTia
{
		public class BeldaviaVertexTracker : BeldaviaTracker
		{
				/// <summary>
				/// デフォルトの線幅
				/// </summary>
				protected float edge_width_lp = 10;

				/// <summary>
				/// 初期化
				/// </summary>
				public BeldaviaVertexTracker()
				{
						EdgeSizeDP = 5;
						EdgeWidthDP = 1;
				}

				/// <summary>
				/// 移動操作を行っている図形
				/// </summary>
				public VEShape Shape { get; set; } = null;
				/// <summary>
				/// 移動しようとしている頂点
				/// </summary>
				public VEVertex Vertex { get; set; } = null;
				/// <summary>
				/// デフォルトの頂点の大きさ（機器依存の座標系)
				/// </summary>
				public int EdgeSizeDP { get; set; } = 1;
				/// <summary>
				/// デフォルトの線幅（機器依存の座標系)
				/// </summary>
				public int EdgeWidthDP { get; set; } = 1;
				/// <summary>
				/// 頂点を更新する為にどれだけの矩形領域を再描画するか
				/// </summary>
				public int InflateSizeDP
				{
						get => Math.Max(EdgeSizeDP, EdgeWidthDP);
				}

				/// <summary>
				/// 頂点の移動を開始する
				/// </summary>
				/// <param name="pt"></param>
				/// <param name="vert"></param>
				public void StartTracking(Point pt, VEShape shp, VEVertex vert)
				{
						this.Shape = shp;
						this.Vertex = vert;
						var ptLP = RefLogicalUnit.DP2LP(pt);
						StartPosLP = RefTrim.TrimPosition(ptLP);
						NowPosLP = BeforePosLP = StartPosLP;
						// Only the line width is converted once here. The vertex size is converted
						// again on every paint.
						edge_width_lp = RefLogicalUnit.DP2LPVec(EdgeWidthDP);
						StartTracking(pt);
				}

				/// <summary>
				/// 再描画範囲の更新を行う
				/// </summary>
				protected void InvalidateShapeArea()
				{
						// A new mold is built from the shape as it stands now. It uses a temporary
						// pool that is lent to the mold creator and detached before disposal.
						using (var pool = new PathPool())
						{
								RefShapeMoldCreator.RefPool = pool;
								// 図形が変化したので、再描画を行う
								using (var mold = (VEShapeMold)RefShapeMoldCreator.CreateMold(Shape))
								{
										var rectLP = mold.RectArea;
										var rectDP = RefLogicalUnit.LP2DP(rectLP);
										// With the defaults, the padding is 5 pixels. A small
										// square around the dragged vertex's device position is
										// invalidated as well.
										rectDP.Inflate(InflateSizeDP, InflateSizeDP);
										RefCtrl.Invalidate(rectDP);
								}

								// 図形の頂点を描画する
								var ptLP = Vertex.GetPos(Shape);
								var rectDP2 = RectUtil.Point2Rect(RefLogicalUnit.LP2DP(ptLP), InflateSizeDP);
								RefCtrl.Invalidate(rectDP2);
								RefShapeMoldCreator.RefPool = null;
						}
				}

				/// <summary>
				/// マウス移動操作時の動作
				/// </summary>
				/// <param name="sender"></param>
				/// <param name="e"></param>
				public override void OnMouseMove(object sender, MouseEventArgs e)
				{
						// The first call must come before SetPos, so the old shape area is erased.
						// The second call repaints where the edited shape now lies.
						InvalidateShapeArea();

						UpdatePos(e.Location);
						// The vertex itself is changed during the drag, so the shape already has
						// its new form when the drag ends.
						Vertex.SetPos(Shape, NowPosLP, true);
						var shp_work = Shape as ShapeBase;  // 状態を更新するため
						if (shp_work != null)
								shp_work.UpdateByVertex(Vertex.Uid, false);
						InvalidateShapeArea();
				}

				/// <summary>
				/// ペイント時の動作
				/// </summary>
				/// <param name="sender"></param>
				/// <param name="e"></param>
				public override void OnPaint(object sender, PaintEventArgs e)
				{
						using (var pools = new PoolGdis())
						{
								using (var matrix = RefLogicalUnit.MakePaintMatrix(e.Graphics))
								{
										using (new MatrixReleaser(e.Graphics, matrix))
										{
												e.Graphics.Transform = matrix;
												// The device vertex size is converted to logical units,
												// as the other trackers do.
												using (var d = BeldaviaShapeDrawer.CreateSelectMulti(e.Graphics, pools, RefLogicalUnit.DP2LPVec(EdgeSizeDP), edge_width_lp))
												{
														d.Draw(Shape);
												}
										}
								}
						}
				}

				//---
				/// <summary>
				/// マウス解放時の動作
				/// </summary>
				/// <param name="sender"></param>
				/// <param name="e"></param>
				public override void OnMouseUp(object sender, MouseEventArgs e)
				{
						RefCtrl.Capture = false;
						if (UpJudgeButtons != null && !UpJudgeButtons.Contains(e.Button))
						{
								RefCtrl.Invalidate();
								IsCancel = true;
								return;  // 板違い
						}
						// An accepted release applies the release point as the last move. Other
						// buttons repaint the control and set IsCancel, and the vertex stays at
						// its last dragged position.
						OnMouseMove(sender, e);
						IsCancel = false;
				}
		}


}
