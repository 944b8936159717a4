/*
 * Lets the user drag a rubber-band rectangle and gathers the shapes it touches as selection
 * candidates. StartTracking stores the shape list, converts the device sizes to logical units and
 * clears the picker's results. Each mouse move invalidates the old rectangle and candidates, runs
 * the picker over every shape against the new rectangle, and invalidates the new area. The
 * candidates live in the picker's Results list, not in this class. CreateGDIs must run before
 * painting, and Dispose releases the pen and brush.
 */
using WelmeRex.DrawUtil.DrawFW;
using WelmeRex.DrawUtil.DrawUtils;
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.ShapeLib.VEShapeMolds;
using WelmeRex.ShapeLib.VEShapes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

using VEShape = WelmeRex.ShapeLib.VEShapes.VEShape;


namespace WelmeRex.Beldavia.SolriTia
{
		#region ShapeTrackerClasses

		/// <summary>
		/// マウスによる図形選択機能を提供する(Shapeの場合)
		/// </summary>
		public class BeldaviaSelectShapeTracker : BeldaviaTracker, IDisposable
		{
				///// <summary>
				///// 選択対象かどうかを判定する為のPickerの参照
				///// </summary>
				protected BeldaviaShapePicker picker = null;
				///// <summary>
				///// デフォルトの頂点の大きさ（頂点の大きさが-1場合に使われる）
				///// </summary>
				protected float edge_size_lp;
				///// <summary>
				///// デフォルトの線幅
				///// </summary>
				protected float edge_width_lp;

				/// <summary>
				/// Squareの領域を表示するのに使うPen
				/// </summary>
				Pen rect_pen = null;

				/// <summary>
				/// Squareの領域を表示するのに使うBrush
				/// </summary>
				System.Drawing.Brush rect_brush = null;

				/// <summary>
				/// 図形選択機能の初期化
				/// </summary>
				/// <param name="s_picker"></param>
				public BeldaviaSelectShapeTracker(BeldaviaShapePicker s_picker)
				{
						// These constructor values give InflateSizeDP = Max(5, 1) = 5 pixels of
						// redraw padding. Margin widens the pick rectangle by 3 pixels on each
						// side.
						picker = s_picker;
						EdgeSizeDP = 5;
						EdgeWidthDP = 1;
						Margin = 3;
				}

				/// <summary>
				/// ドキュメント上の図形一覧
				/// </summary>
				public IEnumerable<VEShape> Shapes { get; set; } = null;

				/// <summary>
				/// Squareの領域を表示するのに使うPen
				/// </summary>
				public Pen RectPen
				{
						get => rect_pen;
						set
						{
								// The tracker owns the pen it holds. Replacing it disposes the old
								// one, and assigning null only releases it.
								if (rect_pen != null)
								{
										rect_pen.Dispose();
										rect_pen = null;
								}
								rect_pen = value;
						}
				}

				/// <summary>
				/// Squareの領域を表示するのに使うBrush
				/// </summary>
				public Brush RectBrush
				{
						get => rect_brush;
						set
						{
								if (rect_brush != null)
								{
										rect_brush.Dispose();
										rect_brush = null;
								}
								rect_brush = value;
						}
				}

				/// <summary>
				/// 図形領域の周囲にどれだけのマージンを取るか
				/// </summary>
				public int Margin { get; set; } = 0;

				/// <summary>
				/// デフォルトの頂点の大きさ（機器依存の座標系)
				/// </summary>
				public int EdgeSizeDP { get; set; } = 0;

				/// <summary>
				/// デフォルトの線幅（機器依存の座標系)
				/// </summary>
				public int EdgeWidthDP { get; set; } = 0;

				/// <summary>
				/// 頂点を更新する為にどれだけの矩形領域を再描画するか
				/// </summary>
				public int InflateSizeDP
				{
						get => Math.Max(EdgeSizeDP, EdgeWidthDP);
				}

				/// <summary>
				/// 選択候補のリスト
				/// </summary>
				public List<VEShape> Selecting { get => this.picker.Results; }

				/// <summary>
				/// 選択候補が存在するかどうか
				/// </summary>
				public bool IsSelecting
				{
						get => Selecting != null && Selecting.Count != 0;
				}

				/// <summary>
				/// 必要なGDI配列の作成
				/// </summary>
				public void CreateGDIs()
				{
						// Alpha 128 gives a half-transparent red outline. The hatch mixes that red
						// with an alpha-32 background, so shapes under the rectangle stay visible.
						RectPen = new Pen(Color.FromArgb(128, 255, 0, 0), 1);
						RectBrush = new HatchBrush(HatchStyle.Percent25, Color.FromArgb(128, 255, 0, 0), Color.FromArgb(32, 255, 0, 0));
				}

				/// <summary>
				/// トラック処理を開始する
				/// </summary>
				/// <param name="pt">開始位置(Device座標系)</param>
				/// <param name="sz">カーソルの大きさ</param>
				public void StartTracking(Point pt, IEnumerable<VEShape> shps)
				{
						Shapes = shps;
						// OnPaint reads these logical sizes but only this overload computes them,
						// so it must run before the first paint of a drag.
						edge_size_lp = RefLogicalUnit.DP2LPVec(EdgeSizeDP);
						edge_width_lp = RefLogicalUnit.DP2LPVec(EdgeWidthDP);
						// Clearing the shared Results stops candidates from an earlier drag from
						// being drawn or invalidated in this one.
						this.picker.Results.Clear();
						StartTracking(pt);
				}

