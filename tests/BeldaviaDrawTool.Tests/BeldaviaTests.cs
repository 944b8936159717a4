/*
 * Tests the shape kinds, the calendar month grid, the gear, star and special-line outlines, and
 * the conversion of a star to a polygon. Make and MakeKind build one shape of each kind with a
 * single main edge over a few vertices, plus kind-specific settings. The serializer test writes
 * each such shape and reads it back for comparison with Equals. The outline tests build parameter
 * objects directly and check the counts and positions of the generated points, and the calendar
 * tests check where days fall in the month grid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using WelmeRex.Beldavia.BeldaviaShapes;
using WelmeRex.Beldavia.SolriTia;
using WelmeRex.CalendarLib.Data;
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.ShapeLib.VEShapes;
using Xunit;

namespace BeldaviaDrawTool.Tests
{
    public class BeldaviaTests
    {
        // The shape's vertices (ids as given, at distinct points) with one main edge over them, as
        // the templates lay them out.
        static T Make<T>(T shp, VEEdge edge, string edgeId, params string[] vids) where T : ShapeBase
        {
            // Vertex i sits at x = 1000 + 2000·i, with y alternating between 1000 and 2500; three
            // ids give (1000,1000), (3000,2500) and (5000,1000), so no two points coincide.
            var verts = new VEVertexes(vids.Select((id, i) =>
                (IVEVertex)new VEVertex(new Point(1000 + 2000 * i, 1000 + 1500 * (i % 2)), id) { Controllable = CanVertControl.Yes }));
            edge.Uid = edgeId;
            edge.SetVertexIDs(vids);
            // Gives the edge its parameter objects, which for the polygon and rectangle edges stay
            // null until this call, so the serializer and later settings have objects to use.
            edge.SetDefault();
            shp.Setup(verts, new VEEdges(new IVEEdge[] { edge }));
            shp.Uid = "shape1";
            shp.UpdateRefShape();
            return shp;
        }

        static ShapeBase MakeKind(string kind)
        {
            switch (kind)
            {
                // Ids follow the templates: open lines run sp to ep, closed shapes number their
                // corners 0 to 2, two-corner shapes use sp and ep, and star and gear have the
                // single centre CP.
                case "lines": return Make(new ShapeLines(), new VEEdgeLines(), "mline", "sp", "1", "ep");
                case "curve": return Make(new ShapeCurve(), new VEEdgeCurve(), "mline", "sp", "1", "ep");
                case "polygon": return Make(new ShapePolygon(), new VEEdgePolygon(), "body", "0", "1", "2");
                case "closedcurve": return Make(new ShapeClosedCurve(), new VEEdgeClosedCurve(), "body", "0", "1", "2");
                case "rectangle": return Make(new ShapeRectangle(), new VEEdgeRectangleRC(), "body", "sp", "ep");
                case "ellipse": return Make(new ShapeEllipse(), new VEEdgeEllipseRC(), "body", "sp", "ep");
                case "textrect":
                    var tr = new VEEdgeTextRect();
                    var textRect = Make(new ShapeTextRect(), tr, "text", "sp", "ep");
                    // Set after Make, and so after its SetDefault call; the text mixes non-ASCII
                    // characters with a CR LF pair, and both must come back unchanged.
                    tr.TextParam.DispText = "こんにちは\r\n世界";
                    return textRect;
                case "textline":
                    var tl = new VEEdgeTextP2();
                    var textLine = Make(new ShapeTextLine(), tl, "text", "sp", "ep");
                    tl.TextParam.DispText = "線上の文字";
                    return textLine;
                case "metafile": return Make(new ShapeMetafile(), new VEEdgeMetafile(), "mrect", "sp", "ep");
                case "bitmap":
                    var be = new VEEdgeBitmap();
                    var bitmap = Make(new ShapeBitmap(), be, "mrect", "sp", "ep");
                    // A tiny 3 by 2 image, set after Make like the other edge-specific data.
                    be.BitmapImage = new Bitmap(3, 2);
                    return bitmap;
                case "pdf":
                    var pe = new BeldaviaEdgePdf();
                    var pdf = Make(new ShapePdf(), pe, "mrect", "sp", "ep");
                    pe.CreatePdfDoc(null, 210.0, 297.0, 1);
                    return pdf;
                case "star":
                    var se = new BeldaviaEdgeStarPolygon();
                    var star = Make(new ShapeStarPolygon(), se, "body", "CP");
                    // Seven tops stepping by three, a 15.5 degree turn and curved drawing give the
                    // round-trip comparison specific star settings to check.
                    se.StarPolygonParam.NumOfTops = 7;
                    se.StarPolygonParam.NextTopStep = 3;
                    se.StarPolygonParam.RotationDegree = 15.5;
                    se.StarPolygonParam.IsCurve = true;
                    return star;
                case "gear":
                    var ge = new BeldaviaEdgeGear();
                    var gear = Make(new ShapeGear(), ge, "body", "CP");
                    ge.GearParam.NumOfTeeth = 12;
                    ge.GearParam.OuterStep = 2;
                    ge.GearParam.ScaleY = 0.5;
                    return gear;
                case "speciallines":
                    var sl = new BeldaviaEdgeSpecialLines();
                    var special = Make(new ShapeSpecialLines(), sl, "mline", "sp", "ep");
                    sl.SpecialLineParam.SpecialLineType = BeldaviaShapeConst.SpecialLineTypes.Coil;
                    sl.SpecialLineParam.Width = 50;
                    sl.SpecialLineParam.Distance = 200;
                    return special;
                // The arrow line reuses the plain line edge, which the main-edge type assertion in
                // the serializer test checks on the way back.
                case "arrowline": return Make(new ShapeArrowLine(), new VEEdgeLines(), "mline", "sp", "ep");
                // Any other kind string, including "calendar", builds the calendar shape.
                default:
                    var ce = new BeldaviaEdgeCalendar();
                    var calendar = Make(new ShapeCalendar(), ce, "mrect", "sp", "ep");
                    // February 2024 with weeks starting on Monday; the holidays 11 and 23, the
                    // custom data and the lock flag add shape-level state beyond the edge.
                    var gen = CalendarGenerateData.CreateCalendarData(new DateTime(2024, 2, 1), DayOfWeek.Monday);
                    gen.MonthFormat = CalendarGenerateData.MonthFormats.English;
                    gen.VisibleYear = false;
                    gen.Holidays.Add(11);
                    gen.Holidays.Add(23);
                    ce.GenerateData = gen;
                    ce.DrawData.SunCell.FillCell = true;
                    ce.DrawData.CellPartData.FontSizeRatio = 0.6f;
                    calendar.CustomData = new SortedList<string, string> { { "部署", "総務" } };
                    calendar.IsLocked = true;
                    return calendar;
            }
        }

        [Theory]
        [InlineData("lines", typeof(ShapeLines))]
        [InlineData("curve", typeof(ShapeCurve))]
        [InlineData("polygon", typeof(ShapePolygon))]
        [InlineData("closedcurve", typeof(ShapeClosedCurve))]
        [InlineData("rectangle", typeof(ShapeRectangle))]
        [InlineData("ellipse", typeof(ShapeEllipse))]
        [InlineData("textrect", typeof(ShapeTextRect))]
        [InlineData("textline", typeof(ShapeTextLine))]
        [InlineData("metafile", typeof(ShapeMetafile))]
        [InlineData("bitmap", typeof(ShapeBitmap))]
        [InlineData("pdf", typeof(ShapePdf))]
        [InlineData("star", typeof(ShapeStarPolygon))]
        [InlineData("gear", typeof(ShapeGear))]
        [InlineData("speciallines", typeof(ShapeSpecialLines))]
        [InlineData("arrowline", typeof(ShapeArrowLine))]
        [InlineData("calendar", typeof(ShapeCalendar))]
        public void SerializerWritesAndReadsBackEachShapeKind(string kind, Type type)
        {
            var shp = MakeKind(kind);
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            // Writing and reading use separate serializer instances, so reading must not depend on
            // state left behind by writing.
            new BeldaviaShapeSerializer(2).WriteShape(w, shp);
            w.Write(12345);  // what follows the shape must still be in place
            ms.Position = 0;
            var r = new BinaryReader(ms);
            var back = (ShapeBase)new BeldaviaShapeSerializer(2).ReadShape(r);

            // Reading the marker back shows that ReadShape consumed exactly the bytes WriteShape
            // produced.
            Assert.Equal(12345, r.ReadInt32());
            Assert.IsType(type, back);
            Assert.Equal(shp.ShapeKind, back.ShapeKind);
            Assert.Equal(shp.GetMainEdge().GetType(), back.GetMainEdge().GetType());
            // Full Equals on the shape, which for the edge classes means exact runtime types and
            // field-by-field parameter comparison.
            Assert.Equal(shp, back);
        }

        [Theory]
        // February 2024 begins on a Thursday and has 29 days.
        [InlineData(2024, 2, DayOfWeek.Sunday, 29, 4, 5)]
        [InlineData(2024, 2, DayOfWeek.Monday, 29, 3, 5)]
        // March 2025 begins on a Saturday: one day in the first row, then 30 more.
        [InlineData(2025, 3, DayOfWeek.Sunday, 31, 6, 6)]
        // February 2015 begins on a Sunday and fills exactly four rows.
        [InlineData(2015, 2, DayOfWeek.Sunday, 28, 0, 4)]
        public void CalendarGeneratesTheMonthGrid(int year, int month, DayOfWeek startWeek, int days, int startIndex, int lines)
        {
            // Built from the 15th, so the grid has to depend only on the year and month, not on
            // the given day.
            var cal = CalendarGenerateData.CreateCalendarData(new DateTime(year, month, 15), startWeek);

            Assert.Equal(year, cal.Year);
            Assert.Equal(month, cal.Month);
            Assert.Equal(days, cal.DaysInMonth);
            Assert.Equal(startIndex, cal.StartIndex);
            Assert.Equal(lines, cal.NumLines);

            // The first of the month sits in column StartIndex of row 0, the last day in the last row.
            var first = cal.GetMonthDay(startIndex, 0);
            Assert.Equal(1, first.Day);
            Assert.False(first.OutOfMonth);
            Assert.Equal(new DateTime(year, month, 1).DayOfWeek, first.Week);
            // Worked case, February 2024 from Sunday: StartIndex 4, lastCell 4 + 29 - 1 = 32, row
            // 32 / 7 = 4, which is the fifth and last of 5 lines.
            int lastCell = startIndex + days - 1;
            // Column is lastCell % 7 and row is lastCell / 7; for March 2025 from Sunday, 6 + 31 -
            // 1 = 36 gives column 1 in row 5, the sixth line.
            var last = cal.GetMonthDay(lastCell % 7, lastCell / 7);
            Assert.Equal(days, last.Day);
            Assert.Equal(lines - 1, lastCell / 7);
            // Every column of row 0 has the weekday StartWeek + column.
            for (int col = 0; col < 7; col++)
                Assert.Equal((DayOfWeek)(((int)startWeek + col) % 7), cal.GetMonthDay(col, 0).Week);
        }

        [Fact]
        public void CalendarMarksHolidaysAndDaysOutsideTheMonth()
        {
            // From Sunday, 1 February 2024 falls in column 4, so columns 0 to 3 of row 0 show 28
            // to 31 January.
            var cal = CalendarGenerateData.CreateCalendarData(new DateTime(2024, 2, 1), DayOfWeek.Sunday);
            // Holidays holds day numbers within the month.
            cal.Holidays.Add(12);

            var before = cal.GetMonthDay(0, 0);  // Sunday 28 January
            Assert.True(before.OutOfMonth);
            Assert.Equal(1, before.Month);
            Assert.Equal(28, before.Day);
            // Cell 2·7 + 1 = 15, minus StartIndex 4, plus 1, gives day 12.
            var holiday = cal.GetMonthDay(1, 2);  // Monday 12 February
            Assert.Equal(12, holiday.Day);
            Assert.True(holiday.IsHoliday);
            // Cell 4·7 + 6 = 34 gives day 34 - 4 + 1 = 31, which is past 29, so it shows 2 March.
            var after = cal.GetMonthDay(6, 4);  // Saturday 2 March
            Assert.True(after.OutOfMonth);
            Assert.Equal(3, after.Month);
            Assert.Equal(2, after.Day);
        }

        [Theory]
        // All steps 0: a plain polygon with one corner per tooth.
        [InlineData(6, 0, 0, 0, 0, 6)]
        // Default steps 0,1,0,1: two points per tooth.
        [InlineData(50, 0, 1, 0, 1, 100)]
        // Non-zero outer and inner steps add a corner each: four points per tooth.
        [InlineData(8, 1, 1, 1, 1, 32)]
        [InlineData(10, 2, 1, 0, 1, 30)]
        public void GearOutlineHasTheExpectedPointCount(int teeth, int outer, int outToIn, int inner, int inToOut, int expected)
        {
            // Radius 1000 and teeth size 100 put every point at distance 1000 or 1100 from the
            // centre; the loop below allows 1.5 for integer rounding.
            var gear = new GearParameter
            {
                Radius = 1000, TeethSize = 100, NumOfTeeth = teeth,
                OuterStep = outer, OutToInStep = outToIn, InnerStep = inner, InToOutStep = inToOut,
                ScaleX = 1.0, ScaleY = 1.0,
            };
            var pts = gear.GetPolygon(new Point(5000, 5000));

            // For example, 10 teeth with steps 2,1,0,1 give 3 points per tooth, and 10 × 3 = 30.
            Assert.Equal(expected, pts.Length);
            // Every point lies on the radius circle or on the radius + teeth circle.
            foreach (var p in pts)
            {
                double d = Math.Sqrt((p.X - 5000.0) * (p.X - 5000.0) + (p.Y - 5000.0) * (p.Y - 5000.0));
                // The distance becomes the failure message, so a stray point shows how far off it
                // is.
                Assert.True(Math.Abs(d - 1000) < 1.5 || Math.Abs(d - 1100) < 1.5, d.ToString());
            }
        }

        [Theory]
        // A five-pointed star is one closed path through all tops.
        [InlineData(5, 2, new[] { 5 })]
        // Six tops in steps of two give two triangles.
        [InlineData(6, 2, new[] { 3, 3 })]
        // Step one is the plain polygon.
        [InlineData(8, 1, new[] { 8 })]
        public void StarOutlineHasTheExpectedPointCounts(int tops, int step, int[] expected)
        {
            // Scales of 1 keep every top on the circle of radius 1000.
            var star = new StarPolygonParameter { Radius = 1000, NumOfTops = tops, NextTopStep = step, ScaleX = 1.0, ScaleY = 1.0 };
            var polys = star.GetPolygon(new Point(0, 0));

            Assert.Equal(expected, polys.Select(p => p.Length).ToArray());
            // The distinct point count must equal the top count, so each top appears once: the two
            // triangles from six tops share no point.
            Assert.Equal(tops, polys.SelectMany(p => p).Distinct().Count());
            // The first top is straight above the centre.
            Assert.Equal(new Point(0, -1000), polys[0][0]);
        }

        [Theory]
        // A 1000 long segment with distance 100 holds 10 waves of two points, plus both ends.
        [InlineData(BeldaviaShapeConst.SpecialLineTypes.Wave, 22)]
        [InlineData(BeldaviaShapeConst.SpecialLineTypes.Pulse, 22)]
        [InlineData(BeldaviaShapeConst.SpecialLineTypes.Cross, 22)]
        // The last (here the only) coil segment: sp, lead-in, 8 loops of six, the tail pair, ep.
        [InlineData(BeldaviaShapeConst.SpecialLineTypes.Coil, 53)]
        public void SpecialLineOutlineHasTheExpectedPointCount(BeldaviaShapeConst.SpecialLineTypes type, int expected)
        {
            var prm = new SpecialLineParameter { SpecialLineType = type, Width = 50, Distance = 100 };
            var line = new[] { new Point(0, 0), new Point(1000, 0) };

            List<List<Point>> tops;
            switch (type)
            {
                case BeldaviaShapeConst.SpecialLineTypes.Coil: tops = prm.GetCoilTops(line); break;
                case BeldaviaShapeConst.SpecialLineTypes.Pulse: tops = prm.GetPulseTops(line); break;
                case BeldaviaShapeConst.SpecialLineTypes.Cross: tops = prm.GetCrossTops(line); break;
                default: tops = prm.GetWaveTops(line); break;
            }

            // One input segment yields one point list.
            Assert.Single(tops);
            // Coil: sp 1 + lead-in 1 + 8 loops × 6 + tail pair 2 + ep 1 = 53.
            Assert.Equal(expected, tops[0].Count);
            // Each list starts and ends exactly at its segment's ends, so consecutive segments
            // join.
            Assert.Equal(line[0], tops[0].First());
            Assert.Equal(line[1], tops[0].Last());
        }

        [Fact]
        public void SpecialLineOutlineHasOneListPerSegmentAndShortSegmentsStayStraight()
        {
            var prm = new SpecialLineParameter { SpecialLineType = BeldaviaShapeConst.SpecialLineTypes.Coil, Width = 50, Distance = 100 };
            // Two segments: 1000 long, then 250, which is under three distances of 100.
            var tops = prm.GetCoilTops(new[] { new Point(0, 0), new Point(1000, 0), new Point(1000, 250) });

            // One list per segment; the first counts 1 + 1 + 9 × 6 + 5 + 1 = 62 points.
            Assert.Equal(2, tops.Count);
            // A coil that is not the last segment: sp, lead-in, 9 loops of six, the closing five, ep.
            Assert.Equal(62, tops[0].Count);
            // Shorter than three distances: a straight line.
            Assert.Equal(new List<Point> { new Point(1000, 0), new Point(1000, 250) }, tops[1]);

            // Spacing 0, as a new parameter has it: every kind draws each segment straight.
            var plain = new SpecialLineParameter { Width = 50 };
            // Each segment must come back as just its two ends, [p0, p1] and [p1, p2], sharing p1.
            var pts = new[] { new Point(0, 0), new Point(1000, 0), new Point(1000, 1000) };
            foreach (var lines in new[] { plain.GetWaveTops(pts), plain.GetCoilTops(pts), plain.GetPulseTops(pts), plain.GetCrossTops(pts) })
                Assert.Equal(new[] { new List<Point> { pts[0], pts[1] }, new List<Point> { pts[1], pts[2] } }, lines);
        }

        // Needs the polygon template (polygon.shp) among the embedded resources: ToShapePolygon
        // starts from ShapePolygon.CreateShape().
        [Fact]
        public void ConvertedStarIsAPolygonThroughTheStarPoints()
        {
            // Starts from the seven-top curved star that MakeKind builds and switches it to a
            // straight five-pointed star.
            var star = (ShapeStarPolygon)MakeKind("star");
            var edge = (BeldaviaEdgeStarPolygon)star.GetMainEdge();
            edge.StarPolygonParam.IsCurve = false;
            edge.StarPolygonParam.NumOfTops = 5;
            edge.StarPolygonParam.NextTopStep = 2;
            edge.GdiPenParam.Width = 33;
            // The centre vertex position within the shape, so the expected points lie where the
            // star is drawn.
            var cp = star.Vertexes.GetByID("CP").GetPos(star);

            List<ShapeBase> result = ShapeStarPolygonConverter.ToShapePolygon(star);

            // Exactly one shape results, and it is a polygon.
            var poly = Assert.IsType<ShapePolygon>(Assert.Single(result));
            var polyEdge = Assert.IsType<VEEdgePolygon>(poly.GetMainEdge());
            // The first polygon of the star, which for five tops in steps of two is the only one.
            var expected = edge.StarPolygonParam.GetPolygon(cp)[0];
            Assert.Equal(expected, poly.GetVertexPointByEdge(polyEdge));
            // The pen width set on the star edge must carry over to the polygon edge.
            Assert.Equal(33, polyEdge.GdiPenParam.Width);
        }
    }
}
