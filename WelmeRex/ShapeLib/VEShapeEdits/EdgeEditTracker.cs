/*
 * Holds the state and drawing shared by the edge add, extend and move trackers. The start method
 * of each subclass fills SPVertex, EPVertex, EdgeOrg, RefShape and Vertexes, and SetupHandler
 * hooks OnMoveUp_EdgeEdit to both mouse move and mouse up and OnPaint_EdgeEdit to paint. On each
 * of those mouse events the shared handler marks the old rubber-band lines for repaint, searches
 * the shape's vertices within SelectMargin of the pointer and stores the first hit in
 * MovingVertex; the paint handler draws lines from each anchor vertex to the pointer and to
 * MovingVertex. Each subclass adds its own mouse-up handler after these, reads MovingVertex and
 * hands the result to its callback.
 */
using System.Drawing;
using System.Windows.Forms;
using WelmeRex.DrawUtil.GdiUtils;
using WelmeRex.DrawUtil.DrawFW;
using WelmeRex.DrawUtil.DrawUtils;
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.ShapeLib.VEShapeMolds;

namespace WelmeRex.ShapeLib.VEShapeEdits
{
#region EdgeEditTracker

    /// <summary>
    /// エッジ編集時に使用するトラッカの基底クラス
    /// 全てのエッジ編集で使用するコードはここにまとめる
    /// </summary>
    public class EdgeEditTracker : VETracker
    {

      /// <summary>
      /// Vertex currently snapped under the pointer; it is replaced only when a new one is picked
      /// and is never cleared in this class, so it keeps the last hit even after the pointer moves
      /// away.
      /// </summary>
      public IVEVertex MovingVertex;
      public IVEVertex SPVertex;
      public IVEVertex EPVertex;
      public IVEEdge EdgeOrg;
      public IVEVertexes Vertexes; 
      /// <summary>
      /// Half-width in control pixels of the square searched around the pointer: with 3 the search
      /// area is 7 by 7 pixels.
      /// </summary>
      public int SelectMargin = 3;    //!< 選択時の許容誤差先幅
      

      private Pen ref_pen;
      private PenParameter ppSel;     //!< ペンパラameter

      public EdgeEditTracker() : base()
      {
        this.RefShape = null;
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
        // The same handler is hooked to move and up, so the release point is searched too and the
        // subclass up handlers, added later, see its result.
        MouseMove += OnMoveUp_EdgeEdit;
        MouseUp += OnMoveUp_EdgeEdit;
        Paint += OnPaint_EdgeEdit;
      }

      /// <summary>
      /// トラッキング処理
      /// </summary>
      /// <param name="tracker">トラッカ</param>
      /// <param name="sender"></param>
      /// <param name="e">マウスイベント情報</param>
      protected void OnMoveUp_EdgeEdit(Tracker tracker, object sender, MouseEventArgs e)
      {
        //前回の線全体を消去
        Point sp_vert = new Point(0, 0);
        // Marks both old lines from the start anchor for repaint, to the previous pointer point
        // and to the current one; BeforePos still holds the previous point because the base
        // tracker copies NowPos into it only after these handlers run.
        if (SPVertex != null)
        {
          sp_vert = RefLogicalUnit.LP2DP(SPVertex.GetPos(RefShape));
          Invalidate(sp_vert, BeforePos);
          Invalidate(sp_vert, NowPos);
        }

        Point ep_vert = new Point(0, 0);
        if (EPVertex != null)
        {
          ep_vert = RefLogicalUnit.LP2DP(EPVertex.GetPos(RefShape));
          Invalidate(ep_vert, BeforePos);
          Invalidate(ep_vert, NowPos);
        }

        //ポートを探す
        Rectangle pSel = new Rectangle(NowPos, new Size(1, 1));
        // A 1 by 1 rectangle at the pointer grown by SelectMargin on each side, e.g. NowPos
        // (100,50) with margin 3 gives (97,47) size 7 by 7, then converted with DP2LP into the
        // units GetPos returns.
        pSel.Inflate(SelectMargin, SelectMargin);
        Rectangle pickedarea = RefLogicalUnit.DP2LP(pSel);
        VEVertexPicker picker = new VEVertexPicker();

        picker.Setup(pickedarea);
        // Every vertex of the shape is offered to the picker; when several fall inside the area,
        // the first entry of Results wins.
        Vertexes.ForEach(v =>
        {
          picker.Pick(RefShape, v);
        });

        // When nothing is hit the branch is skipped, so MovingVertex and its lines stay as they
        // were.
        if (picker.Results.Count > 0)
        {
          // Marks the lines to the previously snapped vertex for repaint before it is replaced.
          if (MovingVertex != null)
          {
            Point d = RefLogicalUnit.LP2DP(MovingVertex.GetPos(RefShape));
            if (SPVertex != null)
            {
              Invalidate(sp_vert, d);
            }
            if (EPVertex != null)
            {
              Invalidate(ep_vert, d);
            }
          }
          MovingVertex = picker.Results[0];
          // Marks the lines to the new vertex for repaint; the drawing itself happens in
          // OnPaint_EdgeEdit.
          Point e2 = RefLogicalUnit.LP2DP(MovingVertex.GetPos(RefShape));
          if (SPVertex != null)
          {
            Invalidate(sp_vert, e2);
          }
          if (EPVertex != null)
          {
            Invalidate(ep_vert, e2);
          }
        }
      }

