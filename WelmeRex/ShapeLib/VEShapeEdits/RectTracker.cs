/*
 * Provides a rubber-band rectangle drawn from the drag start to the pointer, and two trackers
 * built on it that pick shapes or vertices inside it as the drag goes on. RectTracker derives from
 * Tracker, so unlike VETracker it has no default converter: RefLogicalUnit must be set before the
 * first mouse move in the two subclasses, which convert the rectangle with DP2LP. In each subclass
 * the rectangle handlers are hooked first, so the rectangle is marked for repaint before picking
 * runs; the picker's Results list is exposed as Selecting and cleared at each start.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using WelmeRex.DrawUtil.GdiUtils;
using WelmeRex.DrawUtil.DrawFW;
using DrawUtils = WelmeRex.DrawUtil.DrawUtils;
using WelmeRex.DrawUtil.DrawUtils;
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.ShapeLib.VEShapeMolds;

namespace WelmeRex.ShapeLib.VEShapeEdits
{
#region RectTracker

    /// <summary>
    /// 矩形トラッカ
    /// </summary>
    public class RectTracker : Tracker
    {
      public delegate T ConvFunc<T>(T pt);
      private PenParameter pp;      //!< 枠線色
      private BrushParameter bp;    //!< 塗りつぶし色
      private ILogicalUnit ref_lu;  //!< 論理単位系

      public RectTracker()
        : base()
      {
        // Defaults: a half-transparent red outline and a 25 percent hatch in half-transparent red
        // over a faint red back color.
        this.pp = new PenParameter();
        this.pp.Color = Color.FromArgb(128, 255, 0, 0);
        this.bp = new BrushParameter();
        this.bp.Kind = BrushParameter.BrushKind.Hatch;
        this.bp.HatchStyle = System.Drawing.Drawing2D.HatchStyle.Percent25;
        this.bp.ForeColor = Color.FromArgb(128, 255, 0, 0);
        this.bp.BackColor = Color.FromArgb(32, 255, 0, 0);
      }

      /// <summary>
      /// ペンパラメータ
      /// </summary>
      public PenParameter PenParam
      {
        get
        {
          return this.pp;
        }
        set
        {
          this.pp = value;
        }
      }

      /// <summary>
      /// ブラシパラメータ
      /// </summary>
      public BrushParameter BrushParam
      {
        get
        {
          return this.bp;
        }
        set
        {
          this.bp = value;
        }
      }

      /// <summary>
      /// 座標変換ユーティリティ
      /// </summary>
      public ILogicalUnit RefLogicalUnit
      {
        get
        {
          return this.ref_lu;
        }
        set
        {
          this.ref_lu = value;
        }
      }

      /// <summary>
      /// ハンドラのセットアップ
      /// 描画はコントロール側で行う為、このクラスでは無効化処理だけ行う
      /// </summary>
      public override void SetupHandler()
      {
        base.SetupHandler();

        MouseMove += OnMoveUp_RectInvalid;
        MouseUp += OnMoveUp_RectInvalid;
        Paint += OnPaint_RectPaint;
      }

      /// <summary>
      /// 現在の矩形を得る
      /// </summary>
      /// <returns></returns>
      public Rectangle GetNowRect()
      {
        // Rectangle spanned by StartPos and NowPos in control coordinates, as built by
        // RectUtil.Point2Rect.
        return DrawUtils.RectUtil.Point2Rect(StartPos, NowPos);
      }

      /// <summary>
      /// 直前の矩形を得る
      /// </summary>
      /// <returns></returns>
      public Rectangle GetBeforeRect()
      {
        return DrawUtils.RectUtil.Point2Rect(StartPos, BeforePos);
      }

      /// <summary>
      /// 矩形移動時の処理、無効化処理だけ行う
      /// </summary>
      /// <param name="tracker">トラッカ</param>
      /// <param name="sender"></param>
      /// <param name="e">マウスイベント情報</param>
      protected void OnMoveUp_RectInvalid(Tracker tracker, object sender, MouseEventArgs e)
      {
        RectTracker rt = (RectTracker)tracker;
        // Repaints the previous rectangle and the current one, each grown a pixel so the outline
        // is covered; BeforePos is still the previous point here because the base tracker updates
        // it after the handlers.
        Rectangle r = rt.GetBeforeRect();
        r.Inflate(1, 1);
        RefCtrl.Invalidate(r);
        Rectangle r2 = rt.GetNowRect();
        r2.Inflate(1, 1);
        RefCtrl.Invalidate(r2);
      }

      /// <summary>
      /// 描画
      /// </summary>
      /// <param name="tracker">トラッカ</param>
      /// <param name="sender"></param>
      /// <param name="e">描画イベントデータ</param>
      protected void OnPaint_RectPaint(Tracker tracker, object sender, PaintEventArgs e)
      {
        RectTracker rt = (RectTracker)tracker;
        // A pen and brush are built from the parameters for each paint and disposed after it; the
        // fill goes first so the outline is drawn over it.
        using (Pen p = PenParam.CreateGdiObject())
        {
          using (Brush brush = BrushParam.CreateGdiObject())
          {
            e.Graphics.FillRectangle(brush, rt.GetNowRect());
            e.Graphics.DrawRectangle(p, rt.GetNowRect());
          }
        }
      }
    }
#endregion

#region SelectShapeTracker

    /// <summary>
    /// 図形選択用トラッカ
    /// </summary>
    public class SelectShapeTracker : RectTracker
    {
      /// <summary>
      /// Every shape here must be IVEShapeMoldHolder, since InvalideShape casts each one.
      /// </summary>
      public IEnumerable<IVEShape> Shapes;      //!< 選択候補の図形
      /// <summary>
      /// Growth in control pixels added on each side of the drag rectangle before picking, e.g.
      /// (10,10,20,20) with 1 becomes (9,9,22,22).
      /// </summary>
      public int Margin = 1;                    //!< 選択マージン

      protected VEShapePicker<IVEShape> picker = new VEShapePicker<IVEShape>();   //!< ピッカ

      public SelectShapeTracker()
        : base()
      {
      }

      /// <summary>
      /// 選択された図形
      /// </summary>
      public List<IVEShape> Selecting
      {
        get
        {
          return this.picker.Results;
        }
      }

      /// <summary>
      /// 図形が選択中か否か
      /// </summary>
      public bool IsSelecting
      {
        get
        {
          if (Selecting == null ||
              this.Selecting.Count == 0)
          {
            return false;
          }
          return true;
        }
      }

      /// <summary>
      /// ハンドラのセットアップ
      /// </summary>
      public override void SetupHandler()
      {
        base.SetupHandler();

        MouseMove += OnMoveUp_SelectShape;
        MouseUp += OnMoveUp_SelectShape;
      }

      /// <summary>
      /// 図形選択トラッキングの開始
      /// </summary>
      /// <param name="c">親コントロール</param>
      /// <param name="pt">マウスイベントハンドラから貰った座標</param>
      public override void StartTracking(Control c, Point pt)
      {
        base.StartTracking(c, pt);
        // The picker's list is reused across drags, so old results are dropped here.
        Selecting.Clear();
      }

      /// <summary>
      /// 図形を無効化する
      /// </summary>
      public virtual void InvalideShape()
      {
        Rectangle r = Rectangle.Empty;
        // Covers the areas of all candidate shapes, not only the picked ones, in control
        // coordinates through LP2DP.
        foreach (IVEShape shp in this.Shapes)
        {
          Rectangle m = ((IVEShapeMoldHolder)shp).Mold.RectArea;
          Rectangle m2 = this.RefLogicalUnit.LP2DP(m);
          // The union starts from the first area, since a union with Rectangle.Empty would reach
          // back to the device origin.
          r = r.IsEmpty ? m2 : Rectangle.Union(r, m2);
        }
        // With no shapes the union stays empty and nothing is repainted.
        if (!r.IsEmpty)
        {
          RefCtrl.Invalidate(r);
        }
      }

      /// <summary>
      /// 矩形移動時の処理、無効化処理だけ行う
      /// </summary>
      /// <param name="tracker">トラッカ</param>
      /// <param name="sender"></param>
      /// <param name="e">マウスイベントデータ</param>
      protected void OnMoveUp_SelectShape(Tracker tracker, object sender, MouseEventArgs e)
      {
        //グラフィッックの無効化処理
        if (IsSelecting)
        {
          // Any earlier selection is repainted and forgotten, so each event picks from scratch
          // against the current rectangle.
          InvalideShape();
          Selecting.Clear();
        }

        Rectangle rt = this.GetNowRect();
        rt.Inflate(this.Margin, this.Margin);
        Rectangle r = RefLogicalUnit.DP2LP(rt);

        this.picker.Setup(r);
        foreach(IVEShape shp in this.Shapes)
        {
          this.picker.Pick(shp);
        }

        // Repaints the shape areas again once something is picked, so they are redrawn with the
        // new result.
        if (IsSelecting)
        {
          InvalideShape();
        }
      }

      /// <summary>
      /// 描画
      /// </summary>
      /// <param name="tracker">トラッカ</param>
      /// <param name="sender"></param>
      /// <param name="e">描画イベントデータ</param>
      protected void OnPaint_SelectShape(Tracker tracker, object sender, PaintEventArgs e)
      {
        if (Selecting != null)
        {
          int c = Selecting.Count;
        }
      }
    }
#endregion

#region SelectVertexTracker

    /// <summary>
    /// 頂点選択用トラッカ
    /// </summary>
    public class SelectVertexTracker : RectTracker
    {
      public IVEVertexes Vertexes;      //!< 選択候補の頂点
      public int Margin = 1;            //!< 選択マージン
      /// <summary>
      /// Size passed to RectUtil.Point2Rect for the circle drawn around each selected vertex.
      /// </summary>
      public int VertexDrawSize = 2;    //!< 頂点の描画サイズ
      protected VEVertexPicker picker = new VEVertexPicker();  //!< ピッカ

      private PenParameter ppSel;     //!< ペンパラameter

      public SelectVertexTracker()
        : base()
      {
        this.RefShape = null;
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
      /// 選択された頂点
      /// </summary>
      public List<IVEVertex> Selecting
      {
        get
        {
          return this.picker.Results;
        }
      }

      /// <summary>
      /// 編集対象の図形
      /// </summary>
      public IVEShape RefShape
      {
        get;
        set;
      }

      /// <summary>
      /// ハンドラのセットアップ
      /// </summary>
      public override void SetupHandler()
      {
        base.SetupHandler();

        MouseMove += OnMoveUp_SelectVertex;
        MouseUp += OnMoveUp_SelectVertex;
        Paint += OnPaint_SelectVertex;
      }

      /// <summary>
      /// 頂点選択トラッキングの開始
      /// </summary>
      /// <param name="c">親コントロール</param>
      /// <param name="pt">マウスイベントハンドラから貰った座標</param>
      /// <param name="shp">選択候補になる頂点を持つ図形</param>
      public void StartTracking(Control c, Point pt, IVEShape shp)
      {
        // The base start comes first; the results are then cleared and the shape stored, all
        // before the control can deliver a mouse event.
        base.StartTracking(c, pt);
        Selecting.Clear();
        this.RefShape = shp;
        this.Vertexes = shp.Vertexes;
      }

      /// <summary>
      /// 矩形移動時の処理、無効化処理だけ行う
      /// </summary>
      /// <param name="tracker">トラッカ</param>
      /// <param name="sender"></param>
      /// <param name="e">マウスイベント情報</param>
      protected void OnMoveUp_SelectVertex(Tracker tracker, object sender, MouseEventArgs e)
      {
        //ピッカの初期化
        Selecting.Clear();
        // Results are rebuilt on every move and release from all vertices of RefShape inside the
        // grown rectangle, so the selection after release matches the final rectangle.
        Rectangle rt = GetNowRect();
        rt.Inflate(Margin, Margin);
        Rectangle r = RefLogicalUnit.DP2LP(rt);
        picker.Setup(r);
        Vertexes.ForEach(v =>
        {
          this.picker.Pick(RefShape, v);
        });
      }

      /// <summary>
      /// 描画
      /// </summary>
      /// <param name="tracker">トラッカ</param>
      /// <param name="sender"></param>
      /// <param name="e">描画イベントデータ</param>
      protected void OnPaint_SelectVertex(Tracker tracker, object sender, PaintEventArgs e)
      {
        // Runs after the rectangle paint hooked by RectTracker, so the circles are drawn over the
        // hatch.
        if ((this.Selecting == null) ||
            (this.Selecting.Count == 0))
        {
          return;
        }
        // SelectPenParam must be set once any vertex is selected; positions go through LP2DP so
        // the circles land in control coordinates.
        using (Pen shpSel = SelectPenParam.CreateGdiObject())
        {
          foreach (IVEVertex v in this.Selecting)
          {
            Point pp = v.GetPos(RefShape);
            Rectangle r = DrawUtils.RectUtil.Point2Rect(RefLogicalUnit.LP2DP(pp), VertexDrawSize);
            e.Graphics.DrawEllipse(shpSel, r);
          }
        }
      }
    }
#endregion
}
