/*
 * Draws a shape by passing each edge to the edge drawer and then, when one is set, each vertex to
 * the vertex drawer, so vertices paint over edges. The drawer owns both sub-drawers: Dispose
 * disposes them and clears the references. DrawTarget starts as Display.
 */
using System;
using System.Drawing;
using WelmeRex.ShapeLib.VEShapeCommons;

namespace WelmeRex.ShapeLib.VEShapeDraws
{
  public class VEShapeDrawer : IDisposable
  {
    public enum DrawTargets
    {
      Display, Print, Metafile
    };

    protected Graphics ref_g;
    protected VEEdgeDrawer edge_drawer;
    protected VEVertexDrawer vert_drawer;

    public VEShapeDrawer(Graphics arg_g, VEEdgeDrawer e_drawer, VEVertexDrawer v_drawer)
    {
      this.ref_g = arg_g;
      this.edge_drawer = e_drawer;
      this.vert_drawer = v_drawer;
      this.DrawTarget = DrawTargets.Display;
    }

    public VEEdgeDrawer EdgeDrawer
    {
      get { return edge_drawer; }
      set { edge_drawer = value; }
    }

    public VEVertexDrawer VertexDrawer
    {
      get { return vert_drawer; }
      set { vert_drawer = value; }
    }

    public DrawTargets DrawTarget { get; set; }

    /// <summary>
    /// edge_drawer is used without a null check, while the vertex pass is optional.
    /// </summary>
    public virtual void Draw(IVEShape shape)
    {
      shape.Edges.ForEach((e) => { edge_drawer.Draw(shape, e); });
      if (vert_drawer != null)
      {
        shape.Vertexes.ForEach((v) => { vert_drawer.Draw(shape, v); });
      }
    }

    /// <summary>
    /// Clearing each field after disposing makes a second Dispose call do nothing.
    /// </summary>
    public virtual void Dispose()
    {
      if (edge_drawer != null)
      {
        edge_drawer.Dispose();
        edge_drawer = null;
      }

      if (vert_drawer != null)
      {
        vert_drawer.Dispose();
        vert_drawer = null;
      }
    }
  }
}
