/*
 * Tracks a drag of one vertex: each mouse event trims the pointer to what RefTrim allows, marks
 * the small squares at the old and new points for repaint, and paint draws a circle of
 * VertexDrawSize at the trimmed point. StartTracking stores the converter, trimmer and vertex
 * before the base start hooks the control, so the first event already uses them.
 */
using System.Drawing;
using System.Windows.Forms;
using WelmeRex.DrawUtil.GdiUtils;
using WelmeRex.DrawUtil.DrawUtils;
using WelmeRex.DrawUtil.DrawFW;
using WelmeRex.ShapeLib.VEShapeCommons;

namespace WelmeRex.ShapeLib.VEShapeEdits
{
#region MoveVertexTracker

    /// <summary>
    /// 頂点移動トラッカ
    /// </summary>
    public class MoveVertexTracker : VETracker
    {

      public IVEVertex Vertex;
      /// <summary>
      /// Size passed to RectUtil.Point2Rect for both the repaint squares and the drawn circle, so
      /// the two stay matched.
      /// </summary>
      public int VertexDrawSize = 3;
      
      private Pen ref_pen;
      private PenParameter ppSel;     //!< ペンパラameter

      public MoveVertexTracker()
        : base()
      {
      }

      /// <summary>
      /// 描画用ペン
      /// </summary>
      public Pen RefPen
      {
        get
        {
          return this.ref_pen;
        }
        set
        {
          this.ref_pen = value;
        }
      }

      /// <summary>
      /// ペンパラメータ
      /// </summary>
      public PenParameter SelectPenParam
      {
        get
        {
          return this.ppSel;
        }
        set
        {
          this.ppSel = value;
        }
      }
      
      /// <summary>
      /// ハンドラのセットアップ
      /// 描画はコントロール側で行う為、このクラスでは無効化処理だけ行う
      /// </summary>
      public override void SetupHandler()
      {
        base.SetupHandler();

        MouseMove += OnMoveUp_MoveVertexInvalid;
        MouseUp += OnMoveUp_MoveVertexInvalid;
        Paint += OnPaint_MoveVertex;
        
      }

      /// <summary>
      /// 移動トラッキングの開始
      /// </summary>
      /// <param name="c">親コントロール</param>
      /// <param name="pt">マウスイベントハンドラから貰った座標</param>
      /// <param name="arg_lus">座標変換ユーティリティ</param>
      /// <param name="tp">クリッピングユーティリティ</param>
      /// <param name="vert">移動対象の頂点</param>
      public void StartTracking(Control c, Point pt, ILogicalUnit arg_lus, ITrimPos tp, IVEVertex vert)
      {
        this.RefLogicalUnit = arg_lus;
        this.RefTrim = tp;
        this.Vertex = vert;
        this.StartTracking(c, pt);
      }

      /// <summary>
      /// 頂点移動時の処理、無効化処理だけ行う
      /// </summary>
      /// <param name="tracker">トラッカ</param>
      /// <param name="sender"></param>
      /// <param name="e">マウスイベントデータ</param>
      protected void OnMoveUp_MoveVertexInvalid(Tracker tracker, object sender, MouseEventArgs e)
      {
        //現在位置の画面外制限＋整合性
        Point pos = RefLogicalUnit.DP2LP(NowPos);
        // The pointer is converted with DP2LP, trimmed and converted back into NowPos; because the
        // base tracker copies NowPos into BeforePos after this handler, the next event repaints
        // the trimmed spot and not the raw pointer.
        this.NowPosLP = RefTrim.TrimPosition(pos);
        this.NowPos = RefLogicalUnit.LP2DP(this.NowPosLP);    //一見余計な処理に見えるけどこうも使うときがあるのよ...

        //至近無効化処理
        Rectangle r1 = RectUtil.Point2Rect(this.BeforePos, this.VertexDrawSize);
        // Both squares are grown a pixel so pixels on their border, where the circle's outline
        // lies, are repainted too.
        r1.Inflate(1, 1);
        Rectangle r2 = RectUtil.Point2Rect(this.NowPos, this.VertexDrawSize);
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
      protected void OnPaint_MoveVertex(Tracker tracker, object sender, PaintEventArgs e)
      {
        Rectangle r = RectUtil.Point2Rect(this.NowPos, this.VertexDrawSize);

        // RefPen is the caller's and is not disposed; without it a pen is built from
        // SelectPenParam for this paint only, so one of them must be set.
        if (RefPen != null)
        {
          e.Graphics.DrawEllipse(RefPen, r);
          return;
        }
        using (Pen p = SelectPenParam.CreateGdiObject())
        {
          e.Graphics.DrawEllipse(p, r);
        }
      }
    }

#endregion
}
