/*
 * Converts a star polygon into one closed curve or polygon shape per point list returned by
 * StarPolygonParam.GetPolygon. Each shape is built from a fresh template, its vertices are cloned
 * from the template's vertex "0" with index-based IDs, and its edge copies the source's pen, brush
 * and fill. If GetPolygon returns no lists, the result list is empty.
 */
using WelmeRex.Beldavia.SolriTia;
using WelmeRex.ShapeLib.VEShapes;
using System.Collections.Generic;
using System.Linq;

namespace WelmeRex.Beldavia.BeldaviaShapes
  {
  public class ShapeStarPolygonConverter
    {
    public static List<ShapeBase> ToShapePolygon( ShapeStarPolygon sourceShape )
      {
      var srcEdge = (BeldaviaEdgeStarPolygon)( sourceShape.GetMainEdge() );
      
      var srcCp = srcEdge.GetPointArray()[0];
      var result = new List<ShapeBase>();


      var polyListList = srcEdge.StarPolygonParam.GetPolygon( srcCp );

      bool isCurve = srcEdge.StarPolygonParam.IsCurve;
      // Each list of points becomes its own independent shape; the IsCurve choice is the same for
      // every list.
      for( int listIdx=0; listIdx<polyListList.Count; listIdx++)
        {
        ShapeBase shape = isCurve ? ShapeClosedCurve.CreateShape() : ShapePolygon.CreateShape();
        shape.Edges.Container.Clear();

        var newVertexes = shape.Vertexes;
        var vertSamp = (VEVertex)newVertexes.GetByID( "0" );
        newVertexes.Dic.Clear();

        // Deferred: the clones are made again when enumerated at the foreach below, and
        // index-based IDs keep them matched to the edge's ID list.
        IEnumerable<VEVertex> edgeVertexes = polyListList[listIdx].Select( ( pt, idx ) =>
        {
          var temp = (VEVertex)vertSamp.Clone();
          temp.Uid = idx.ToString();
          temp.SetPos( shape, pt, true );
          return temp;
        } );
        IEnumerable<string> edgeVIDs = edgeVertexes.Select( v => v.Uid );

        var newEdge = isCurve ? new VEEdgeClosedCurve( edgeVIDs, ShapePolygon.main_body, shape ) : new VEEdgePolygon( edgeVIDs, ShapePolygon.main_body, shape );
        newEdge.IsFixed = false;

        // Cloned per shape so the resulting shapes do not share styling objects with each other or
        // with the source.
        newEdge.GdiPenParam = (DrawUtil.GdiUtils.PenParameter)( srcEdge.GdiPenParam.Clone() );
        newEdge.GdiBrushParam = (DrawUtil.GdiUtils.BrushParameter)( srcEdge.GdiBrushParam.Clone() );
        newEdge.FillParam = (DrawUtil.DrawParameters.FillParameter)( srcEdge.FillParam.Clone() );

        shape.Edges.Add( newEdge );

        foreach( var v in edgeVertexes )
          shape.Vertexes.Add( v );
        // Shapes are added in the order GetPolygon returned their point lists.
        result.Add( shape );
        }
      return result;
      }
    }
  }
