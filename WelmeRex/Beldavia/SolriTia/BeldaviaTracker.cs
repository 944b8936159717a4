/*
 * Serves as the base for the mouse trackers. Init wires in the control, coordinate scaling,
 * position trimmer and mold creators, and accepts only the left button as a normal release. Start,
 * previous and current positions are each kept twice: in device pixels as received, and in logical
 * units passed through the trimmer.
 */
using WelmeRex.DrawUtil.DrawFW;
using WelmeRex.GuiLib.DrawingGrids;
using WelmeRex.DrawUtil.LogicalScalings;
using WelmeRex.ShapeLib.VEShapeEdits;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace WelmeRex.Beldavia.SolriTia
{
		public class BeldaviaTracker : VETracker
		{
				public BeldaviaTracker()
				{
				}
				public BeldaviaEdgeMoldCreator RefEdgeMoldCreator { get; set; }
				public BeldaviaShapeMoldCreator RefShapeMoldCreator { get; set; }
				public bool IsCancel { get; set; } = false;

				public void Init(DrawingGridControl c, BeldaviaShapeMoldCreator smc)
				{
						// The grid control serves as both the control and the position trimmer.
						// The edge mold creator is taken from the shape mold creator.
						Init(c, c.RefLus, c,
								(BeldaviaEdgeMoldCreator)smc.EdgeMoldCreator,
								smc);
				}

				public void Init(Control c, LogicalUnitScalingBase arg_lus, ITrimPos tp,
						BeldaviaEdgeMoldCreator emc, BeldaviaShapeMoldCreator smc)
				{
						RefCtrl = c;
						RefLogicalUnit = arg_lus;
						RefTrim = tp;
						RefEdgeMoldCreator = emc;
						RefShapeMoldCreator = smc;
						UpJudgeButtons = new List<MouseButtons>(1);
						UpJudgeButtons.Add(MouseButtons.Left);
				}

				/// <summary>
				/// マウス追跡を開始する
				/// </summary>
				/// <param name="pt">device序座標系の位置</param>
				public void StartTracking(Point pt)
				{
						// All three positions equal the press point, so the first move's previous
						// position is the start.
						BeforePos = StartPos = NowPos = pt;
						var ptLP = RefLogicalUnit.DP2LP(pt);
						StartPosLP = RefTrim.TrimPosition(ptLP);
						BeforePosLP = NowPosLP = StartPosLP;
						IsCancel = false;
				}

				/// <summary>
				/// マウスの移動に応じて、各位置情報を更新する
				/// </summary>
				/// <param name="pt"></param>
				public void UpdatePos(Point pt)
				{
						// The old current value becomes the previous one before the new point is
						// stored. Then both are converted and trimmed again.
						before_pos = now_pos;
						now_pos = pt;
						var beforePosLP = RefLogicalUnit.DP2LP(before_pos);
						BeforePosLP = RefTrim.TrimPosition(beforePosLP);
						var nowPosLP = RefLogicalUnit.DP2LP(now_pos);
						NowPosLP = RefTrim.TrimPosition(nowPosLP);
				}

				public override void OnMouseMove(object sender, MouseEventArgs e)
				{
						UpdatePos(e.Location);
				}

				public override void OnPaint(object sender, PaintEventArgs e)
				{

				}

				public override void OnMouseUp(object sender, MouseEventArgs e)
				{
						if (UpJudgeButtons != null && !UpJudgeButtons.Contains(e.Button))
						{
								IsCancel = true;
								return;
						}
						this.now_pos = e.Location;
						IsCancel = false;
						RefCtrl.Capture = false;
				}
		}
}
