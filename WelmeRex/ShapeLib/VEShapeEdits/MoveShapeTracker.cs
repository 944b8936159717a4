/*
 * Tracks a drag of a group of shapes and marks the screen areas of their old and new places for
 * repaint, leaving the drawing to the control. CalcShapesRect must run after Shapes is set and
 * before the drag moves, as it alone fills the bounding box used for repaint. StartTracking
 * records the trimmed start point, and each mouse event trims the pointer and repaints the box at
 * the previous and current offsets that GetDeltaLP measures from that start.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using WelmeRex.DrawUtil.DrawFW;
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.ShapeLib.VEShapeMolds;

namespace WelmeRex.ShapeLib.VEShapeEdits
{
#region MoveShapeTracker

    /// <summary>
    /// 図形移動トラッカ
    /// </summary>
    public class MoveShapeTracker : VETracker
    {

      public IEnumerable<IVEShape> Shapes;    //!< 移動対象の図形群

      protected Rectangle shapes_rect;        //!< 移動対象図形群の外接矩形

      public MoveShapeTracker() : base()
      {
      }

      /// <summary>
      /// 外接矩形更新処理
      /// </summary>
      public virtual void CalcShapesRect()
      {
        // Starts empty and takes the first area whole, because a union with Rectangle.Empty would
        // stretch the box to the origin; shapes that are not IVEShapeMoldHolder add nothing, and
        // with none the result stays empty.
        Rectangle r = Rectangle.Empty;
        foreach (IVEShape shp in this.Shapes)
        {
          if (shp is IVEShapeMoldHolder)
          {
            IVEShapeMoldHolder sm = (IVEShapeMoldHolder)shp;
            if (r.IsEmpty)
            {
              r = sm.Mold.RectArea;
            }
            else
            {
              r = Rectangle.Union(r, sm.Mold.RectArea);
            }
          }
        }
        this.shapes_rect = r;
      }

      /// <summary>
      /// 移動トラッキングの開始
      /// </summary>
      public override void StartTracking(Control c, Point pt)
      {
        base.StartTracking(c, pt);
        // Start point after DP2LP and trimming, so every offset is measured from a position
        // RefTrim allows.
        this.StartPosLP = RefTrim.TrimPosition(RefLogicalUnit.DP2LP(pt));
        this.NowPosLP = this.BeforePosLP = this.StartPosLP;
      }

      public Point GetDeltaLP(Point pos)
      {
        // E.g. start (10,20) and pos (15,18) give (5,-2).
        int dx = pos.X - this.StartPosLP.X;
        int dy = pos.Y - this.StartPosLP.Y;
        return new Point(dx, dy);
      }

      /// <summary>
      /// ハンドラのセットアップ
      /// 描画はコントロール側で行う為、このクラスでは無効化処理だけ行う
      /// </summary>
      public override void SetupHandler()
      {
        base.SetupHandler();

        MouseMove += OnMoveUp_MoveShapeInvalid;
        MouseUp += OnMoveUp_MoveShapeInvalid;
        Paint += OnPaint_MoveShape;

      }

      /// <summary>
      /// 図形移動時の処理、無効化処理だけ行う
      /// </summary>
      /// <param name="tracker">トラッカ</param>
      /// <param name="sender"></param>
      /// <param name="e">マウスイベント情報</param>
      protected void OnMoveUp_MoveShapeInvalid(Tracker tracker, object sender, MouseEventArgs e)
      {
        //現在位置の記録
        this.BeforePosLP = this.NowPosLP;

        //現在位置の画面外制限＋整合性
        Point pos = RefLogicalUnit.DP2LP(NowPos);
        this.NowPosLP = RefTrim.TrimPosition(pos);
        // Writes the trimmed point back to NowPos, so the base tracker, which copies NowPos into
        // BeforePos after the handlers, remembers the trimmed point and not the raw pointer.
        this.NowPos = RefLogicalUnit.LP2DP(this.NowPosLP);    //一見余計な処理に見えるけどこうも使うときがあるのよ...

        //至近無効化処理
        Point dbefore = GetDeltaLP(BeforePosLP); 
        Point dnow = GetDeltaLP(NowPosLP);

        // The bounding box shifted by the old and new offsets, e.g. a box at (100,100) with
        // offsets (5,0) and (8,2) lands at (105,100) and (108,102), each then converted with LP2DP
        // and grown a pixel.
        Rectangle r1 = shapes_rect;
        r1.Offset(dbefore);
        r1 = RefLogicalUnit.LP2DP(r1);
        r1.Inflate(1, 1);

        Rectangle r2 = shapes_rect;
        r2.Offset(dnow);
        r2 = RefLogicalUnit.LP2DP(r2);
        r2.Inflate(1, 1);

        RefCtrl.Invalidate(r1);
        RefCtrl.Invalidate(r2);
      }

      /// <summary>
      /// 描画
      /// </summary>
      /// <param name="tracker">トラッカ</param>
      /// <param name="sender"></param>
      /// <param name="e">描画イベントデータ</param>
      protected void OnPaint_MoveShape(Tracker tracker, object sender, PaintEventArgs e)
      {
      }
    }

    #endregion
}