      /// <summary>
      /// 無効化ヘルパー
      /// </summary>
      /// <param name="sp"></param>
      /// <param name="ep"></param>
      private void Invalidate(Point sp, Point ep)
      {
        // Repaints the box spanned by the two points, grown one pixel on each side so pixels on
        // its border are included.
        Rectangle r = RectUtil.Point2Rect(sp, ep);
        r.Inflate(1, 1);
        RefCtrl.Invalidate(r);
      }

      /// <summary>
      /// 描画
      /// </summary>
      /// <param name="tracker">トラッカ</param>
      /// <param name="sender"></param>
      /// <param name="e">描画イベントデータ</param>
      protected void OnPaint_EdgeEdit(Tracker tracker, object sender, PaintEventArgs e)
      {
        // A pen given in RefPen belongs to the caller and is not disposed here; otherwise a pen is
        // built from SelectPenParam for this paint and disposed after it, so one of the two must
        // be set.
        if (RefPen != null)
        {
          this.drawEdgeLine(e.Graphics, RefPen);
          return;
        }
        using (Pen p = SelectPenParam.CreateGdiObject())
        {
          this.drawEdgeLine(e.Graphics, p);
        }
      }

      /// <summary>
      /// Draws, for each anchor that is set, a line to the pointer and, once a vertex is snapped, a
      /// second line from that anchor to it; vertex positions go through LP2DP so they match NowPos
      /// in control coordinates.
      /// </summary>
      protected void drawEdgeLine(Graphics g, Pen p)
      {
        //元の始点の場合(始点許可、終点不許可)
        if (SPVertex != null)
        {
          Point d = RefLogicalUnit.LP2DP(SPVertex.GetPos(RefShape));
          g.DrawLine(p, d, this.NowPos);

          if (MovingVertex != null)
          {
            Point e2 = RefLogicalUnit.LP2DP(MovingVertex.GetPos(RefShape));
            g.DrawLine(p, d, e2);
          }
        }

        //元の終点の場合(始点不許可、終点許可）
        if (EPVertex != null)
        {
          Point d = RefLogicalUnit.LP2DP(EPVertex.GetPos(RefShape));
          g.DrawLine(p, d, this.NowPos);

          if (MovingVertex != null)
          {
            Point e2 = RefLogicalUnit.LP2DP(MovingVertex.GetPos(RefShape));
            g.DrawLine(p, d, e2);
          }
        }
      }

    }

#endregion

#region EdgeExtendTracker

    /// <summary>
    /// エッジ添付トラッカ
    /// </summary>
    public class EdgeExtendTracker : EdgeEditTracker
    {

      /// <summary>
      /// エッジ添付イベントハンドラ定義
      /// </summary>
      /// <param name="tracker"></param>
      /// <param name="edge"></param>
      /// <param name="idx"></param>
      /// <param name="vert"></param>
      public delegate void EdgeExtendEventHandler(
        EdgeExtendTracker tracker,    //!< トラッカ
        IVEEdge edge,                 //!< エッジ 
        int idx,                      //!< エッジを何番目に挿入するか
        IVEVertex vert                //!< 添付された頂点
      );

      /// <summary>
      /// Insertion position handed to the callback unchanged, together with the vertex snapped at
      /// release.
      /// </summary>
      protected int extend_vert_idx;
      protected EdgeExtendEventHandler edge_extend_func;

      public EdgeExtendTracker() : base()
      {
      }

      public int ExtendVertexIndex
      {
        get { return this.extend_vert_idx; }
        set { this.extend_vert_idx = value; }
      }

      public EdgeExtendEventHandler EdgeExtendFunc
      {
        get { return this.edge_extend_func; }
        set { this.edge_extend_func = value; }
      }

      public override void SetupHandler()
      {
        base.SetupHandler();
        MouseUp += OnMoveUp_EdgeExtend;
      }

