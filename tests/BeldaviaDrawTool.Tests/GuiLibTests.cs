/*
 * Tests four GUI-library pieces by building them directly and checking what they expose. A
 * property sheet's validate-then-apply order is recorded in a log. Form and tool-bar settings are
 * written to bytes, read back and applied to fresh controls. The ruler's step choice and snapping
 * are checked across zoom levels, and the scroll-bar decorator's layout rectangles are computed
 * for a 300 by 200 host.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WelmeRex.DrawUtil.LogicalScalings;
using WelmeRex.GuiLib.PropertySheets;
using WelmeRex.GuiLib.Rulers;
using WelmeRex.GuiUtil.ControlTools;
using WelmeRex.GuiUtil.ScrollDecorators;
using Xunit;

namespace BeldaviaDrawTool.Tests
{
    public class GuiLibTests
    {
        [Fact]
        public void PropertySheet_ValidatesAllPages_ThenAppliesPages_ThenSheet_AndStopsOnFailedValid()
        {
            var log = new List<string>();
            bool secondValid = true;
            using (var sheet = new TPropertySheet<List<string>>(log))
            {
                var pg1 = new TPropertyPage<List<string>, string, UserControl>("p1", new UserControl(), "一");
                var pg2 = new TPropertyPage<List<string>, string, UserControl>("p2", new UserControl(), "二");
                // The s argument the handlers receive is the list given to the sheet, so every
                // validator and Apply call appends to log, and the entries' order is the order of
                // the calls.
                pg1.ValidFunc = (s, p, ui, msgs) => { s.Add("valid " + p); return true; };
                pg2.ValidFunc = (s, p, ui, msgs) =>
                {
                    s.Add("valid " + p);
                    // A failing page puts its message in msgs, and the test expects it to come out
                    // in the list passed to ApplyPages.
                    if (!secondValid) msgs.Add("入力エラー");
                    return secondValid;
                };
                pg1.Apply += (s, p, ui) => s.Add("apply " + p);
                pg2.Apply += (s, p, ui) => s.Add("apply " + p);
                sheet.Apply += (s, sh) => s.Add("sheet");
                sheet.AddPage(pg1);
                sheet.AddPage(pg2);

                var messages = new List<string>();
                Assert.True(sheet.ApplyPages(messages));
                // Every page is validated before any page is applied, pages are applied in AddPage
                // order, and the sheet's own Apply runs last.
                Assert.Equal(new[] { "valid p1", "valid p2", "apply p1", "apply p2", "sheet" }, log);
                Assert.Empty(messages);

                // Apply can be pressed again.
                log.Clear();
                Assert.True(sheet.ApplyPages(messages));
                Assert.Equal(new[] { "valid p1", "valid p2", "apply p1", "apply p2", "sheet" }, log);

                log.Clear();
                secondValid = false;
                Assert.False(sheet.ApplyPages(messages));
                // With p2 invalid, ApplyPages returns false and no Apply runs at all, not even
                // p1's, although p1 validated.
                Assert.Equal(new[] { "valid p1", "valid p2" }, log);
                Assert.Equal(new[] { "入力エラー" }, messages);
            }
        }

        [Fact]
        public void FormAndToolBarSettings_SurviveFileWriterThenFileRead()
        {
            var formSetting = new FormSetting();
            var barSetting = new ToolBarSetting();
            using (var f = new Form { StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(30, 40, 320, 240) })
            using (var c = new ToolStripContainer())
            using (var ts = new ToolStrip())
            {
                // The strip is docked in the left panel, so Left is the side ToolBarSetting
                // stores.
                c.LeftToolStripPanel.Join(ts);
                formSetting.SetFrom(f);
                barSetting.SetFrom(ts);
            }

            byte[] written;
            using (var ms = new MemoryStream())
            using (var bw = new BinaryWriter(ms))
            {
                // Both settings go into one stream back to back, so each reader must stop exactly
                // where its writer stopped for the next one to read correctly.
                formSetting.FileWriter(bw);
                barSetting.FileWriter(bw);
                bw.Flush();
                written = ms.ToArray();
            }

            var formRead = new FormSetting();
            var barRead = new ToolBarSetting();
            using (var br = new BinaryReader(new MemoryStream(written)))
            {
                formRead.FileRead(br);
                barRead.FileRead(br);
                // The two reads together consume every byte, no more and no fewer.
                Assert.Equal(written.Length, br.BaseStream.Position);
            }

            // Written again, the settings read back give the same bytes.
            using (var ms = new MemoryStream())
            using (var bw = new BinaryWriter(ms))
            {
                formRead.FileWriter(bw);
                barRead.FileWriter(bw);
                bw.Flush();
                // Writing the read-back settings gives identical bytes, so the read neither drops
                // nor defaults any field.
                Assert.Equal(written, ms.ToArray());
            }

            using (var f2 = new Form())
            using (var c2 = new ToolStripContainer())
            using (var ts2 = new ToolStrip())
            {
                // ts2 starts in the top panel, so finding it in the left panel afterwards shows
                // SetDockTo moved it to the stored side.
                c2.TopToolStripPanel.Join(ts2);
                formRead.SetTo(f2);
                barRead.SetDockTo(ts2, c2);
                Assert.Equal(new Rectangle(30, 40, 320, 240), f2.Bounds);
                Assert.Same(c2.LeftToolStripPanel, ts2.Parent);
            }
        }

        [Fact]
        public void RulerScale_StepsAndSnappingFollowTheZoom()
        {
            // HM is the logical unit, and the logical area is 29700 by 21000 units.
            var lus = new LogicalUnitScaling4Contorl(LogicalUnitScalingBase.LogicalUnit.HM, new Rectangle(0, 0, 29700, 21000));
            var rs = new RulerScale();

            int previousSub = int.MaxValue;
            // Per the assertion message, a higher ScalingIndex means a closer zoom, so each pass
            // must give a smaller SubStep than the one before.
            foreach (int index in new[] { 0, 3, 6, 9, 12 })
            {
                lus.ScalingIndex = index;
                rs.RecalcStep(lus);
                Assert.True(rs.SubStep < previousSub, "zooming in gives a finer step");
                Assert.Equal(0, rs.MainStep % rs.SubStep);
                // Converted to device pixels, a sub step is at least MinSubStepPixel less one
                // pixel, a main step at least MinMainStepPixel less one; the one pixel allows for
                // rounding.
                Assert.True(lus.LP2DPVec(new Point(rs.SubStep, 0)).X >= RulerScale.MinSubStepPixel - 1);
                Assert.True(lus.LP2DPVec(new Point(rs.MainStep, 0)).X >= RulerScale.MinMainStepPixel - 1);
                previousSub = rs.SubStep;
            }

            lus.ScalingIndex = 6;
            rs.RecalcStep(lus);
            int s = rs.SubStep;
            // MouseMoveTrim rounds to the nearest multiple of SubStep, with negatives mirrored. If
            // s were 100: 349 gives 300, 351 gives 400, -349 gives -300, -351 gives -400.
            Assert.Equal(3 * s, rs.MouseMoveTrim(3 * s + s / 2 - 1));
            Assert.Equal(4 * s, rs.MouseMoveTrim(3 * s + s / 2 + 1));
            Assert.Equal(-3 * s, rs.MouseMoveTrim(-3 * s - s / 2 + 1));
            Assert.Equal(-4 * s, rs.MouseMoveTrim(-3 * s - s / 2 - 1));
            Assert.Equal(0, rs.MouseMoveTrim(0));

            // Zoomed in, the same point snaps to the nearer line of the finer grid.
            int coarse = rs.MouseMoveTrim(1234);
            lus.ScalingIndex = 12;
            rs.RecalcStep(lus);
            int fine = rs.MouseMoveTrim(1234);
            Assert.Equal(0, fine % rs.SubStep);
            Assert.True(Math.Abs(fine - 1234) <= rs.SubStep / 2);
            Assert.True(Math.Abs(fine - 1234) < Math.Abs(coarse - 1234));
        }

        [Fact]
        public void ScrollBarDecorator_LaysOutMainRectWithAndWithoutScrollBars()
        {
            // The top control is 16 high and the left one 16 wide, so the main rectangle starts at
            // (16, 16) and spans 300-16 by 200-16, that is 284 by 184.
            using (var host = new Control { Size = new Size(300, 200) })
            {
                var top = new Control { Size = new Size(50, 16) };
                var left = new Control { Size = new Size(16, 50) };
                var dec = new ScrollBarDecorator(host);
                Assert.True(dec.SetDecoratorControls(top, left));
                Assert.Same(host, dec.VScroll.Parent);
                Assert.Same(host, dec.HScroll.Parent);
                // The scroll-bar sizes are read from the controls rather than assumed, so the
                // expected rectangles hold for any bar size.
                int vw = dec.VScroll.Width;
                int hh = dec.HScroll.Height;

                Assert.Equal(new Rectangle(16, 16, 284, 184), dec.TestCalcMainRect(host.ClientSize, false, false));
                // The two flags stand for a vertical and a horizontal bar being shown; each bar
                // takes its width or height off the main rectangle.
                Assert.Equal(new Rectangle(16, 16, 284 - vw, 184 - hh), dec.TestCalcMainRect(host.ClientSize, true, true));

                dec.RightParam.CtrlVisible = false;
                dec.BottomParam.CtrlVisible = false;
                dec.RecalcLayout(host.ClientRectangle);
                // With both bars hidden, no space is reserved for them.
                Assert.Equal(new Rectangle(16, 16, 284, 184), dec.MainRect);
                Assert.Equal(new Rectangle(16, 0, 284, 16), top.Bounds);
                Assert.Equal(new Rectangle(0, 16, 16, 184), left.Bounds);

                dec.RightParam.CtrlVisible = true;
                dec.BottomParam.CtrlVisible = true;
                dec.RecalcLayout(host.ClientRectangle);
                Assert.Equal(new Rectangle(16, 16, 284 - vw, 184 - hh), dec.MainRect);
                // The vertical bar runs down the right edge only as far as the horizontal bar,
                // which stops short of it, so the bottom-right corner of vw by hh is left
                // uncovered.
                Assert.Equal(new Rectangle(300 - vw, 16, vw, 184 - hh), dec.VScroll.Bounds);
                Assert.Equal(new Rectangle(16, 200 - hh, 284 - vw, hh), dec.HScroll.Bounds);
                // The top control narrows with the main rectangle when the vertical bar is shown.
                Assert.Equal(new Rectangle(16, 0, 284 - vw, 16), top.Bounds);
            }
        }
    }
}
