/*
 * Exercises the drawing utility library directly, without a form. A logical-unit scaling is
 * checked for round trips between logical and device coordinates over several zoom steps. Page,
 * fill, gravity and string-format parameters are written to one stream and read back in the same
 * order. A grid view's trim snapping is checked before and after zooming, and hand-built EMF
 * header records of each standard length are parsed. Each test builds its own objects, so no state
 * is shared between them.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using WelmeRex.DrawUtil.DrawFW;
using WelmeRex.DrawUtil.DrawParameters;
using WelmeRex.DrawUtil.GdiUtils;
using WelmeRex.DrawUtil.LogicalScalings;
using WelmeRex.DrawUtil.MetafileTools;
using WelmeRex.DrawUtil.PageSettings;
using WelmeRex.GuiLib.DrawingGrids;
using Xunit;

namespace BeldaviaDrawTool.Tests
{
    public class DrawUtilTests
    {
        [Fact]
        public void LogicalDeviceConversion_RoundTripsAtSeveralZoomSteps()
        {
            // The scaling uses the HM unit over an A4 landscape page at the origin, and Position
            // is then moved off the origin so that any point where the scroll offset is lost shows
            // up as a mismatch.
            var lus = new LogicalUnitScaling4Contorl(LogicalUnitScalingBase.LogicalUnit.HM,
                new Rectangle(Point.Empty, LogicalUnitScalingBase.PageSizeHM_A4L));
            lus.Position = new Point(-1500, 700);

            // Starting at zero lets the first index pass the growth check at the end of the loop.
            int previousPageWidth = 0;
            // The indices rise, so each step must give a larger on-screen page than the one
            // before.
            foreach (int index in new[] { 0, 3, 6, 9, 12 })
            {
                lus.ScalingIndex = index;

                var dp = new Point(123, 456);
                // A device point must come back exactly, because the pixel maps to a logical point
                // that maps back into that same pixel.
                Assert.Equal(dp, lus.LP2DP(lus.DP2LP(dp)));
                var rcDP = new Rectangle(10, 20, 300, 200);
                Assert.Equal(rcDP, lus.LP2DP(lus.DP2LP(rcDP)));

                // One pixel is the finest a logical point can come back through the device.
                var lp = new Point(12345, -6789);
                var back = lus.DP2LP(lus.LP2DP(lp));
                // The tolerance is the logical length of one pixel at the current index, so it
                // narrows as the zoom rises.
                int tol = lus.DP2LPVec(1);
                Assert.InRange(back.X - lp.X, -tol, tol);
                Assert.InRange(back.Y - lp.Y, -tol, tol);

                // The scroll position is the device origin, and vectors ignore it.
                Assert.Equal(Point.Empty, lus.LP2DP(lus.Position));
                // Converting Position plus a 5000 offset as a point must equal converting the bare
                // 5000 as a vector, because Position maps to device zero.
                Assert.Equal(lus.LP2DP(new Point(lus.Position.X + 5000, lus.Position.Y)), lus.LP2DPVec(new Point(5000, 0)));

                // The paint matrix maps logical points where LP2DP does.
                using (var bmp = new Bitmap(1, 1))
                {
                    // Pins the resolution so that the Graphics handed to MakePaintMatrix has a
                    // known DPI.
                    bmp.SetResolution(96f, 96f);
                    using (var g = Graphics.FromImage(bmp))
                    using (var m = lus.MakePaintMatrix(g))
                    {
                        var pts = new[] { new PointF(lp.X, lp.Y) };
                        m.TransformPoints(pts);
                        var expect = lus.LP2DP(lp);
                        // The matrix yields floats while LP2DP returns an integer Point, so up to
                        // one pixel of difference is allowed.
                        Assert.InRange(pts[0].X - expect.X, -1f, 1f);
                        Assert.InRange(pts[0].Y - expect.Y, -1f, 1f);
                    }
                }

                // Zooming in makes the page bigger on screen.
                Assert.True(lus.PageSizeDP.Width > previousPageWidth);
                previousPageWidth = lus.PageSizeDP.Width;
            }

            // The view steps the index without bounds; the scaling clamps it.
            lus.ScalingIndex = int.MaxValue;
            int max = lus.ScalingIndex;
            lus.ScalingIndex++;
            Assert.Equal(max, lus.ScalingIndex);
        }

        [Fact]
        public void PageFillGravityAndStringFormat_SurviveWriteThenReadCreate()
        {
            var pss = new PageSizeSetting();
            // The false argument keeps the paper in portrait, which the read-back checks through
            // Landscape and PageRect.
            pss.SetPaper(new Size(25700, 36400), false);
            pss.SetMargin(new Margins(1000, 1200, 800, 1500));
            // The frame is off and the fill is on, as the read-back asserts.
            var fill = new FillParameter(false, true) { PolygonFillMode = FillMode.Winding };
            var grav = new DrawGravityParameter { UseGravity = true };
            var sfp = new StringFormatParameter
            {
                Alignment = StringFormatParameter.Alignments.Far,
                LineAlignment = StringFormatParameter.Alignments.Justify,
                Trim = StringFormatParameter.Trimmings.EllipsisWord,
                IsSwapVerticalAlignment = true,
            };
            sfp.Vertically = true;
            sfp.IsNoClip = true;

            using (var ms = new MemoryStream())
            {
                // leaveOpen is true, so disposing the writer flushes it but keeps the stream for
                // the reader.
                using (var w = new BinaryWriter(ms, System.Text.Encoding.UTF8, true))
                {
                    pss.Write(w);
                    fill.Write(w);
                    grav.Write(w);
                    sfp.Write(w);
                }
                ms.Position = 0;
                using (var r = new BinaryReader(ms))
                {
                    // Each ReadCreate consumes from the current position, so the reads must follow
                    // the order of the writes.
                    var pss2 = PageSizeSetting.ReadCreate(r);
                    var fill2 = FillParameter.ReadCreate(r);
                    var grav2 = DrawGravityParameter.ReadCreate(r);
                    var sfp2 = StringFormatParameter.ReadCreate(r);
                    // Position equal to Length shows that the readers took exactly the bytes the
                    // writers produced.
                    Assert.Equal(ms.Length, ms.Position);

                    Assert.Equal(pss, pss2);
                    // A default setting must compare unequal, so Equals cannot be passing just
                    // because it ignores the contents.
                    Assert.NotEqual(new PageSizeSetting(), pss2);
                    Assert.Equal(new Rectangle(0, 0, 25700, 36400), pss2.PageRect);
                    Assert.False(pss2.Landscape);
                    Assert.Equal(new Margins(1000, 1200, 800, 1500), pss2.Margin);

                    Assert.Equal(fill, fill2);
                    Assert.False(fill2.IsDrawFlagFrame);
                    Assert.True(fill2.IsDrawFlagFill);
                    Assert.Equal(FillMode.Winding, fill2.PolygonFillMode);

                    Assert.Equal(grav, grav2);
                    Assert.True(grav2.UseGravity);

                    Assert.Equal(sfp, sfp2);
                    Assert.Equal(StringFormatParameter.Alignments.Far, sfp2.Alignment);
                    Assert.Equal(StringFormatParameter.Trimmings.EllipsisWord, sfp2.Trim);
                    Assert.True(sfp2.Vertically);
                    Assert.True(sfp2.IsNoClip);
                    Assert.False(sfp2.IsNoWrap);
                    // CreateGdiObject returns a StringFormat, which is disposed here.
                    using (var sf = sfp2.CreateGdiObject())
                    {
                        // Vertical text with swapped alignments: the horizontal Far goes to LineAlignment.
                        Assert.Equal(StringAlignment.Far, sf.LineAlignment);
                        Assert.Equal(StringTrimming.EllipsisWord, sf.Trimming);
                        Assert.True((sf.FormatFlags & StringFormatFlags.DirectionVertical) != 0);
                    }
                }
            }
        }

        [Fact]
        public void DrawingGridControl_TrimPositionSnapsToTheGridAtEachZoom()
        {
            using (var view = new DrawingGridView())
            {
                ITrimPos trim = view.DrawingControl;
                var src = new Point(1234, -567);
                for (int i = 0; i < 3; i++)
                {
                    // The sub-steps are read again on each pass because ZoomIn runs at the end of
                    // the previous pass.
                    int sh = view.DrawingControl.RefRsH.SubStep;
                    int sv = view.DrawingControl.RefRsV.SubStep;
                    var p = trim.TrimPosition(src);
                    Assert.Equal(0, p.X % sh);
                    Assert.Equal(0, p.Y % sv);
                    // Snapping goes to the nearest grid point; for example, with a sub-step of
                    // 100, X 1234 becomes 1200, an offset of 34, which is within 50.
                    Assert.InRange(Math.Abs(p.X - src.X), 0, sh / 2);
                    Assert.InRange(Math.Abs(p.Y - src.Y), 0, sv / 2);
                    view.ZoomIn();
                }

                // With trim disabled, the point is returned unchanged.
                view.DrawingControl.EnableTrim = false;
                Assert.Equal(src, trim.TrimPosition(src));
            }
        }

        [Fact]
        public void EmfHeader_ReadsEachStandardLengthAndItsExtensions()
        {
            // EMR_HEADER records of 88 (no extension), 100 (pixel format) and 108 bytes (and micrometres).
            foreach (int size in new[] { 88, 100, 108 })
            {
                // Builds a header record: type 1, size, bounds, frame, then four header fields,
                // followed by zero padding and an end-of-file record.
                var ms = new MemoryStream();
                var w = new BinaryWriter(ms);
                w.Write(1); w.Write(size);
                foreach (int v in new[] { 0, 0, 99, 49, 0, 0, 2000, 1000 }) w.Write(v);  // bounds, frame
                // The total byte count is the header size plus the 20-byte end record, and there
                // are two records.
                w.Write(0x464D4520u); w.Write(0x10000u); w.Write((uint)size + 20); w.Write(2u);
                // So far 14 four-byte values (56 bytes) are written; the zeros pad the record to
                // its declared size.
                w.Write(new byte[size - 56]);
                // For 108 bytes, the last eight header bytes hold the micrometre width and height;
                // writing them leaves the position at 108, where the end record starts.
                if (size == 108) { ms.Position = size - 8; w.Write(500000); w.Write(250000); }
                // The end record is 20 bytes: the type and size, then 12 bytes.
                w.Write(14); w.Write(20); w.Write(new byte[12]);  // EMR_EOF

                var emf = new EmfData();
                emf.Create(ms.ToArray());
                Assert.NotNull(emf.Header);
                Assert.Equal(new Rectangle(0, 0, 2000, 1000), emf.Header.Frame);
                Assert.Equal(size == 108 ? new Size(500000, 250000) : Size.Empty, emf.Header.Micrometers);
                // A frame 2000 wide and 1000 high fitted to 1000 by 500 scales both axes by 0.5,
                // with no offset.
                using (var m = emf.MakeMatrix(new Size(1000, 500)))
                    Assert.Equal(new float[] { 0.5f, 0, 0, 0.5f, 0, 0 }, m.Elements);
            }
        }
    }
}