      /// <summary>
      /// 移動トラッキングの開始
      /// </summary>
      /// <param name="c">親コントロール</param>
      /// <param name="pt">マウスイベントハンドラから貰った座標</param>
      /// <param name="arg_lus">座標変換ユーティリティ</param>
      /// <param name="shp">移動するエッジの所属する図形</param>
      /// <param name="edge">移動するエッジ</param>
      /// <param name="svert">編集していた場所の始点になる頂点</param>
      /// <param name="evert">編集していた場所の終点になる頂点</param>
      /// <param name="idx">挿入する添付のインデックス(0〜svertの後、...i番目のvert、...evertの前、...数)</param>
      public void StartTracking(Control c, Point pt, ILogicalUnit arg_lus, IVEShape shp, IVEEdge edge, IVEVertex svert, IVEVertex evert, int idx)
      {
        this.RefLogicalUnit = arg_lus;
        this.RefTrim = new TrimPosNull();
        this.RefShape = shp;
        this.Vertexes = shp.Vertexes;
        this.EdgeOrg = edge;
        this.SPVertex = svert;
        this.EPVertex = evert;
        this.ExtendVertexIndex = idx;
        this.StartTracking(c, pt);
      }

      /// <summary>
      /// 図形クリック時
      /// </summary>
      /// <param name="tracker">トラッカ</param>
      /// <param name="sender"></param>
      /// <param name="e">マウスイベントデータ</param>
      protected void OnMoveUp_EdgeExtend(Tracker tracker, object sender, MouseEventArgs e)
      {
        // With UpJudgeButtons null, a release of another button still ends the drag, without a
        // report, since the base tracker unhooks itself after raising MouseUp.
        if (e.Button != MouseButtons.Left)
        {

          return;
        }

        EdgeExtendTracker t = (EdgeExtendTracker)tracker;

        // MovingVertex is passed as is, so the callback gets null when no vertex was picked during
        // the drag.
        if (this.edge_extend_func != null)
        {
          this.edge_extend_func(this, t.EdgeOrg, t.ExtendVertexIndex, t.MovingVertex);
        }
      }
    }

#endregion

#region EdgeMoveTracker

    /// <summary>
    /// エッジ移動用トラッカ
    /// </summary>
    public class EdgeMoveTracker : EdgeEditTracker
    {

      /// <summary>
      /// エッジ移動イベントハンドラ定義
      /// </summary>
      /// <param name="tracker"></param>
      /// <param name="edge"></param>
      /// <param name="idx"></param>
      /// <param name="vert"></param>
      public delegate void EdgeMoveEventHandler(
        EdgeMoveTracker tracker,  //!< トラッカ
        IVEEdge edge,             //!< エッジ 
        int idx,                  //!< エッジを何番目、何番目の間で移動させたか
        IVEVertex vert            //!< 移動した添付
      );

      /// <summary>
      /// Index handed unchanged to EdgeMoveFunc together with the vertex snapped at release.
      /// </summary>
      protected int move_vert_idx;
      protected EdgeMoveEventHandler edge_move_func;

      public EdgeMoveTracker()
        : base()
      {

      }

      public int MoveVertexIndex
      {
        get { return this.move_vert_idx; }
        set { this.move_vert_idx = value; }
      }

      public EdgeMoveEventHandler EdgeMoveFunc
      {
        get { return this.edge_move_func; }
        set { this.edge_move_func = value; }
      }

      public override void SetupHandler()
      {
        base.SetupHandler();
        MouseUp += OnMoveUp_EdgeMove;
      }

      /// <summary>
      /// 移動トラッキングの開始
      /// </summary>
      /// <param name="c">親コントロール</param>
      /// <param name="pt">マウスイベントハンドラから貰った座標</param>
      /// <param name="arg_lus">座標変換ユーティリティ</param>
      /// <param name="shp">移動するエッジの所属する図形</param>
      /// <param name="edge">移動するエッジ</param>
      /// <param name="svert">編集していた場所の始点になる頂点</param>
      /// <param name="evert">編集していた場所の終点になる頂点</param>
      /// <param name="idx">移動する添付のインデックス(始点終点を除く添付のインデックス)</param>
      public void StartTracking(Control c, Point pt, ILogicalUnit arg_lus, IVEShape shp, IVEEdge edge, IVEVertex svert, IVEVertex evert, int idx)
      {
        this.RefLogicalUnit = arg_lus;
        this.RefTrim = new TrimPosNull();
        this.EdgeOrg = edge;
        this.RefShape = shp;
        this.Vertexes = shp.Vertexes;
        this.SPVertex = svert;
        this.EPVertex = evert;
        this.MoveVertexIndex = idx;
        this.StartTracking(c, pt);
      }

      /// <summary>
      /// 図形クリック時
      /// </summary>
      /// <param name="tracker">トラッカ</param>
      /// <param name="sender"></param>
      /// <param name="e">マウスイベントデータ</param>
      protected void OnMoveUp_EdgeMove(Tracker tracker, object sender, MouseEventArgs e)
      {
        if (e.Button != MouseButtons.Left)
        {
          return;
        }

        EdgeMoveTracker t = (EdgeMoveTracker)tracker;

        // As with the extend tracker, the vertex passed may be null when none was picked.
        if (this.edge_move_func != null)
        {
          this.edge_move_func(this, t.EdgeOrg, t.MoveVertexIndex, t.MovingVertex);
        }
      }
    }

#endregion

}
