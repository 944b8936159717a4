/*
 * Draws shape edges as selection highlights. Each drawer comes from one of two factories that set
 * the graphics surface, a GDI pool, a default size and a VEEdgeGdis pen and brush set. Pen and
 * brush lookups ignore the shape, edge and text parameter and return the set's default entries.
 * Both drawing paths normalize the edge's points and hand a lone point to DrawPoint. Otherwise
 * they fill and outline the rectangle spanned by the first two points.
 */
using System.Drawing;
using WelmeRex.DrawUtil.DrawFW;
using WelmeRex.DrawUtil.GdiUtils;
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.ShapeLib.VEShapes;
using WelmeRex.DrawUtil.DrawParameters;
using WelmeRex.DrawUtil.DrawUtils;

namespace WelmeRex.ShapeLib.VEShapeDraws
{
  public class VEEdgeDrawerSelect : VEEdgeDrawer
  {
    public VEEdgeDrawerSelect()
    {
    }

    /// <summary>
    /// Builds a drawer with the red selection set from VEEdgeGdis.CreateSelect; pen_width_lp
    /// becomes that set's pen width.
    /// </summary>
    public static VEEdgeDrawerSelect CreateSelectShape(
      Graphics g, IPoolGdis pool, int arg_def_size, float pen_width_lp)
    {
      VEEdgeDrawerSelect drawer = new VEEdgeDrawerSelect();
      drawer.RefGraphics = g;
      drawer.RefPool = pool;
      drawer.DefaultSize = arg_def_size;
      drawer.EdgeGdis = VEEdgeGdis.CreateSelect(pen_width_lp);
      return drawer;
    }

    /// <summary>
    /// Same wiring as CreateSelectShape, but with the dotted, half-transparent blue set from
    /// VEEdgeGdis.CreateSelectEdge.
    /// </summary>
    public static VEEdgeDrawerSelect CreateSelectEdge(
      Graphics g, IPoolGdis pool, int arg_def_size, float pen_width_lp)
    {
      VEEdgeDrawerSelect drawer = new VEEdgeDrawerSelect();
      drawer.RefGraphics = g;
      drawer.RefPool = pool;
      drawer.DefaultSize = arg_def_size;
      drawer.EdgeGdis = VEEdgeGdis.CreateSelectEdge(pen_width_lp);
      return drawer;
    }

    public override Pen GetPen(IVEShape shp, IVEEdge edge)
    {
      return this.edge_gdis.DefaultPen;
    }

    public override Pen GetPen(VETextParameter tp)
    {
      return this.edge_gdis.DefaultPen;
    }

    public override Brush GetBrush(IVEShape shp, IVEEdge edge)
    {
      return this.edge_gdis.DefaultBrush;
    }

    public override Brush GetFontBrush(IVEShape shp, VETextParameter tp)
    {
      return this.edge_gdis.DefaultFontBrush;
    }

    public override void DrawMetafile(IVEShape shp, IVEEdge edge)
    {
      Point[] pts = LineChecker.NormalizeLines(edge.GetPointArray());
      // A single point left after normalizing is drawn as a point, and the visibility check is
      // skipped for it.
      if (pts.Length < 2)
      {
        DrawPoint(shp, edge, pts[0]);
      }
      else
      {
        if (!this.IsVisible(shp, edge))
          return;
        // Only pts[0] and pts[1] define the rectangle, so any further points are ignored.
        Rectangle rc = RectUtil.Point2Rect(pts[0], pts[1]);
        Brush bkbr = this.GetBrush(shp, edge);
        // The fill goes first so the outline drawn next stays on top of the translucent
        // background.
        this.RefGraphics.FillRectangle(bkbr, rc);
        Pen pen = this.GetPen(shp, edge);
        this.RefGraphics.DrawRectangle(pen, rc);
      }
    }

    /// <summary>
    /// Produces the same output as DrawMetafile, so metafile and bitmap targets look identical.
    /// </summary>
    public override void DrawBitmap(IVEShape shp, IVEEdge edge)
    {
      Point[] pts = LineChecker.NormalizeLines(edge.GetPointArray());
      if (pts.Length < 2)
      {
        DrawPoint(shp, edge, pts[0]);
      }
      else
      {
        if (!this.IsVisible(shp, edge))
          return;
        Rectangle rc = RectUtil.Point2Rect(pts[0], pts[1]);
        Brush bkbr = this.GetBrush(shp, edge);
        this.RefGraphics.FillRectangle(bkbr, rc);
        Pen pen = this.GetPen(shp, edge);
        this.RefGraphics.DrawRectangle(pen, rc);
      }
    }
  }
}
