/*
 * Turns a gear into an editable closed curve or polygon, depending on the gear's IsCurve setting.
 * The gear outline from GearParam.GetPolygon becomes one vertex per point, cloned from a template
 * vertex, with IDs "0", "1" and so on by index. The new edge copies the gear's pen, brush and fill
 * settings.
 */
using WelmeRex.Beldavia.SolriTia;
using WelmeRex.ShapeLib.VEShapes;
using System.Collections.Generic;
using System.Linq;

namespace WelmeRex.Beldavia.BeldaviaShapes
  {
  public class ShapeGearConverter
    {
    public static ShapeBase ToShapePolygon( ShapeGear sourceShape )
      {
      var srcEdge = (BeldaviaEdgeGear)( sourceShape.GetMainEdge() );
      var srcCp = srcEdge.GetPointArray()[0];
      
      var polyList = srcEdge.GearParam.GetPolygon( srcCp );

      bool isCurve = srcEdge.GearParam.IsCurve;

      ShapeBase shape = isCurve ? ShapeClosedCurve.CreateShape() : ShapePolygon.CreateShape();
      shape.Edges.Container.Clear();

      var newVertexes = shape.Vertexes;
      // Relies on the template holding a vertex with ID "0"; it is taken before the dictionary is
      // cleared and serves as the prototype for every point.
      var vertSamp = (VEVertex)newVertexes.GetByID( "0" );
      newVertexes.Dic.Clear();

      // Select is deferred, so each enumeration makes fresh clones; the edge keeps only IDs, and
      // index-based IDs keep the vertices added later matched to it.
      IEnumerable<VEVertex> edgeVertexes = polyList.Select( ( pt, idx ) =>
      {
        var temp = (VEVertex)vertSamp.Clone();
        temp.Uid = idx.ToString();
        temp.SetPos( shape, pt, true );
        return temp;
      } );
      IEnumerable<string> edgeVIDs = edgeVertexes.Select( v => v.Uid );

      var newEdge = isCurve ? new VEEdgeClosedCurve( edgeVIDs, ShapePolygon.main_body, shape ) : new VEEdgePolygon( edgeVIDs, ShapePolygon.main_body, shape );
      newEdge.IsFixed = false;

      // The styling objects are cloned, so later edits to the new shape leave the gear unchanged.
      newEdge.GdiPenParam = (DrawUtil.GdiUtils.PenParameter)( srcEdge.GdiPenParam.Clone() );
      newEdge.GdiBrushParam = (DrawUtil.GdiUtils.BrushParameter)( srcEdge.GdiBrushParam.Clone() );
      newEdge.FillParam = (DrawUtil.DrawParameters.FillParameter)( srcEdge.FillParam.Clone() );

      shape.Edges.Add( newEdge );

      foreach( var v in edgeVertexes )
        shape.Vertexes.Add( v );

      return shape;
      }
    }
  }