				/// <summary>
				/// 画像選択する前の図形群に対して、画像を再描画させる
				/// </summary>
				/// <param name="rectSelDP"></param>
				public void InvalidateShapeArea(Rectangle rectSelDP)
				{
						// Rectangle.Union with Empty would stretch the result out to the origin.
						// For that reason the first mold area is taken as is, and later ones are
						// unioned in.
						var rectUnion = Rectangle.Empty;
						foreach (var shp in Selecting)
						{
								var mold = (VEShapeMold)picker.MoldFunc.Invoke(shp);
								var rect = mold.RectArea;
								if (rectUnion.IsEmpty)
										rectUnion = rect;
								else
										rectUnion = Rectangle.Union(rectUnion, rect);
						}
						if (!rectUnion.IsEmpty)
						{
								// Example: a logical union that maps to device (10,10,100,50)
								// becomes (5,5,110,60) after the 5-pixel inflate. That also covers
								// marks drawn past the outline.
								var rectRedrawDP = RefLogicalUnit.LP2DP(rectUnion);
								var rectShapeDP = Rectangle.Union(rectSelDP, rectRedrawDP);
								rectShapeDP.Inflate(InflateSizeDP, InflateSizeDP);
								RefCtrl.Invalidate(rectShapeDP);
						}
						else
						{
								rectSelDP.Inflate(InflateSizeDP, InflateSizeDP);
								RefCtrl.Invalidate(rectSelDP);
						}
				}

				/// <summary>
				/// マウス移動時に発生するイベントを管理する
				/// </summary>
				/// <param name="sender"></param>
				/// <param name="e"></param>
				public override void OnMouseMove(object sender, MouseEventArgs e)
				{
						UpdatePos(e.Location);
						// The previous rectangle runs from StartPos to BeforePos. It must be
						// invalidated together with the current candidates before Selecting is
						// cleared, or their old highlights would stay on screen.
						var rectOldDP = RectUtil.Point2Rect(StartPos, BeforePos);
						// 前回の選択Rect領域と、Shapeの領域を再描画させる
						InvalidateShapeArea(rectOldDP);

						// 以下、新しい選択Rect領域を作成してから、Shapeの領域の再描画を行う
						Selecting.Clear();
						// The rectangle is built in device pixels and widened by Margin, so shapes
						// within 3 pixels of the drawn band are also picked. It is then converted
						// to logical units for the picker.
						var rectSelDP = RectUtil.Point2Rect(StartPos, NowPos);
						rectSelDP.Inflate(Margin, Margin);
						var rectSelLP = RefLogicalUnit.DP2LP(rectSelDP);
						picker.Setup(rectSelLP);
						foreach (var shp in Shapes)
								picker.Pick(shp);
						// This second call repaints the new rectangle plus the candidates just
						// picked.
						InvalidateShapeArea(rectSelDP);
				}

				/// <summary>
				/// ペイント時に発生するイベントを管理する
				/// </summary>
				/// <param name="sender"></param>
				/// <param name="e"></param>
				public override void OnPaint(object sender, PaintEventArgs e)
				{
						// The visible band is drawn without the Margin inflate, so it is 3 pixels
						// per side smaller than the picking area.
						var rectSelDP = RectUtil.Point2Rect(StartPos, NowPos);
						e.Graphics.FillRectangle(RectBrush, rectSelDP);
						e.Graphics.DrawRectangle(RectPen, rectSelDP);

						// 何も選択してない時は以下を描かない
						if (!IsSelecting)
								return;

						using (var pools = new PoolGdis())
						{
								using (var matrix = RefLogicalUnit.MakePaintMatrix(e.Graphics))
								{
										using (new MatrixReleaser(e.Graphics, matrix))
										{
												using (var d = BeldaviaShapeDrawer.CreateSelectMulti(e.Graphics, pools,
																(int)Math.Round(edge_size_lp), edge_width_lp))
												{
														Selecting.ForEach(d.Draw);
												}
										}
								}
						}
				}

				/// <summary>
				/// マウス解放時に発生するイベントを管理する
				/// </summary>
				/// <param name="sender"></param>
				/// <param name="e"></param>
				public override void OnMouseUp(object sender, MouseEventArgs e)
				{
						RefCtrl.Capture = false;
						// Init accepts only the left button. A release of any other button
						// repaints the whole control to drop the band and highlights, and sets
						// IsCancel.
						if (UpJudgeButtons != null && !UpJudgeButtons.Contains(e.Button))
						{
								RefCtrl.Invalidate();
								IsCancel = true;
								return;  // 板違い
						}
						// One last move at the release point makes Selecting match the final
						// rectangle.
						OnMouseMove(sender, e);
						IsCancel = false;
				}

				/// <summary>
				/// 内部で利用しているGDIポインタの解放
				/// </summary>
				public virtual void Dispose()
				{
						RectPen = null;
						RectBrush = null;
				}
		}
		#endregion


}
