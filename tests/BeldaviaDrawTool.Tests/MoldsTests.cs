/*
 * Tests the program's hit testing on shapes that have two corner vertexes and one edge. The shape
 * picker is checked against small click rectangles and a rubber band, and the vertex picker
 * against controllable and uncontrollable vertexes. For shape picking, each shape gets a mold from
 * BeldaviaShapeMoldCreator using a shared PathPool, and the picker finds that mold by the shape's
 * uid.
 */
using System.Collections.Generic;
using System.Drawing;
using WelmeRex.Beldavia.SolriTia;
using WelmeRex.DrawUtil.DrawFW;
using WelmeRex.DrawUtil.DrawUtils;
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.ShapeLib.VEShapeMolds;
using WelmeRex.ShapeLib.VEShapes;
using Xunit;

namespace BeldaviaDrawTool.Tests
{
    public class MoldsTests
    {
        // A filled shape whose one edge spans the corners p1 and p2 (vertices "1" and "2").
        static VEShape MakeShape(string uid, VEEdge edge, Point p1, Point p2)
        {
            var verts = new VEVertexes(new IVEVertex[] {
                new VEVertex(p1, "1") { Controllable = CanVertControl.Yes },
                new VEVertex(p2, "2") { Controllable = CanVertControl.Yes } });
            // The edge refers to its corners by vertex id, so these ids must match the ones given
            // to the two vertexes above.
            edge.Uid = "body";
            edge.SetVertexIDs(new[] { "1", "2" });
            edge.SetDefault();
            var shp = new VEShape(verts, new VEEdges(new IVEEdge[] { edge })) { Uid = uid };
            shp.UpdateRefShape();
            return shp;
        }

        // Picks each shape with the molds of the program's mold creator.
        static List<VEShape> PickAll(Rectangle rectLP, params VEShape[] shps)
        {
            var creator = new BeldaviaShapeMoldCreator();
            using (var pool = new PathPool())
            {
                // The pool is set before any mold is made, and all molds are destroyed before the
                // using block disposes the pool.
                creator.RefPool = pool;
                var molds = new Dictionary<string, IVEShapeMold>();
                foreach (var s in shps)
                    molds[s.Uid] = creator.CreateMold(s);
                // Molds are keyed by uid, so the shapes passed in must have distinct uids.
                var picker = new BeldaviaShapePicker(s => molds[s.Uid]);
                picker.Setup(rectLP);
                foreach (var s in shps)
                    picker.Pick(s);
                // Results are copied out before the molds are destroyed.
                var found = new List<VEShape>(picker.Results);
                foreach (var m in molds.Values)
                    m.DestroyMold();
                return found;
            }
        }

        [Fact]
        public void ShapePickerFindsRectangleByClickOnItOnly()
        {
            var rect = MakeShape("r", new VEEdgeRectangleRC(), new Point(1000, 1000), new Point(3000, 2000));

            Assert.Equal(new[] { rect }, PickAll(RectUtil.Point2Rect(new Point(2000, 1500), 10), rect));
            // A click at x 995, 5 units left of the edge at 1000, still picks the rectangle. One
            // at y 2020, 20 below the bottom edge at 2000, does not.
            Assert.Equal(new[] { rect }, PickAll(RectUtil.Point2Rect(new Point(995, 1500), 10), rect));
            Assert.Empty(PickAll(RectUtil.Point2Rect(new Point(4000, 1500), 10), rect));
            Assert.Empty(PickAll(RectUtil.Point2Rect(new Point(2000, 2020), 10), rect));
        }

        [Fact]
        public void RubberBandPicksExactlyTheShapesItTouches()
        {
            var inside = MakeShape("a", new VEEdgeRectangleRC(), new Point(1000, 1000), new Point(2000, 2000));
            var crossing = MakeShape("b", new VEEdgeRectangleRC(), new Point(4800, 1000), new Point(8000, 2000));
            // Its bounding box reaches into the band's corner, the ellipse itself does not.
            var nearCorner = MakeShape("c", new VEEdgeEllipseRC(), new Point(5000, 5000), new Point(7000, 7000));
            var away = MakeShape("d", new VEEdgeRectangleRC(), new Point(9000, 9000), new Point(9500, 9500));

            var band = RectUtil.Point2Rect(new Point(0, 0), new Point(5200, 5200));

            // The ellipse c has its centre at (6000, 6000) and radius 1000. The band's corner
            // (5200, 5200) lies about 1131 from that centre, so the band misses the ellipse
            // although it overlaps its bounding box from 5000 to 5200. The results come in the
            // order the shapes were picked.
            Assert.Equal(new[] { inside, crossing }, PickAll(band, inside, crossing, nearCorner, away));
        }

        [Fact]
        public void VertexPickerFindsControllableVertexUnderClick()
        {
            var shp = MakeShape("v", new VEEdgeRectangleRC(), new Point(1000, 1000), new Point(3000, 2000));
            ((VEVertex)shp.Vertexes.GetByID("2")).Controllable = 0;
            var over2 = new VEVertex(new Point(3003, 1998), "3") { Controllable = CanVertControl.Yes };
            shp.Vertexes.Add(over2);
            var picker = new BeldaviaVertexPicker();

            Assert.Same(shp.Vertexes.GetByID("1"), picker.PickupVertex(shp, RectUtil.Point2Rect(new Point(1004, 997), 10), false));
            // The click covers both "2" and "3", but only the controllable "3" is picked, and it
            // is the only result.
            Assert.Same(over2, picker.PickupVertex(shp, RectUtil.Point2Rect(new Point(3000, 2000), 10), false));
            Assert.Equal(new IVEVertex[] { over2 }, picker.Results);
            Assert.Null(picker.PickupVertex(shp, RectUtil.Point2Rect(new Point(2000, 1500), 10), false));
        }
    }
}
