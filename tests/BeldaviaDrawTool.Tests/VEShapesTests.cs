/*
 * Round-trips a shape of each basic edge kind through the binary serializer and checks that a
 * rectangle and a line render where expected. MakeShape strings the first n sample points into one
 * edge over vertices named by their index. MakeKind picks the edge class and vertex count for a
 * kind name. The drawing test builds its shape by hand, paints it onto a blue bitmap and samples
 * single pixels.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using WelmeRex.DrawUtil.DrawFW;
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.ShapeLib.VEShapeDraws;
using WelmeRex.ShapeLib.VEShapes;
using Xunit;

namespace BeldaviaDrawTool.Tests
{
    public class VEShapesTests
    {
        /// <summary>
        /// MakeShape looks these points up by parsing each numeric vertex ID, so n may be at most 4
        /// and vertex "2" sits at (90,20).
        /// </summary>
        static readonly Point[] Pts = { new Point(10, 10), new Point(50, 40), new Point(90, 20), new Point(30, 70) };

        // A shape whose single edge runs through the first n of Pts, named "0", "1", ...
        static VEShape MakeShape(VEEdge edge, int n)
        {
            var ids = Enumerable.Range(0, n).Select(i => i.ToString()).ToList();
            var verts = new VEVertexes(ids.Select(id => (IVEVertex)new VEVertex(Pts[int.Parse(id)], id) { Controllable = CanVertControl.Yes }));
            edge.Uid = "body";
            edge.SetVertexIDs(ids);
            edge.SetDefault();
            var shp = new VEShape(verts, new VEEdges(new IVEEdge[] { edge })) { Uid = "s1" };
            shp.UpdateRefShape();
            return shp;
        }

        /// <summary>
        /// Two-point kinds take (10,10) and (50,40), while lines, polygon and both curves take all
        /// four points. Kinds not listed, including "metafile", get a metafile edge.
        /// </summary>
        static VEShape MakeKind(string kind)
        {
            switch (kind)
            {
                case "line": return MakeShape(new VEEdgeLine(), 2);
                case "lines": return MakeShape(new VEEdgeLines(), 4);
                case "polygon": return MakeShape(new VEEdgePolygon(), 4);
                case "curve": return MakeShape(new VEEdgeCurve(), 4);
                case "closedcurve": return MakeShape(new VEEdgeClosedCurve(), 4);
                case "rectangle": return MakeShape(new VEEdgeRectangleRC(), 2);
                case "ellipse": return MakeShape(new VEEdgeEllipseRC(), 2);
                case "textrect": return MakeShape(new VEEdgeTextRect(), 2);
                case "textline": return MakeShape(new VEEdgeTextP2(), 2);
                case "bitmap":
                    var be = new VEEdgeBitmap();
                    var shp = MakeShape(be, 2);
                    // The 3x2 image is set on the same edge object after MakeShape has built the
                    // shape. The written shape therefore carries it, and the read copy's image
                    // size can be checked.
                    be.BitmapImage = new Bitmap(3, 2);
                    return shp;
                default: return MakeShape(new VEEdgeMetafile(), 2);
            }
        }

        [Theory]
        [InlineData("line")]
        [InlineData("lines")]
        [InlineData("polygon")]
        [InlineData("curve")]
        [InlineData("closedcurve")]
        [InlineData("rectangle")]
        [InlineData("ellipse")]
        [InlineData("textrect")]
        [InlineData("textline")]
        [InlineData("bitmap")]
        [InlineData("metafile")]
        public void ShapeOfEachEdgeKindSurvivesWriteAndReadCreate(string kind)
        {
            var shp = MakeKind(kind);
            var ser = new VEShapeSerializer();
            var ms = new MemoryStream();
            ser.WriteShape(shp, new BinaryWriter(ms));
            ms.Position = 0;
            var back = (VEShape)ser.ReadShape(new BinaryReader(ms));

            // The reader must stop exactly at the end of what the writer produced, with no bytes
            // left over and none read past.
            Assert.Equal(ms.Length, ms.Position);
            // Vertices and edges are compared separately before the whole shape, so a failure
            // points at the part that differs. The last check compares the points the first edge
            // resolves to.
            Assert.Equal(shp.Vertexes, back.Vertexes);
            Assert.Equal(shp.Edges, back.Edges);
            Assert.Equal(shp, back);
            Assert.Equal(shp.GetVertexPointByEdge(shp.Edges.Container.Seq[0]), back.GetVertexPointByEdge(back.Edges.Container.Seq[0]));
            if (kind == "bitmap")
                Assert.Equal(new Size(3, 2), ((VEEdgeBitmap)back.Edges.Container.Seq[0]).BitmapImage.Size);
        }

        [Fact]
        public void ShapeDrawerDrawsRectangleAndLine()
        {
            var rect = new VEEdgeRectangleRC(new[] { "a", "b" }, "rect", null);
            rect.SetDefault(); // black pen 10 wide, white fill
            var line = new VEEdgeLine(new[] { "c", "d" }, "line", null);
            line.SetDefault();
            var verts = new VEVertexes(new IVEVertex[] {
                new VEVertex(new Point(10, 10), "a"), new VEVertex(new Point(50, 40), "b"),
                new VEVertex(new Point(10, 80), "c"), new VEVertex(new Point(90, 80), "d") });
            var shp = new VEShape(verts, new VEEdges(new IVEEdge[] { rect, line }));
            shp.UpdateRefShape();

            var blue = Color.FromArgb(255, 0, 0, 255);
            using (var bmp = new Bitmap(100, 100))
            {
                using (var g = Graphics.FromImage(bmp))
                using (var pool = new PoolGdis())
                using (var drawer = new VEShapeDrawer(g, VEEdgeDrawer.CreateDefault(g, pool, 10), null))
                {
                    // The background is cleared to opaque blue, so any pixel still blue was left
                    // untouched by both edges.
                    g.Clear(blue);
                    drawer.Draw(shp);
                }

                // Pixels are sampled after the graphics, pool and drawer blocks have ended. The
                // rectangle spans (10,10)-(50,40), so x=10 lies on its left side and y=40 on its
                // bottom, both under the 10-wide pen. (30,25) falls in the fill.
                Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(10, 25).ToArgb()); // rectangle's left side
                Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(30, 40).ToArgb()); // rectangle's bottom side
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(30, 25).ToArgb()); // its fill
                Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(50, 80).ToArgb()); // the line
                // (50,60) lies below the rectangle's bottom stroke and above the line along y=80.
                Assert.Equal(blue.ToArgb(), bmp.GetPixel(50, 60).ToArgb());        // nothing drawn here
            }
        }
    }
}
