/*
 * Draws shape vertices as small ellipses or squares. Each figure sits in a rectangle that
 * RectUtil.Point2Rect builds from a point and def_size. The pens and brushes come from a
 * VEVertexGdis set, which the drawer holds and disposes. Draw only ever uses the default style.
 * The handle, plug and socket helpers are public so callers can pick another style for a point and
 * graphics surface they supply.
 */
using System;
using System.Drawing;
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.ShapeLib.VEShapes;
using WelmeRex.DrawUtil.DrawFW;
using WelmeRex.DrawUtil.DrawParameters;
using WelmeRex.DrawUtil.DrawUtils;

namespace WelmeRex.ShapeLib.VEShapeDraws
{
  public class VEVertexDrawer : VEDrawerBase, IDisposable
  {
    /// <summary>
    /// The pen and brush set for every OnDraw helper; Dispose releases it and sets it to null.
    /// </summary>
    protected VEVertexGdis vert_gdis;

    public VEVertexDrawer()
    {
    }

    public static VEVertexDrawer CreateDefault(Graphics g, int vert_size)
    {
      VEVertexDrawer drawer = new VEVertexDrawer();
      VEVertexGdis lst = VEVertexGdis.CreateDefault();
      drawer.VertexGdis = lst;
      drawer.RefGraphics = g;
      drawer.DefaultSize = vert_size;
      return drawer;
    }

    /// <summary>
    /// Uses the same default set as CreateDefault, so edit and default drawers currently look the
    /// same.
    /// </summary>
    public static VEVertexDrawer CreateEdit(Graphics g, int vert_size)
    {
      VEVertexDrawer drawer = new VEVertexDrawer();
      VEVertexGdis lst = VEVertexGdis.CreateDefault();
      drawer.VertexGdis = lst;
      drawer.RefGraphics = g;
      drawer.DefaultSize = vert_size;
      return drawer;
    }

    /// <summary>
    /// Uses the set with red outlines from VEVertexGdis.CreateSelect.
    /// </summary>
    public static VEVertexDrawer CreateSelect(Graphics g, int vert_size)
    {
      VEVertexDrawer drawer = new VEVertexDrawer();
      VEVertexGdis lst = VEVertexGdis.CreateSelect();
      drawer.VertexGdis = lst;
      drawer.RefGraphics = g;
      drawer.DefaultSize = vert_size;
      return drawer;
    }

    public VEVertexGdis VertexGdis
    {
      get { return this.vert_gdis; }
      set { this.vert_gdis = value; }
    }

    /// <summary>
    /// Skips vertices that IsVisible rejects, gets the vertex position from the shape, and draws it
    /// in the default style on ref_g.
    /// </summary>
    public virtual void Draw(IVEShape shp, IVEVertex vert)
    {
      if (!IsVisible(vert))
        return;

      bool bCTL = vert.Controllable > 0;
      Point pt = vert.GetPos(shp);
      OnDrawDefault(this.ref_g, pt);
    }

    /// <summary>
    /// Every vertex is visible here; a subclass can override this to hide some.
    /// </summary>
    public virtual bool IsVisible(IVEVertex vert)
    {
      return true;
    }

    /// <summary>
    /// Fills before outlining so the border is not painted over; the gray or white fill comes from
    /// slot 0 of the set.
    /// </summary>
    public void OnDrawDefault(Graphics g, Point pt)
    {
      Rectangle rc = RectUtil.Point2Rect(pt, this.def_size);
      g.FillEllipse(this.VertexGdis.DefaultBrush, rc);
      g.DrawEllipse(this.VertexGdis.DefaultPen, rc);
    }

    /// <summary>
    /// Uses slot 1 of the set, which is white in both factory sets.
    /// </summary>
    public void OnDrawHandle(Graphics g, Point pt)
    {
      Rectangle rc = RectUtil.Point2Rect(pt, this.def_size);
      g.FillEllipse(this.VertexGdis.HandleBrush, rc);
      g.DrawEllipse(this.VertexGdis.HandlePen, rc);
    }

    /// <summary>
    /// Uses slot 4, which is yellow; OnDrawHandle3 and OnDrawHandle4 use slots 5 and 6, green and
    /// blue.
    /// </summary>
    public void OnDrawHandle2(Graphics g, Point pt)
    {
      Rectangle rc = RectUtil.Point2Rect(pt, this.def_size);
      g.FillEllipse(this.VertexGdis.HandleBrush2, rc);
      g.DrawEllipse(this.VertexGdis.HandlePen2, rc);
    }

    public void OnDrawHandle3(Graphics g, Point pt)
    {
      Rectangle rc = RectUtil.Point2Rect(pt, this.def_size);
      g.FillEllipse(this.VertexGdis.HandleBrush3, rc);
      g.DrawEllipse(this.VertexGdis.HandlePen3, rc);
    }

    public void OnDrawHandle4(Graphics g, Point pt)
    {
      Rectangle rc = RectUtil.Point2Rect(pt, this.def_size);
      g.FillEllipse(this.VertexGdis.HandleBrush4, rc);
      g.DrawEllipse(this.VertexGdis.HandlePen4, rc);
    }

    /// <summary>
    /// Draws a filled, outlined square and then both diagonals, so the plug shows as a crossed box.
    /// </summary>
    public void OnDrawPlug(Graphics g, Point pt)
    {
      Rectangle rc = RectUtil.Point2Rect(pt, this.def_size);
      g.FillRectangle(this.VertexGdis.PlugBrush, rc);
      g.DrawRectangle(this.VertexGdis.PlugPen, rc);
      g.DrawLine(this.VertexGdis.PlugPen,
        rc.Location, RectUtil.GetRectBR(rc));
      g.DrawLine(this.VertexGdis.PlugPen,
        RectUtil.GetRectTR(rc), RectUtil.GetRectBL(rc));
    }

    /// <summary>
    /// Draws only the two diagonals with no fill or border, so SocketBrush is not used here.
    /// </summary>
    public void OnDrawSocket(Graphics g, Point pt)
    {
      Rectangle rc = RectUtil.Point2Rect(pt, this.def_size);
      g.DrawLine(this.VertexGdis.SocketPen,
        rc.Location, RectUtil.GetRectBR(rc));
      g.DrawLine(this.VertexGdis.SocketPen,
        RectUtil.GetRectTR(rc), RectUtil.GetRectBL(rc));
    }

    /// <summary>
    /// Releases the pen and brush set and clears the field, so repeated calls do nothing.
    /// </summary>
    public void Dispose()
    {
      if (this.vert_gdis != null)
      {
        this.vert_gdis.Dispose();
        this.vert_gdis = null;
      }
    }
  }
}
