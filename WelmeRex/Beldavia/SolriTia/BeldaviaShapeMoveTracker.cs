/*
 * Shows a preview of one or more shapes being dragged, without moving the shapes themselves.
 * StartTracking computes the device-pixel box around all shapes once, from freshly built molds.
 * Each mouse move invalidates that box shifted by the previous offset and by the current one.
 * OnPaint redraws the shapes through the logical paint matrix, translated by the current offset.
 * GetDeltaLP measures that offset from the trimmed start point.
 */
using WelmeRex.DrawUtil.DrawFW;
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.ShapeLib.VEShapeMolds;
using WelmeRex.ShapeLib.VEShapes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WelmeRex.Beldavia.SolriTia
{
		public class BeldaviaShapeMoveTracker : BeldaviaTracker
		{
				/// <summary>
				/// デフォルトの頂点の大きさ（頂点の大きさが-1場合に使われる）
				/// </summary>
				protected float edge_size_lp;
				/// <summary>
				/// デフォルトの線幅
				/// </summary>
				protected float edge_width_lp;

				/// <summary>
				/// 図形を囲む矩形領域
				/// </summary>
				protected Rectangle shape_rect_dp;

				/// <summary>
				/// 初期化
				/// </summary>
				public BeldaviaShapeMoveTracker()
				{
						// These values override the property initializers, so InflateSizeDP =
						// Max(5, 1) = 5.
						EdgeSizeDP = 5;
						EdgeWidthDP = 1;
				}

				/// <summary>
				/// 操作対象の図形
				/// </summary>
				public List<VEShape> Shapes { get; set; }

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

				//---

				/// <summary>
				/// 描画に必要なGDI群の初期化処理を行う
				/// </summary>
				public void CreateGDIs()
				{
				}

				//---

				/// <summary>
				/// 移動操作制御の開始を行う
				/// </summary>
				/// <param name="pt"></param>
				public void StartTracking(Point pt, List<VEShape> shps)
				{
						Shapes = shps;
						edge_size_lp = RefLogicalUnit.DP2LPVec(EdgeSizeDP);
						edge_width_lp = RefLogicalUnit.DP2LPVec(EdgeWidthDP);
						// The box is taken only here, from the shapes as they stand at drag start.
						// Later steps just shift this fixed box, since tracking never moves the
						// shapes.
						shape_rect_dp = CalcShapeAreaDP();
						StartTracking(pt);
				}

				/// <summary>
				/// 移動操作制御の開始を行う
				/// </summary>
				/// <param name="pt"></param>
				public void StartTracking(Point pt, VEShape shp)
				{
						var shps = new List<VEShape>(1);
						shps.Add(shp);
						StartTracking(pt, shps);
				}

				/// <summary>
				/// 描画を無効化する領域の計算
				/// </summary>
				/// <returns></returns>
				public Rectangle CalcShapeAreaDP()
				{
						var rect = Rectangle.Empty;
						// The pool is lent to the shared mold creator for this pass only. It is
						// detached again before disposal, so the creator keeps no reference to a
						// disposed pool.
						using (var pool = new PathPool())
						{
								RefShapeMoldCreator.RefPool = pool;
								foreach (var shp in Shapes)
								{
										using (var mold = (VEShapeMold)RefShapeMoldCreator.CreateMold(shp))
										{
												var rectLP = mold.RectArea;
												if (rect.IsEmpty)
												{
														rect = rectLP;
														continue;
												}
												rect = Rectangle.Union(rect, rectLP);
										}
								}
								RefShapeMoldCreator.RefPool = null;
						}

						if (!rect.IsEmpty)
						{
								// The logical box is converted to device pixels and padded by 5,
								// so edge marks are included. With no shapes, Empty is returned
								// unchanged.
								var rectErase = RefLogicalUnit.LP2DP(rect);
								rectErase.Inflate(InflateSizeDP, InflateSizeDP);
								return rectErase;
						}
						return rect;
				}

				/// <summary>
				/// 移動量（論理座標）を計算する
				/// </summary>
				/// <param name="pos"></param>
				/// <returns></returns>
				public Point GetDeltaLP(Point pos)
				{
						// Example: a start at logical (100, 200) and a pointer trimmed to (130,
						// 190) give a delta of (30, -10).
						var deltaX = pos.X - StartPosLP.X;
						var deltaY = pos.Y - StartPosLP.Y;
						return new Point(deltaX, deltaY);
				}

				/// <summary>
				/// 移動量（論理座標）を計算する
				/// </summary>
				/// <returns></returns>
				public Point GetDeltaLP()
				{
						return GetDeltaLP(NowPosLP);
				}

				/// <summary>
				/// 移動時の処理
				/// </summary>
				/// <param name="sender"></param>
				/// <param name="e"></param>
				public override void OnMouseMove(object sender, MouseEventArgs e)
				{
						UpdatePos(e.Location);

						// 1. 過去に描画した領域を消す
						var deltaBeforeLP = GetDeltaLP(BeforePosLP);
						// The box is in device pixels, so the logical delta goes through LP2DPVec.
						// Invalidating the box at the previous offset erases the outline from the
						// last paint.
						var deltaBeforeDP = RefLogicalUnit.LP2DPVec(deltaBeforeLP);
						// Rectangle is a struct, so this is a copy, and shape_rect_dp keeps its
						// start position for the next move.
						var rectErase = shape_rect_dp;
						rectErase.Offset(deltaBeforeDP);
						RefCtrl.Invalidate(rectErase);

						// 2. 今回の領域を描く
						var deltaNowLP = GetDeltaLP(NowPosLP);
						var deltaNowDP = RefLogicalUnit.LP2DPVec(deltaNowLP);
						var rectShow = shape_rect_dp;
						rectShow.Offset(deltaNowDP);
						RefCtrl.Invalidate(rectShow);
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
										var deltaLP = GetDeltaLP(NowPosLP);
										// Translating the paint matrix by the logical delta draws
										// every shape at its moved place.
										matrix.Translate(deltaLP.X, deltaLP.Y);

										using (new DrawUtil.DrawUtils.MatrixReleaser(e.Graphics, matrix))
										{
												using (var d = BeldaviaShapeDrawer.CreateSelectMulti(e.Graphics, pools,
														(int)Math.Round(edge_size_lp), edge_width_lp))
												{
														foreach (var shp in Shapes)
																d.Draw(shp);
												}
										}
								}
						}
				}

				/// <summary>
				/// マウス解放時の動作
				/// </summary>
				/// <param name="sender"></param>
				/// <param name="e"></param>
				public override void OnMouseUp(object sender, MouseEventArgs e)
				{
						RefCtrl.Capture = false;
						// Any release other than an accepted button repaints the whole control to
						// remove the preview, and sets IsCancel.
						if (UpJudgeButtons != null && !UpJudgeButtons.Contains(e.Button))
						{
								RefCtrl.Invalidate();
								IsCancel = true;
								return;  // 板違い
						}
						// A final move at the release point updates NowPosLP, so GetDeltaLP()
						// afterwards returns the offset at release.
						OnMouseMove(sender, e);
						IsCancel = false;
				}
		}
}
