/*
 * Tests vertices whose positions are derived from the reference vertices p1 and p2 through
 * position, rotation and index elements, and checks that a shape holding them comes back intact
 * from the binary serializer. MakeShape builds the shape and calls UpdateRefShape before
 * returning. Both tests read positions through GetPos with the shape passed in, so p1 and p2 can
 * be looked up in it.
 */
using System.Drawing;
using System.IO;
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.ShapeLib.VEShapeElements;
using WelmeRex.ShapeLib.VEShapes;
using Xunit;

namespace BeldaviaDrawTool.Tests
{
    public class VEShapeElementsTests
    {
        // Two plain reference vertices p1, p2 and two indexed vertices: "head" at the end of p1-p2
        // with a rotated offset, "mid" at the midpoint of p1-p2.
        static VEIShape MakeShape()
        {
            var head = new VEIVertex(new Point(0, 0), "head", null) { VertElems = VEVertElems.CreateVertP2SceIdxRot() };
            head.VertElems.ElmPos = new VEElemPosP2Sce { VertID1 = "p1", VertID2 = "p2", Sce = VEElemPosP2Sce.Sces.End };
            head.VertElems.ElmRot = new VEElemRotP2 { VertID1 = "p1", VertID2 = "p2" };
            head.VertElems.ElmIdx.SetByIndexedPos(new Point(-20, 10), head);

            var mid = new VEIVertex(new Point(0, 0), "mid", null) { VertElems = VEVertElems.CreateVertP2Center() };
            mid.VertElems.ElmPos = new VEElemPosP2Center { VertID1 = "p1", VertID2 = "p2" };

            var verts = new VEIVertexes(new IVEVertex[] {
                new VEVertex(new Point(10, 10), "p1"), new VEVertex(new Point(110, 10), "p2"), head, mid });
            var shp = new VEIShape(verts, new VEEdges()) { Uid = "s1" };
            shp.UpdateRefShape();
            return shp;
        }

        [Fact]
        public void IndexedVertexFollowsReferencesAndGivesBackTheSetPoint()
        {
            var shp = MakeShape();
            IVEVertex head = shp.Vertexes.GetByID("head");
            IVEVertex mid = shp.Vertexes.GetByID("mid");
            // Head's offset from the end of p1-p2 is (-20,10). While p1-p2 points along +x there
            // is no turn, so head resolves to (110,10)+(-20,10) = (90,20).
            Assert.Equal(new Point(90, 20), head.GetPos(shp));
            Assert.Equal(new Point(60, 10), mid.GetPos(shp));

            // p2 moves straight below p1: the line turns a quarter, so the offset (-20,10) turns to (-10,-20).
            shp.Vertexes.GetByID("p2").SetPos(shp, new Point(10, 110), false);
            Assert.Equal(new Point(0, 90), head.GetPos(shp));
            Assert.Equal(new Point(10, 60), mid.GetPos(shp));

            // Setting head directly stores a new offset. (25,70) minus the end point (10,110) is
            // (15,-40), and undoing the quarter turn gives (-40,-15).
            head.SetPos(shp, new Point(25, 70), true);
            Assert.Equal(new Point(25, 70), head.GetPos(shp));
            Assert.Equal(new Point(-40, -15), ((VEIVertex)head).VertElems.ElmIdx.GetIndexPos(head));
        }

        [Fact]
        public void ShapeWithElementVerticesSurvivesWriteAndRead()
        {
            var shp = MakeShape();
            var ser = new VEIShapeSerializer();
            var ms = new MemoryStream();
            // The stream is rewound before reading. The read copy must equal the original, and its
            // head must still resolve to (90,20) from the copied references.
            ser.WriteShape(shp, new BinaryWriter(ms));
            ms.Position = 0;
            var back = (VEIShape)ser.ReadShape(new BinaryReader(ms));

            Assert.Equal(shp, back);
            Assert.Equal(new Point(90, 20), back.Vertexes.GetByID("head").GetPos(back));
        }
    }
}
