/*
 * Checks that every built-in shape template can be created and that its main edge has the expected
 * edge class and refers only to vertices the shape owns. Create maps a template name to its
 * factory, and the theory pairs each name with the edge type that template should yield.
 */
using System;
using WelmeRex.Beldavia.BeldaviaShapes;
using WelmeRex.Beldavia.SolriTia;
using WelmeRex.ShapeLib.VEShapes;
using Xunit;

namespace BeldaviaDrawTool.Tests
{
    public class TemplatesTests
    {
        /// <summary>
        /// Names are matched case-sensitively, so "Gear" and "gear" differ. Any name without its
        /// own case, including "pdf", falls through to the PDF template.
        /// </summary>
        static ShapeBase Create(string name)
        {
            switch (name)
            {
                case "lines": return ShapeLines.CreateShape();
                case "curve": return ShapeCurve.CreateShape();
                case "rectangle": return ShapeRectangle.CreateShape();
                case "ellipse": return ShapeEllipse.CreateShape();
                case "polygon": return ShapePolygon.CreateShape();
                case "closedcurve": return ShapeClosedCurve.CreateShape();
                case "textrect": return ShapeTextRect.CreateShape();
                case "textline": return ShapeTextLine.CreateShape();
                case "StarPolygon": return ShapeStarPolygon.CreateShape();
                case "Gear": return ShapeGear.CreateShape();
                case "SpecialLines": return ShapeSpecialLines.CreateShape();
                case "calendar": return ShapeCalendar.CreateShape();
                case "bitmap": return ShapeBitmap.CreateShape();
                case "metafile": return ShapeMetafile.CreateShape();
                default: return ShapePdf.CreateShape();
            }
        }

        [Theory]
        [InlineData("lines", typeof(VEEdgeLines))]
        [InlineData("curve", typeof(VEEdgeCurve))]
        [InlineData("rectangle", typeof(VEEdgeRectangleRC))]
        [InlineData("ellipse", typeof(VEEdgeEllipseRC))]
        [InlineData("polygon", typeof(VEEdgePolygon))]
        [InlineData("closedcurve", typeof(VEEdgeClosedCurve))]
        [InlineData("textrect", typeof(VEEdgeTextRect))]
        [InlineData("textline", typeof(VEEdgeTextP2))]
        [InlineData("StarPolygon", typeof(BeldaviaEdgeStarPolygon))]
        [InlineData("Gear", typeof(BeldaviaEdgeGear))]
        [InlineData("SpecialLines", typeof(BeldaviaEdgeSpecialLines))]
        [InlineData("calendar", typeof(BeldaviaEdgeCalendar))]
        [InlineData("bitmap", typeof(VEEdgeBitmap))]
        [InlineData("metafile", typeof(VEEdgeMetafile))]
        [InlineData("pdf", typeof(BeldaviaEdgePdf))]
        public void TemplateLoadsWithItsMainEdge(string name, Type edgeType)
        {
            var shp = Create(name);

            var edge = shp.GetMainEdge();
            Assert.IsType(edgeType, edge);
            // Every vertex ID the main edge lists must be a key in the shape's vertex dictionary,
            // so a template cannot load with an edge pointing at a missing vertex. An edge with no
            // IDs passes this check trivially.
            Assert.All(edge.VertexIDs, id => Assert.True(shp.Vertexes.Dic.ContainsKey(id)));
        }
    }
}
