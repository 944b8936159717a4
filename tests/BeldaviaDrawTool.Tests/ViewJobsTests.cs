/*
 * Drives MainForm's View, Tools and Help jobs through the JobDriver test form: menu items and
 * toolbar buttons are found by name, keys go through PressKey, and modal dialogs are answered by
 * Answer handlers that find controls with All, set them and press buttons by caption. Each test
 * then reads the result back from the view, the environment data, the model's shapes or the menu
 * items, and several check that Undo reverts what a dialog did. Pixel checks render into bitmaps
 * and count colors with Count and Red.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PdfSharp.Drawing;
using PdfSharp.Pdf.IO;
using WelmeRex.Beldavia.BeldaviaDrawTool;
using WelmeRex.Beldavia.BeldaviaShapes;
using WelmeRex.Beldavia.SolriTia;
using WelmeRex.DrawUtil.DrawFW;
using WelmeRex.GuiLib.PdfPageSelect;
using WelmeRex.ShapeLib.VEShapes;
using Xunit;
using static BeldaviaDrawTool.Tests.JobDriver;

namespace BeldaviaDrawTool.Tests
{
    // The View, Tools and Help menu jobs, started from MainForm's menus, toolbar, keys and wheel, with their dialogs answered as a user would.
    public class ViewJobsTests
    {
        /// <summary>
        /// Exposes the form's protected environment data and the view's current zoom step.
        /// </summary>
        class TestForm : JobDriver
        {
            public EnvironmentData Env => env_data;
            public int Zoom => view.LogicalUnit.ScalingIndex;
        }

        /// <summary>
        /// Makes a text rectangle whose displayed text is s, set through its main edge's text
        /// parameters.
        /// </summary>
        static ShapeTextRect Text(string s)
        {
            var t = ShapeTextRect.CreateShape();
            ((ITextParamHolder)t.GetMainEdge()).TextParam.DispText = s;
            return t;
        }

        /// <summary>
        /// Reads the displayed text of the shape with this uid from the model, so tests see what a
        /// dialog wrote.
        /// </summary>
        static string TextOf(TestForm f, string uid) => ((ITextParamHolder)((ShapeBase)f.Model.DocShapes.Dic[uid]).GetMainEdge()).TextParam.DispText;

        /// <summary>
        /// Counts the pixels of b that satisfy p, scanning every row and column with GetPixel.
        /// </summary>
        static int Count(Bitmap b, Func<Color, bool> p)
        {
            int n = 0;
            for (int y = 0; y < b.Height; y++) for (int x = 0; x < b.Width; x++) if (p(b.GetPixel(x, y))) n++;
            return n;
        }

        /// <summary>
        /// Strong red with little green or blue, as drawn from the test PDF's red rectangle.
        /// </summary>
        static bool Red(Color c) => c.R > 200 && c.G < 60 && c.B < 60;

        [Fact]
        public void ZoomFromMenuToolbarAndKeys()
        {
            using (var f = new TestForm())
            {
                // Menu, toolbar button and keys must each move the zoom step by exactly one, in or
                // out.
                int z = f.Zoom;
                f.RunMenu("menuViewZoomIn");
                Assert.Equal(z + 1, f.Zoom);
                f.Item<ToolStripButton>("toolViewZoomIn").PerformClick();
                Assert.Equal(z + 2, f.Zoom);
                f.Item<ToolStripButton>("toolViewZoomOut").PerformClick();
                // One toolbar and one menu zoom-out cancel the two zoom-ins, returning to the
                // start.
                f.RunMenu("menuViewZoomOut");
                Assert.Equal(z, f.Zoom);
                Assert.True(f.PressKey(Keys.Control | Keys.I));
                Assert.Equal(z + 1, f.Zoom);
                Assert.True(f.PressKey(Keys.Control | Keys.U));
                Assert.Equal(z, f.Zoom);
            }
        }

        [Fact]
        public void WheelDoesWhatTheEnvironmentSettingsSay()
        {
            using (var f = new TestForm())
            {
                f.View.DrawView.ZoomIn();
                f.View.DrawView.ZoomIn();
                int z = f.Zoom;
                // A wheel delta of -120 is one notch down, 120 one notch up.
                var down = new MouseEventArgs(MouseButtons.None, 0, 50, 50, -120);
                var up = new MouseEventArgs(MouseButtons.None, 0, 50, 50, 120);

                // Vertical scrolling: a notch down raises the view position's Y and leaves X
                // alone.
                f.Env.WheelOp = EnvironmentData.MouseWheelOperations.VScroll;
                Point p = f.View.LogicalUnit.Position;
                f.DrawGrid_MouseWheel(null, down);
                Assert.True(f.View.LogicalUnit.Position.Y > p.Y);
                Assert.Equal(p.X, f.View.LogicalUnit.Position.X);

                f.Env.WheelOp = EnvironmentData.MouseWheelOperations.HScroll;
                // Reverse is set here and stays on into the zoom case below; under it a notch up
                // moves the horizontal position forward with Y unchanged.
                f.Env.WheelOpReverse = true;
                p = f.View.LogicalUnit.Position;
                f.DrawGrid_MouseWheel(null, up);
                Assert.True(f.View.LogicalUnit.Position.X > p.X);
                Assert.Equal(p.Y, f.View.LogicalUnit.Position.Y);

                // Reverse is still on, so a notch down zooms in one step; after reverse is cleared
                // the same notch zooms back out.
                f.Env.WheelOp = EnvironmentData.MouseWheelOperations.Zoom;
                f.DrawGrid_MouseWheel(null, down);
                Assert.Equal(z + 1, f.Zoom);
                f.Env.WheelOpReverse = false;
                f.DrawGrid_MouseWheel(null, down);
                Assert.Equal(z, f.Zoom);

                // Nothing mode must change neither zoom nor position.
                f.Env.WheelOp = EnvironmentData.MouseWheelOperations.Nothing;
                p = f.View.LogicalUnit.Position;
                f.DrawGrid_MouseWheel(null, down);
                Assert.Equal(z, f.Zoom);
                Assert.Equal(p, f.View.LogicalUnit.Position);
            }
        }

        [Fact]
        public void GridSnappingTurnsOffAndOnFromMenuAndToolbar()
        {
            using (var f = new TestForm())
            {
                var ctrl = f.View.DrawCtrl;
                // An off-grid point: while snapping is on, TrimPosition moves it to the grid, so
                // it differs from p.
                var p = new Point(1234, 5678);
                Assert.NotEqual(p, ctrl.TrimPosition(p));

                // The menu turns snapping off; TrimPosition then returns p unchanged and both the
                // menu and toolbar checks clear.
                f.RunMenu("menuViewGridPos");
                Assert.Equal(p, ctrl.TrimPosition(p));
                Assert.False(f.Item<ToolStripMenuItem>("menuViewGridPos").Checked);
                Assert.False(f.Item<ToolStripButton>("toolViewGridPos").Checked);

                // The toolbar button turns snapping back on and the menu check follows it.
                f.Item<ToolStripButton>("toolViewGridPos").PerformClick();
                Assert.NotEqual(p, ctrl.TrimPosition(p));
                Assert.True(f.Item<ToolStripMenuItem>("menuViewGridPos").Checked);
            }
        }

        [Fact]
        public void BothToolbarsHideAndShow()
        {
            using (var f = new TestForm())
            {
                // The form is shown because a control's Visible reads false while its parent form
                // is hidden.
                f.Show();
                var std = f.Item<ToolStrip>("toolStripStd");
                var tmpl = f.Item<ToolStrip>("toolStripTmpl");
                var menu = f.Item<ToolStripMenuItem>("menuViewToolbar");
                Assert.True(std.Visible && tmpl.Visible);

                f.RunMenu("menuViewToolbarStd");
                f.RunMenu("menuViewToolbarShape");
                Assert.False(std.Visible || tmpl.Visible);
                // The Checked states are read with the drop-down open, where a user would see
                // them.
                menu.ShowDropDown();
                Assert.False(f.Item<ToolStripMenuItem>("menuViewToolbarStd").Checked || f.Item<ToolStripMenuItem>("menuViewToolbarShape").Checked);
                menu.HideDropDown();

                // Each menu item toggles only its own strip.
                f.RunMenu("menuViewToolbarShape");
                Assert.True(tmpl.Visible && !std.Visible);
                f.RunMenu("menuViewToolbarStd");
                Assert.True(std.Visible);
            }
        }

        [Fact]
        public void CustomDataListEditsEveryShapesDataUndoably()
        {
            using (var f = new TestForm())
            {
                var r = ShapeRectangle.CreateShape();
                // Each shape carries one custom entry, so the dialog's grid should list two rows.
                r.CustomData = new SortedList<string, string> { { "色", "赤" } };
                var t = Text("a");
                t.CustomData = new SortedList<string, string> { { "作者", "山田" } };
                string ru = f.Controller.ShapeAdd(r), tu = f.Controller.ShapeAdd(t);

                // The handler returns false unless the grid holds exactly the two rows; column 1
                // is matched as the key and column 2 is edited as the value.
                using (Answer(d =>
                {
                    var rows = All(d).OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>().ToList();
                    if (rows.Count != 2) return false;
                    rows.Single(x => (string)x.Cells[1].Value == "色").Cells[2].Value = "青";
                    Press(d, "OK");
                    return true;
                })) f.RunMenu("menuViewCustomList");

                // Only the edited entry changes; the text shape's entry stays as it was, and one
                // Undo restores the old value.
                Assert.Equal("青", ((ShapeBase)f.Model.DocShapes.Dic[ru]).CustomData["色"]);
                Assert.Equal("山田", ((ShapeBase)f.Model.DocShapes.Dic[tu]).CustomData["作者"]);
                f.RunMenu("menuEditUndo");
                Assert.Equal("赤", ((ShapeBase)f.Model.DocShapes.Dic[ru]).CustomData["色"]);
            }
        }

        [Fact]
        public void ShapeTextListAppliesAgainAndAgain()
        {
            using (var f = new TestForm())
            {
                // Two text shapes and a rectangle; rows are matched by uid in column 0 and the
                // text is edited in column 2.
                string t1 = f.Controller.ShapeAdd(Text("一")), t2 = f.Controller.ShapeAdd(Text("二"));
                f.Controller.ShapeAdd(ShapeRectangle.CreateShape());
                string afterApply = null;

                using (Answer(d =>
                {
                    var rows = All(d).OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>().ToList();
                    rows.Single(x => (string)x.Cells[0].Value == t2).Cells[2].Value = "two";
                    // Apply writes the edited text into the model while the dialog stays open,
                    // which afterApply captures before OK.
                    Press(d, "適用");
                    afterApply = TextOf(f, t2);
                    rows.Single(x => (string)x.Cells[0].Value == t1).Cells[2].Value = "one";
                    Press(d, "OK");
                    return true;
                })) f.RunMenu("menuViewShapeTextList");

                Assert.Equal("two", afterApply);
                Assert.Equal(new[] { "one", "two" }, new[] { TextOf(f, t1), TextOf(f, t2) });
                // One Undo reverts only what OK applied, so Apply and OK are separate undo steps:
                // t1 goes back to 一 while t2 keeps two.
                f.Controller.Undo();
                Assert.Equal(new[] { "一", "two" }, new[] { TextOf(f, t1), TextOf(f, t2) });
            }
        }

        [Fact]
        public void EnvironmentSettingsReachTheView()
        {
            using (var f = new TestForm())
            {
                using (Answer(d =>
                {
                    var nums = All(d).OfType<NumericUpDown>().ToList();
                    // Per the assertions below, the first number box is the select margin and the
                    // second the vertex size.
                    nums[0].Value = 9;
                    nums[1].Value = 6;
                    var combos = All(d).OfType<ComboBox>().ToList();   // quality, text, wheel, Shift+wheel, Ctrl+wheel, modifier
                    // Wheel alone becomes 拡大縮小, read back as Zoom; Ctrl+wheel becomes なし, read
                    // back as Nothing; the modifier for selecting more shapes becomes Ctrl.
                    combos[2].SelectedItem = "拡大縮小";
                    combos[4].SelectedItem = "なし";
                    combos[5].SelectedItem = "Ctrl";
                    // The first check box is the wheel reverse flag.
                    All(d).OfType<CheckBox>().First().Checked = true;
                    Press(d, "OK");
                    return true;
                })) f.RunMenu("menuToolEnvironment");

                Assert.Equal(9, f.View.SelectMargin);
                Assert.Equal(6, f.View.VertexSize);
                Assert.Equal(EnvironmentData.MouseWheelOperations.Zoom, f.Env.WheelOp);
                Assert.True(f.Env.WheelOpReverse);
                // Shift+wheel was not touched in the dialog and must read HScroll.
                Assert.Equal(EnvironmentData.MouseWheelOperations.HScroll, f.Env.WheelOpShift);
                Assert.Equal(EnvironmentData.MouseWheelOperations.Nothing, f.Env.WheelOpCtrl);
                Assert.Equal(Keys.Control, f.Env.MoreSelectShapeModKey);
            }
        }

        [Fact]
        public void NewKeyFromKeySettingsWorks()
        {
            using (var f = new TestForm())
            {
                using (Answer(d =>
                {
                    var list = All(d).OfType<ListView>().Single();
                    // The list entry 拡大表示 is the one bound to menuViewZoomIn, per the assertion
                    // below.
                    list.Items.Cast<ListViewItem>().Single(i => i.Text == "拡大表示").Selected = true;
                    // The key box's KeyDown handler is invoked by reflection with Shift+F9, the
                    // way a typed key would reach it.
                    d.GetType().GetMethod("textBoxKey_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(d, new object[] { All(d).OfType<TextBox>().Single(), new KeyEventArgs(Keys.F9 | Keys.Shift) });
                    Press(d, "割り当て");
                    Press(d, "OK");
                    return true;
                })) f.RunMenu("menuToolKeySetting");

                Assert.Equal("Ctrl+I, Shift+F9", f.Item<ToolStripMenuItem>("menuViewZoomIn").ShortcutKeyDisplayString);
                int z = f.Zoom;
                // The new key zooms in like the old one.
                Assert.True(f.PressKey(Keys.F9 | Keys.Shift));
                Assert.Equal(z + 1, f.Zoom);
            }
        }

        [Fact]
        public void VersionDialogShowsTheAssemblyVersion()
        {
            string shown = null;
            using (var f = new TestForm())
            using (Answer(d =>
            {
                // Every label's text, joined with |, in the order All returns the labels.
                shown = string.Join("|", All(d).OfType<Label>().Select(l => l.Text));
                Press(d, "OK");
                return true;
            })) f.RunMenu("menuHelpVer");

            // The label texts are the tool's name and バージョン followed by MainForm's assembly
            // version.
            Assert.Equal("アイエスドローツール|バージョン " + typeof(MainForm).Assembly.GetName().Version, shown);
        }

        // The dialog lists both pages with previews, cuts page 2 out as a one-page PDF of its size, and the
        // PDF shape made from it shows the page through BeldaviaShapeDrawer, on the drawing and in print.
        [Fact]
        public void ImportPdfAddsTheChosenPageAsPdfShape()
        {
            // A unique temp file, deleted in finally, holding two pages: A4 with a blue rectangle
            // and 100 x 150 mm with a red one.
            string path = Path.Combine(Path.GetTempPath(), "viewjobs_" + Guid.NewGuid().ToString("N") + ".pdf");
            var doc = new PdfSharp.Pdf.PdfDocument();
            var p1 = doc.AddPage();
            p1.Width = XUnit.FromMillimeter(210);
            p1.Height = XUnit.FromMillimeter(297);
            using (var g = XGraphics.FromPdfPage(p1)) g.DrawRectangle(XBrushes.Blue, 50, 50, 300, 400);
            var p2 = doc.AddPage();
            p2.Width = XUnit.FromMillimeter(100);
            p2.Height = XUnit.FromMillimeter(150);
            using (var g = XGraphics.FromPdfPage(p2)) g.DrawRectangle(XBrushes.Red, 20, 20, 240, 380);
            doc.Save(path);
            try
            {
                var items = new List<string>();
                var previews = new List<Bitmap>();
                using (var f = new TestForm())
                {
                    // FileName(path) answers the file dialog first; the second handler then works
                    // the page dialog.
                    using (Answer(FileName(path), d =>
                    {
                        var combo = All(d).OfType<ComboBox>().Single();
                        // The preview is the panel docked to fill the dialog.
                        var panel = All(d).OfType<Panel>().Single(x => x.Dock == DockStyle.Fill);
                        foreach (var s in combo.Items) items.Add((string)s);
                        for (int i = 0; i < combo.Items.Count; i++)
                        {
                            combo.SelectedIndex = i;
                            // Each page is selected in turn and its preview painted into a bitmap
                            // the size of the panel by calling the paint handler by reflection.
                            var b = new Bitmap(panel.Width, panel.Height);
                            using (var g = Graphics.FromImage(b))
                            {
                                g.Clear(Color.White);
                                d.GetType().GetMethod("panelView_Paint", BindingFlags.NonPublic | BindingFlags.Instance)
                                    .Invoke(d, new object[] { panel, new PaintEventArgs(g, panel.ClientRectangle) });
                            }
                            previews.Add(b);
                        }
                        // Index 1 picks page 2, which 決定 confirms.
                        combo.SelectedIndex = 1;
                        Press(d, "決定");
                        return true;
                    })) f.RunMenu("menuToolImportPdf");

                    // Pages are listed as three-digit numbers from 001.
                    Assert.Equal(new[] { "001", "002" }, items);
                    // Page 1's preview must show blue and page 2's red, each over more than 100
                    // pixels.
                    Assert.True(Count(previews[0], c => c.B > 200 && c.R < 60) > 100);
                    Assert.True(Count(previews[1], Red) > 100);

                    var shp = Assert.IsType<ShapePdf>(Assert.Single(f.Model.DocShapes.Seq));
                    var edge = shp.GetEdgeMain();
                    // 100 x 150 mm in 0.01 mm units gives 10000 x 15000 between the start and end
                    // vertices.
                    Assert.Equal(new Size(10000, 15000), new Size(
                        shp.GetVertexEP().GetPos(shp).X - shp.GetVertexSP().GetPos(shp).X,
                        shp.GetVertexEP().GetPos(shp).Y - shp.GetVertexSP().GetPos(shp).Y));
                    // The shape's bytes are a PDF of only the chosen page at its 100 x 150 mm
                    // size, so its page number below is 0 rather than 1.
                    using (var one = PdfReader.Open(new MemoryStream(edge.PdfByteImage), PdfDocumentOpenMode.Import))
                    {
                        Assert.Equal(1, one.PageCount);
                        Assert.Equal(100, one.Pages[0].Width.Millimeter, 1);
                        Assert.Equal(150, one.Pages[0].Height.Millimeter, 1);
                    }
                    Assert.Equal(0, edge.PdfPageNo);

                    // The page drawn through BeldaviaShapeDrawer at 0.02 px per 0.01 mm (200 x 300 px), then through the print path.
                    Point sp = shp.GetVertexSP().GetPos(shp);
                    foreach (bool print in new[] { false, true })
                    {
                        using (var b = new Bitmap(200, 300))
                        using (var g = Graphics.FromImage(b))
                        {
                            g.Clear(Color.White);
                            // Scale and translate put the start vertex at the bitmap's corner:
                            // 10000 x 0.02 = 200 and 15000 x 0.02 = 300 px.
                            g.ScaleTransform(0.02f, 0.02f);
                            g.TranslateTransform(-sp.X, -sp.Y);
                            if (print) f.View.Print(g);
                            else using (var pool = new PoolGdis()) using (var dr = BeldaviaShapeDrawer.CreateDefault(g, pool, 1)) dr.Draw(shp);
                            // The red rectangle is 240 x 380 pt on a page of about 283 x 425 pt,
                            // roughly 76 percent, so about 45,400 of 60,000 pixels, well above the
                            // half threshold of 30,000.
                            Assert.True(Count(b, Red) > 200 * 300 / 2);
                        }
                    }
                }
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void ImportOfAFileThatIsNotAPdfGivesTheDialogsError()
        {
            string path = Path.Combine(Path.GetTempPath(), "viewjobs_" + Guid.NewGuid().ToString("N") + ".pdf");
            // Plain text under a .pdf name, which the import must reject.
            File.WriteAllText(path, "no pdf here");
            try
            {
                string title = null;
                using (var f = new TestForm())
                {
                    // The second form answered is the error message box: its caption is recorded
                    // and its single button clicked.
                    using (Answer(FileName(path), m =>
                    {
                        title = m.Text;
                        All(m).OfType<Button>().Single().PerformClick();
                        return true;
                    })) f.RunMenu("menuToolImportPdf");

                    Assert.Equal("error", title);
                    // After the error no shape is added and no page dialog stays open.
                    Assert.Empty(f.Model.DocShapes.Seq);
                    Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), x => x is PdfPageSelectDlg);
                }
            }
            finally { File.Delete(path); }
        }
    }
}
