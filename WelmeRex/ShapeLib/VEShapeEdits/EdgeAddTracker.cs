/*
 * Lets the user drag from a start vertex of a shape to another of its vertices and reports the
 * pair as a new edge. StartTracking fills the state shared with EdgeEditTracker, whose handlers
 * draw the rubber-band line and snap MovingVertex to the vertex under the pointer; on a
 * left-button release this class passes the start vertex and the snapped vertex to EdgeAddFunc.
 */
using System.Drawing;
using System.Windows.Forms;
using WelmeRex.DrawUtil.DrawFW;
using WelmeRex.ShapeLib.VEShapeCommons;

namespace WelmeRex.ShapeLib.VEShapeEdits
{
#region EdgeAddTracker

    /// <summary>
    /// エッジ追加トラッカ
    /// </summary>
    public class EdgeAddTracker : EdgeEditTracker
    {
      /// <summary>
      /// エッジ追加イベントハンドラ定義
      /// </summary>
      /// <param name="tracker"></param>
      /// <param name="edge"></param>
      /// <param name="sp_vert"></param>
      /// <param name="ep_vert"></param>
      public delegate void EdgeAddEventHandler(
        EdgeAddTracker tracker,      //!< トラッカ
        IVEEdge edge,                //!< エッジ 
        IVEVertex sp_vert,           //!< 追加されるエッジの始点
        IVEVertex ep_vert            //!< 追加されるエッジの終点
      );

      /// <summary>
      /// Callback run on a valid left-button release; when it is null the drag ends without any
      /// report.
      /// </summary>
      protected EdgeAddEventHandler edge_add_func;

      public EdgeAddTracker()
        : base()
      {

      }

      public EdgeAddEventHandler EdgeAddFunc
      {
        get { return this.edge_add_func; }
        set { this.edge_add_func = value; }
      }

      public override void SetupHandler()
      {
        base.SetupHandler();
        // Added after base.SetupHandler, so on release the shared handler has already searched the
        // release point before this handler reads MovingVertex.
        MouseUp += OnMoveUp_EdgeAdd;
      }

      /// <summary>
      /// 追加トラッキングの開始
      /// </summary>
      /// <param name="c">親コントロール</param>
      /// <param name="pt">マウスイベントハンドラから貰った座標</param>
      /// <param name="arg_lus">座標変換ユーティリティ</param>
      /// <param name="shp">追加するエッジの所属する図形</param>
      /// <param name="edge">追加されるエッジ</param>
      /// <param name="vert">追加されるエッジの始点</param>
      public void StartTracking(Control c, Point pt, ILogicalUnit arg_lus, IVEShape shp, IVEEdge edge, IVEVertex vert)
      {
        this.RefLogicalUnit = arg_lus;
        this.RefTrim = new TrimPosNull();
        // Only the start vertex is set; EPVertex keeps whatever it held, null on a fresh tracker,
        // so only one rubber-band line is drawn.
        this.SPVertex = vert;
        this.EdgeOrg = edge;
        this.RefShape = shp;
        this.Vertexes = shp.Vertexes;
        this.StartTracking(c, pt);
      }

      /// <summary>
      /// 図形クリック時
      /// </summary>
      /// <param name="tracker">トラッカ</param>
      /// <param name="sender">コントロール</param>
      /// <param name="e">マウスイベントデータ</param>
      protected void OnMoveUp_EdgeAdd(Tracker tracker, object sender, MouseEventArgs e)
      {  
        if (e.Button != MouseButtons.Left)
        {      
          return;
        }

        EdgeEditTracker t = (EdgeEditTracker)tracker;
        // No vertex was picked during this drag, so there is no end vertex to report.
        if (t.MovingVertex == null)
        {
          return;
        }

        if (t.MovingVertex == t.SPVertex)
        {
          //★追加したいエッジの始点と終点に同じ頂点をアサインしているため、
          //★始点と同一の頂点が取得された時にはエッジ追加要求処理を行わないようにする。
          return;
        }

        if (this.edge_add_func != null)
        {
          this.edge_add_func(this, t.EdgeOrg, t.SPVertex, t.MovingVertex);
        }
      }

    }

#endregion
}
