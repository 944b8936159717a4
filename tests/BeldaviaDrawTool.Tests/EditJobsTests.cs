/*
 * Drives MainForm's Edit menu jobs through JobDriver and checks the model and the view afterwards.
 * The jobs covered are undo and redo, cut, copy and paste (including a bitmap and a clipboard held
 * by a foreign X client), Paste As, delete with locked shapes, z-order, property sheets, custom
 * data, polygon conversion, and metafile copy and save. Clipboard tests run their bodies on an STA
 * thread through Sta. A dialog is answered by wrapping the menu run in Answer(On<T>(...)), which
 * fills in the form and presses its buttons. Shapes are referred to by the uid strings that Add
 * returns, and Uids lists them in drawing order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using WelmeRex.Beldavia.BeldaviaDataUIs;
using WelmeRex.Beldavia.BeldaviaDrawTool;
using WelmeRex.Beldavia.BeldaviaShapes;
using WelmeRex.Beldavia.SolriTia;
using WelmeRex.GuiLib.GdiParamUIs;
using WelmeRex.DrawUtil.DrawParameters;
using WelmeRex.GuiLib.PropertySheets;
using WelmeRex.ShapeLib.VEShapes;
using Xunit;
using static BeldaviaDrawTool.Tests.JobDriver;

namespace BeldaviaDrawTool.Tests
{
    // The Edit menu jobs, started from MainForm's menu items as a user's click starts them.
    public class EditJobsTests
    {
        // The clipboard wants a single-threaded apartment.
        static void Sta(Action body)
        {
            // Any exception is caught on the worker thread and rethrown on the test thread with
            // its original stack, so a failed assertion still fails the test.
            Exception err = null;
            var th = new Thread(() => { try { body(); } catch (Exception e) { err = e; } });
            th.SetApartmentState(ApartmentState.STA);
            th.Start();
            // A 60-second limit turns a hung clipboard call into a failure instead of a blocked
            // run.
            Assert.True(th.Join(60000), "timed out");
            if (err != null) ExceptionDispatchInfo.Capture(err).Throw();
        }

        /// <summary>
        /// Builds a rectangle 2000 by 1000 whose start vertex is at (x, y).
        /// </summary>
        static ShapeRectangle Rect(int x, int y)
        {
            var r = ShapeRectangle.CreateShape();
            r.GetVertexSP().SetPos(r, new Point(x, y), true);
            r.GetVertexEP().SetPos(r, new Point(x + 2000, y + 1000), true);
            return r;
        }

        /// <summary>
        /// Returns 1 when any of the five pixels from x-2 to x+2 on row y is darker than half
        /// brightness, which absorbs a couple of pixels of rounding.
        /// </summary>
        static int Dark(Bitmap b, int x, int y) => Enumerable.Range(x - 2, 5).Any(i => b.GetPixel(i, y).GetBrightness() < 0.5f) ? 1 : 0;

        [Fact]
        public void UndoAndRedoReplayTheLastCommandAndMarkTheDocumentModified()
        {
            using (var f = new JobDriver())
            {
                string a = f.Add(Rect(0, 0));
                // The modified flag is cleared so that only the undo can set it again.
                f.Model.ResetModify();

                f.RunMenu("menuEditUndo");
                Assert.Empty(f.Uids);
                // The title is compared as a whole string, so any change to how the form builds
                // its title breaks this check.
                Assert.Equal("アイエスドローツール 無題 (更新)", f.Text);

                f.Model.ResetModify();
                f.RunMenu("menuEditRedo");
                Assert.Equal(new[] { a }, f.Uids);
                Assert.True(f.Model.IsModified);
            }
        }

        [Fact]
        public void CutCopyAndPasteOwnDataThroughTheClipboard()
        {
            Sta(() =>
            {
                using (var f = new JobDriver())
                {
                    string r = f.Add(Rect(0, 0));
                    string s = f.Add(ShapeStarPolygon.CreateShape());
                    // Both shapes are selected, so the cut removes both.
                    f.Select(r, s);
                    f.RunMenu("menuEditCut");
                    Assert.Empty(f.Uids);

                    f.RunMenu("menuEditPaste");
                    // Paste restores both shapes in their original order and selects exactly the
                    // pasted shapes.
                    Assert.Equal(new[] { typeof(ShapeRectangle), typeof(ShapeStarPolygon) }, f.Model.DocShapes.Seq.Select(x => x.GetType()));
                    Assert.Equal(f.Uids, f.View.SelectShapeIDs);

                    f.RunMenu("menuEditCopy");
                    f.RunMenu("menuEditPaste");
                    // Copying and pasting the selected pair adds two duplicates, so index 3 is the
                    // copied star, and it keeps its five tops.
                    Assert.Equal(4, f.Uids.Count);
                    Assert.Equal(5, ((BeldaviaEdgeStarPolygon)f.Shape(f.Uids[3]).GetMainEdge()).StarPolygonParam.NumOfTops);
                }
            });
        }

        [Fact]
        public void PasteOfABitmapAddsABitmapShapeOfItsSize()
        {
            Sta(() =>
            {
                using (var f = new JobDriver())
                using (var bmp = new Bitmap(96, 48))
                {
                    // At 96 dpi, 96 by 48 pixels is 1 by 0.5 inch, which is 2540 by 1270 in
                    // hundredths of a millimetre.
                    bmp.SetResolution(96, 96);
                    var png = new MemoryStream();
                    bmp.Save(png, ImageFormat.Png);
                    Clipboard.SetData("PNG", png);

                    f.RunMenu("menuEditPaste");

                    // The single shape in the document must be a bitmap shape.
                    var shp = Assert.IsType<ShapeBitmap>(Assert.Single(f.Model.DocShapes.Seq));
                    Point sp = shp.GetVertexSP().GetPos(shp), ep = shp.GetVertexEP().GetPos(shp);
                    Assert.Equal(new Size(2540, 1270), new Size(ep.X - sp.X, ep.Y - sp.Y));
                    Assert.Equal(f.Uids, f.View.SelectShapeIDs);
                }
            });
        }

        // Another X client holding the clipboard, as a program offering an image does (xclip -t image/png):
        // it answers every target asked for with the image's bytes, which Mono's X11 clipboard cannot read as text.
        sealed class ForeignClipboard : IDisposable
        {
            const string X = "libX11.so.6";
            [DllImport(X)] static extern IntPtr XOpenDisplay(IntPtr name);
            [DllImport(X)] static extern int XCloseDisplay(IntPtr d);
            [DllImport(X)] static extern IntPtr XDefaultRootWindow(IntPtr d);
            [DllImport(X)] static extern IntPtr XCreateSimpleWindow(IntPtr d, IntPtr parent, int x, int y, uint w, uint h, uint border, UIntPtr fg, UIntPtr bg);
            [DllImport(X)] static extern IntPtr XInternAtom(IntPtr d, string name, bool onlyIfExists);
            [DllImport(X)] static extern int XSetSelectionOwner(IntPtr d, IntPtr selection, IntPtr owner, IntPtr time);
            [DllImport(X)] static extern int XPending(IntPtr d);
            [DllImport(X)] static extern int XNextEvent(IntPtr d, IntPtr ev);
            [DllImport(X)] static extern int XChangeProperty(IntPtr d, IntPtr w, IntPtr property, IntPtr type, int format, int mode, byte[] data, int count);
            [DllImport(X)] static extern int XSendEvent(IntPtr d, IntPtr w, bool propagate, IntPtr mask, IntPtr ev);
            [DllImport(X)] static extern int XFlush(IntPtr d);

            /// <summary>
            /// This is a separate connection from the one Mono's clipboard uses, so the two act as
            /// different X clients.
            /// </summary>
            readonly IntPtr display = XOpenDisplay(IntPtr.Zero);
            readonly Thread owner;
            volatile bool stop;

            public ForeignClipboard()
            {
                IntPtr win = XCreateSimpleWindow(display, XDefaultRootWindow(display), 0, 0, 1, 1, 0, UIntPtr.Zero, UIntPtr.Zero);
                // Passing zero as the time means the current server time.
                XSetSelectionOwner(display, XInternAtom(display, "CLIPBOARD", false), win, IntPtr.Zero);
                XFlush(display);
                owner = new Thread(Serve) { IsBackground = true };
                owner.Start();
            }

            void Serve()
            {
                // The same bytes go back for every target that is requested.
                byte[] png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0xFF, 0xFE };
                IntPtr ev = Marshal.AllocHGlobal(192);  // XEvent; 64-bit field offsets below
                while (!stop)
                {
                    // The loop polls with a 10 ms sleep instead of blocking in XNextEvent, so the
                    // stop flag is seen promptly.
                    if (XPending(display) == 0) { Thread.Sleep(10); continue; }
                    XNextEvent(display, ev);
                    if (Marshal.ReadInt32(ev) != 30) continue;  // SelectionRequest
                    // These are the requestor, selection, target, property and time fields of the
                    // request event.
                    IntPtr requestor = Marshal.ReadIntPtr(ev, 40), selection = Marshal.ReadIntPtr(ev, 48), target = Marshal.ReadIntPtr(ev, 56),
                        property = Marshal.ReadIntPtr(ev, 64), time = Marshal.ReadIntPtr(ev, 72);
                    // Stores the bytes in the requested property, typed as the requested target,
                    // in 8-bit units, replacing any earlier value.
                    XChangeProperty(display, requestor, property, target, 8, 0, png, png.Length);
                    // The same buffer is reused for the reply; each field sits 8 bytes lower than
                    // in the request because a notify event has no owner field.
                    Marshal.WriteInt32(ev, 0, 31);  // SelectionNotify to the requestor
                    Marshal.WriteIntPtr(ev, 32, requestor);
                    Marshal.WriteIntPtr(ev, 40, selection);
                    Marshal.WriteIntPtr(ev, 48, target);
                    Marshal.WriteIntPtr(ev, 56, property);
                    Marshal.WriteIntPtr(ev, 64, time);
                    XSendEvent(display, requestor, false, IntPtr.Zero, ev);
                    XFlush(display);
                }
                // The buffer is freed only after the loop exits.
                Marshal.FreeHGlobal(ev);
            }

            public void Dispose()
            {
                // The flag is set and the thread joined before the display is closed, so the
                // serving thread no longer uses the connection.
                stop = true;
                owner.Join();
                XCloseDisplay(display);
            }
        }

        [Fact]
        public void EditMenuAndCtrlVTakeAClipboardMonoCannotReadAsNothingToPaste()
        {
            Sta(() =>
            {
                using (var f = new JobDriver())
                using (new ForeignClipboard())
                {
                    // The form is shown so that the menu drop-down and the key handling act as
                    // they would for a user.
                    f.Show();
                    var menu = f.Item<ToolStripMenuItem>("menuEdit");
                    menu.ShowDropDown();
                    // Enabled is read while the drop-down is open, which is when a user would see
                    // it.
                    Assert.False(f.Item<ToolStripMenuItem>("menuEditPaste").Enabled || f.Item<ToolStripMenuItem>("menuEditPasteAs").Enabled);
                    menu.HideDropDown();

                    // The shortcut is expected to be handled, yet it must add no shapes.
                    Assert.True(f.PressKey(Keys.Control | Keys.V));
                    Assert.Empty(f.Uids);
                }
            });
        }

        [Fact]
        public void PasteAsListsTheClipboardFormatsAndPastesTheChosenOne()
        {
            Sta(() =>
            {
                using (var f = new JobDriver())
                {
                    f.Select(f.Add(Rect(0, 0)));
                    f.RunMenu("menuEditCopy");
                    // Combines the app's own copied data with a PNG, so that Paste As has two
                    // formats to offer.
                    var both = new DataObject();
                    both.SetData(MainForm.ClipBoardFormatName, Clipboard.GetData(MainForm.ClipBoardFormatName));
                    var png = new MemoryStream();
                    new Bitmap(10, 10).Save(png, ImageFormat.Png);
                    both.SetData("PNG", png);
                    Clipboard.SetDataObject(both);

                    var listed = new List<string>();
                    using (Answer(On<PasteAsForm>(d =>
                    {
                        var list = All(d).OfType<ListBox>().Single();
                        listed.AddRange(list.Items.Cast<string>());
                        // The second entry is chosen, so the bitmap is pasted.
                        list.SelectedIndex = 1;
                        Press(d, "OK");
                    })))
                        f.RunMenu("menuEditPasteAs");

                    Assert.Equal(new[] { "ドローツールデータ", "ビットマップ" }, listed);
                    Assert.IsType<ShapeBitmap>(f.Model.DocShapes.Seq.Last());

                    // OK is pressed with the default selection, which pastes the draw data as a
                    // rectangle.
                    using (Answer(On<PasteAsForm>(d => Press(d, "OK"))))
                        f.RunMenu("menuEditPasteAs");
                    Assert.IsType<ShapeRectangle>(f.Model.DocShapes.Seq.Last());
                    // The original rectangle, the pasted bitmap and the pasted rectangle make
                    // three shapes.
                    Assert.Equal(3, f.Uids.Count);
                }
            });
        }

        [Fact]
        public void DeleteRemovesTheSelectionButNotLockedShapes()
        {
            using (var f = new JobDriver())
            {
                string a = f.Add(Rect(0, 0));
                var locked = Rect(3000, 0);
                // The locked shape b is selected with a, but the delete must leave it in place.
                locked.IsLocked = true;
                string b = f.Add(locked);
                string c = f.Add(Rect(6000, 0));
                f.Select(a, b);

                f.RunMenu("menuEditDelete");
                Assert.Equal(new[] { b, c }, f.Uids);

                f.RunMenu("menuEditUndo");
                // Undo puts a back at its original place in the order.
                Assert.Equal(new[] { a, b, c }, f.Uids);
            }
        }

        [Fact]
        public void BringToFrontDrawsLastAndSendToBackDrawsFirst()
        {
            using (var f = new JobDriver())
            {
                // The three rectangles overlap, so only their order in Uids tells them apart.
                string a = f.Add(Rect(0, 0)), b = f.Add(Rect(0, 0)), c = f.Add(Rect(0, 0));
                f.Select(a);
                f.RunMenu("menuEditShapeToFront");
                Assert.Equal(new[] { b, c, a }, f.Uids);

                f.Select(c);
                f.RunMenu("menuEditShapeToBack");
                Assert.Equal(new[] { c, b, a }, f.Uids);
            }
        }

        [Fact]
        public void PropertyDialogShowsEachKindsPagesAndKeepsARenamedShapeSelected()
        {
            // Maps each shape factory to its expected tab captions, joined with spaces in tab
            // order.
            var kinds = new Dictionary<Func<ShapeBase>, string>
            {
                { ShapeLines.CreateShape, "シェイプ 線" },
                { ShapeRectangle.CreateShape, "シェイプ 線 ブラシ 塗りつぶし" },
                { ShapeTextRect.CreateShape, "シェイプ 線 ブラシ 塗りつぶし テキスト フォント フォントブラシ 文字列フォーマット 文字列余白 縁取り文字" },
                { ShapeTextLine.CreateShape, "シェイプ テキスト フォント フォントブラシ 文字列フォーマット 文字列余白 縁取り文字 文字列囲み 囲み線 囲みブラシ 囲み塗りつぶし 文字列上下" },
                { ShapeStarPolygon.CreateShape, "シェイプ 線 ブラシ 塗りつぶし 星形多角形" },
                { ShapeGear.CreateShape, "シェイプ 線 ブラシ 塗りつぶし 歯車" },
                { ShapeSpecialLines.CreateShape, "シェイプ 線 特殊線" },
                { ShapeCalendar.CreateShape, "シェイプ 線 ブラシ 塗りつぶし カレンダー生成 カレンダーセル カレンダー曜日色 カレンダーフォント" },
            };
            using (var f = new JobDriver())
            {
                foreach (var k in kinds)
                {
                    string uid = f.Add(k.Key());
                    f.Select(uid);
                    string pages = null;
                    using (Answer(On<TPropertySheet<ShapeBase>>(d =>
                    {
                        pages = string.Join(" ", All(d).OfType<TabControl>().Single().TabPages.Cast<TabPage>().Select(p => p.Text));
                        // Renames the shape through the uid box; the view's selection must follow
                        // the new uid.
                        All(d).OfType<TextBox>().Single(t => t.Name == "textBoxUid").Text = uid + "_renamed";
                        var pen = All(d).OfType<PenParamControl>().FirstOrDefault();
                        // Only kinds whose sheet has a pen control get the width of 80, and only
                        // they are checked through IPenParamHolder.
                        if (pen != null) All(pen).OfType<NumericUpDown>().Single().Value = 80;
                        Press(d, "OK");
                    })))
                        f.RunMenu("menuEditShapeProp");

                    Assert.Equal(k.Value, pages);
                    Assert.Equal(new[] { uid + "_renamed" }, f.View.SelectShapeIDs);
                    var main = f.Shape(uid + "_renamed").GetMainEdge();
                    if (main is IPenParamHolder h) Assert.Equal(80f, h.GdiPenParam.Width);
                }
                // Every kind must have been renamed exactly once.
                Assert.Equal(kinds.Count, f.Uids.Count(u => u.EndsWith("_renamed")));
            }
        }

        [Fact]
        public void CustomDataOfOneShapeIsEditedUndoably()
        {
            using (var f = new JobDriver())
            {
                string a = f.Add(Rect(0, 0));
                f.Select(a);
                using (Answer(On<CustomDataForm>(d =>
                {
                    // Adds one key and value row to the grid.
                    All(d).OfType<DataGridView>().Single().Rows.Add("owner", "taro");
                    Press(d, "OK");
                })))
                    f.RunMenu("menuEditCustomData");

                Assert.Equal("taro", f.Shape(a).CustomData["owner"]);
                f.RunMenu("menuEditUndo");
                // After undo, the key must be gone, whether or not the dictionary itself remains.
                Assert.False(f.Shape(a).CustomData != null && f.Shape(a).CustomData.ContainsKey("owner"));
            }
        }

        [Fact]
        public void StarGearAndCalendarConvertToPolygons()
        {
            using (var f = new JobDriver())
            {
                // Each source shape is replaced: a calendar may yield several shapes, and the
                // other kinds yield exactly one polygon.
                foreach (ShapeBase src in new ShapeBase[] { ShapeStarPolygon.CreateShape(), ShapeGear.CreateShape(), ShapeCalendar.CreateShape() })
                {
                    string uid = f.Add(src);
                    f.Select(uid);
                    f.RunMenu("menuEditConvertPolygon");

                    Assert.DoesNotContain(uid, f.Uids);
                    Assert.NotEmpty(f.View.SelectShapeIDs);
                    Assert.All(f.View.SelectShapeIDs, id => Assert.Contains(id, f.Uids));
                    if (!(src is ShapeCalendar)) Assert.IsType<ShapePolygon>(f.Shape(Assert.Single(f.View.SelectShapeIDs)));
                }
                // The star is converted first, so its polygon comes first in Uids; it is checked
                // for five vertices.
                var star = f.Shape(f.Uids[0]);
                Assert.Equal(5, star.GetMainEdge().VertexIDs.Count);
            }
        }

        // Copy as metafile hands these drawings to Windows' EMF clipboard calls; here they draw into a bitmap at the graphics' DPI.
        [Fact]
        public void MetafileCopiesDrawTheSelectionOrTheWholeDrawingAtTheGraphicsDpi()
        {
            using (var f = new JobDriver())
            using (var all = new Bitmap(300, 120))
            using (var sel = new Bitmap(300, 120))
            {
                f.Add(Rect(1000, 1000));
                // Only the right-hand rectangle is selected.
                f.Select(f.Add(Rect(4000, 1000)));
                foreach (var b in new[] { all, sel })
                {
                    // The 96 dpi resolution gives the pixel positions worked out in the comment
                    // below.
                    b.SetResolution(96, 96);
                    using (var g = Graphics.FromImage(b))
                    {
                        g.Clear(Color.White);
                        if (b == all) f.View.MetafileAllCopy(g); else f.View.MetafileSelectCopy(g);
                    }
                }
                // 1000 and 4000 (0.01 mm) at 96 dpi are x 37.8 and 151.2; the edges run from y 37.8 to 75.6.
                Assert.Equal(new[] { 1, 1 }, new[] { Dark(all, 38, 56), Dark(all, 151, 56) });
                // The selection copy leaves out the unselected left rectangle.
                Assert.Equal(new[] { 0, 1 }, new[] { Dark(sel, 38, 56), Dark(sel, 151, 56) });
            }
        }

        // A red 100 x 50 px EMF: header, solid brush, POLYGON16, EOF.
        static byte[] RedEmf()
        {
            var body = new MemoryStream();
            var w = new BinaryWriter(body);
            // A brush record of 24 bytes, holding handle 1, a solid style, a colour value and a
            // hatch of 0.
            w.Write(39); w.Write(24); w.Write(1); w.Write(0); w.Write(0x000000FF); w.Write(0);
            // Selects handle 1 into the device context; the record is 12 bytes.
            w.Write(37); w.Write(12); w.Write(1);
            // 44 bytes is 8 bytes of type and size, 16 of bounds, 4 for the count and four points
            // of 4 bytes each.
            w.Write(86); w.Write(44); w.Write(0); w.Write(0); w.Write(99); w.Write(49); w.Write(4);
            foreach (short p in new short[] { 0, 0, 99, 0, 99, 49, 0, 49 }) w.Write(p);
            // The end record: 20 bytes with no palette entries.
            w.Write(14); w.Write(20); w.Write(0); w.Write(16); w.Write(20);
            w.Flush();
            var emf = new MemoryStream();
            var h = new BinaryWriter(emf);
            // An 88-byte header: bounds of 0 to 99 by 0 to 49, a frame of 2645 by 1322 (100 by 50
            // pixels at 96 dpi in 0.01 mm), total bytes of 88 plus the body, and five records.
            foreach (int v in new[] { 1, 88, 0, 0, 99, 49, 0, 0, 2645, 1322, 0x464D4520, 0x10000, 88 + (int)body.Length, 5 }) h.Write(v);
            h.Write((short)2); h.Write((short)0);
            // Description fields, palette count, device size in pixels and in millimetres.
            foreach (int v in new[] { 0, 0, 0, 1024, 768, 271, 203 }) h.Write(v);
            h.Write(body.ToArray());
            h.Flush();
            return emf.ToArray();
        }

        [Fact]
        public void MetafileShapeFromEmfBytesDrawsSavesAndLoads()
        {
            // A uniquely named temporary file, removed in the finally block.
            string path = Path.Combine(Path.GetTempPath(), "editjobs_" + Guid.NewGuid().ToString("N") + ".isd");
            try
            {
                using (var f = new JobDriver())
                {
                    var shp = ShapeMetafile.CreateShape();
                    VEEdgeMetafile edge = shp.GetEdgeMain();
                    // The edge takes its EMF the way a document gives it: its own record (after the kind
                    // codes the serializer reads), image bytes last.
                    var rec = new MemoryStream();
                    var w = new BinaryWriter(rec);
                    edge.Write(w);
                    // Overwrites the record's last four bytes with the EMF's length and appends
                    // the bytes, so the image sits where the edge reads it.
                    w.Seek(-4, SeekOrigin.End);
                    byte[] emf = RedEmf();
                    w.Write(emf.Length);
                    w.Write(emf);
                    rec.Position = 8;
                    edge.Read(new BinaryReader(rec));
                    shp.GetVertexSP().SetPos(shp, new Point(1000, 1000), true);
                    shp.GetVertexEP().SetPos(shp, new Point(3000, 2000), true);
                    f.Add(shp);
                    f.Model.FileName = path;
                    // A null result is what the test takes as a successful save.
                    Assert.Null(f.Model.FileSave());
                }
                // A second driver loads the file, so the shape has to come back from disk.
                using (var g = new JobDriver())
                using (var bmp = new Bitmap(150, 100))
                {
                    g.FileOpen(path);
                    var shp = Assert.IsType<ShapeMetafile>(Assert.Single(g.Model.DocShapes.Seq));
                    Assert.Equal(new Size(101, 51), shp.GetEdgeMain().MetafileImage.Size);
                    bmp.SetResolution(96, 96);
                    using (var gr = Graphics.FromImage(bmp))
                    {
                        gr.Clear(Color.White);
                        g.View.MetafileAllCopy(gr);
                    }
                    // The shape spans 1000 to 3000 by 1000 to 2000, which at 96 dpi is x 37.8 to
                    // 113.4 and y 37.8 to 75.6, so (75, 56) is inside it and (130, 90) is outside.
                    Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(75, 56).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(130, 90).ToArgb());
                }
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
