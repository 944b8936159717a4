/*
 * Drives the File menu, window layout and painting jobs end to end through JobDriver, whose
 * Answer, Press and FileName helpers reply to the dialogs a menu job opens. TempIsd and Saved make
 * throwaway .isd files, which each test deletes when it is done. A saved document is checked by
 * reading it into a fresh AdtModel and comparing its shapes. The print test waits for the CUPS PDF
 * printer to write a file and pulls drawing operators and text out of it. The paint-failure test
 * reruns itself in a child test runner, because the exception dialog ends the process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using WelmeRex.Beldavia.BeldaviaDrawTool;
using WelmeRex.Beldavia.BeldaviaShapes;
using WelmeRex.Beldavia.SolriTia;
using WelmeRex.GuiLib.ExceptionDialogs;
using WelmeRex.ShapeLib.VEShapes;
using Xunit;
using static BeldaviaDrawTool.Tests.JobDriver;

namespace BeldaviaDrawTool.Tests
{
    // The File menu jobs and the always-on ones, started from MainForm's menus and answered as a user would.
    public class FileJobsTests
    {
        /// <summary>
        /// A new name under the temp folder on each call, so repeated or parallel runs do not share
        /// a file; the file itself is not created here.
        /// </summary>
        static string TempIsd() => Path.Combine(Path.GetTempPath(), "filejobs_" + Guid.NewGuid().ToString("N") + ".isd");

        /// <summary>
        /// Builds a document with fill in its own JobDriver, saves it under a new temp path and
        /// returns that path; FileSave returning null counts as success, and the caller must delete
        /// the file.
        /// </summary>
        static string Saved(Action<JobDriver> fill)
        {
            string path = TempIsd();
            using (var f = new JobDriver())
            {
                fill(f);
                // FileName is set before FileSave, since no Save As dialog is answered here.
                f.Model.FileName = path;
                Assert.Null(f.Model.FileSave());
            }
            return path;
        }

        /// <summary>
        /// Adding a shape marks the title as changed, so New asks whether to save; pressing No
        /// discards the shape, clears the undo history and brings back the untitled title.
        /// </summary>
        [Fact]
        public void NewAsksToSaveThenStartsEmpty()
        {
            using (var f = new JobDriver())
            {
                f.Controller.ShapeAdd(ShapeRectangle.CreateShape());
                Assert.Equal("アイエスドローツール 無題 (更新)", f.Text);

                // Answer is disposed right after the menu job, so the reply applies only to the
                // dialog that New opens.
                using (Answer(Press("No"))) f.RunMenu("menuFileNew");

                Assert.Empty(f.Model.DocShapes.Seq);
                Assert.False(f.Controller.IsUndoable);
                Assert.Equal("アイエスドローツール 無題", f.Text);
            }
        }

        [Fact]
        public void OpenFromDialogAndFromFileDroppedOnDrawing()
        {
            // The two files hold different shape kinds, so each open can be told apart by the
            // single shape it loads.
            string p1 = Saved(f => f.Controller.ShapeAdd(ShapeRectangle.CreateShape()));
            string p2 = Saved(f => f.Controller.ShapeAdd(ShapeEllipse.CreateShape()));
            try
            {
                using (var f = new JobDriver())
                {
                    // Another program reading the file, sharing it for reading only, does not keep it from opening.
                    using (new FileStream(p1, FileMode.Open, FileAccess.Read, FileShare.Read))
                    using (Answer(FileName(p1))) f.RunMenu("menuFileOpen");
                    Assert.IsType<ShapeRectangle>(Assert.Single(f.Model.DocShapes.Seq));
                    Assert.Equal("アイエスドローツール " + p1, f.Text);

                    var grid = f.Item<Control>("drawingGridView1");
                    // Builds a drop event that carries p2 as a file list, then invokes Control's
                    // protected OnDragDrop by reflection, which raises DragDrop on the grid as a
                    // real drop would.
                    var drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { p2 }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
                    typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { drop });
                    Assert.IsType<ShapeEllipse>(Assert.Single(f.Model.DocShapes.Seq));
                    Assert.Equal("アイエスドローツール " + p2, f.Text);
                }
            }
            finally { File.Delete(p1); File.Delete(p2); }
        }

        [Fact]
        public void SaveAsThenSaveKeepEveryShapeKind()
        {
            string path = TempIsd();
            try
            {
                using (var f = new JobDriver())
                {
                    // The bitmap shape gets a small real image, so the save has picture data to
                    // write.
                    var bmp = ShapeBitmap.CreateShape();
                    bmp.GetEdgeMain().BitmapImage = new Bitmap(5, 3);
                    // Fourteen shape kinds, plus the imported PDF page below, make the 15 shapes
                    // checked after the save.
                    var shapes = new List<ShapeBase> {
                        ShapeLines.CreateShape(), ShapeCurve.CreateShape(), ShapeRectangle.CreateShape(), ShapeEllipse.CreateShape(),
                        ShapePolygon.CreateShape(), ShapeClosedCurve.CreateShape(), ShapeTextRect.CreateShape(), ShapeTextLine.CreateShape(),
                        ShapeStarPolygon.CreateShape(), ShapeGear.CreateShape(), ShapeSpecialLines.CreateShape(), ShapeCalendar.CreateShape(),
                        bmp, ShapeMetafile.CreateShape() };
                    shapes.ForEach(s => f.Controller.ShapeAdd(s));
                    // A one-page PDF is made in memory with PdfSharp and imported through the view
                    // as the fifteenth shape.
                    var pdf = new PdfSharp.Pdf.PdfDocument();
                    pdf.AddPage();
                    var ms = new MemoryStream();
                    pdf.Save(ms);
                    f.View.ImportPDF(ms.ToArray(), 100, 140, 0);

                    using (Answer(FileName(path))) f.RunMenu("menuFileSaveAs");
                    Assert.Equal("アイエスドローツール " + path, f.Text);
                    var back = new AdtModel();
                    Assert.Null(back.FileOpen(path));
                    Assert.Equal(15, back.DocShapes.Seq.Count);
                    // The two sequences are compared element by element, so the reload must keep
                    // the order as well as the content.
                    Assert.Equal(f.Model.DocShapes.Seq, back.DocShapes.Seq);

                    // One more shape, then a plain Save, which writes to the path Save As set
                    // without asking; the reload must match the grown document.
                    f.Controller.ShapeAdd(ShapeRectangle.CreateShape());
                    f.RunMenu("menuFileSave");
                    Assert.Equal("アイエスドローツール " + path, f.Text);
                    back = new AdtModel();
                    Assert.Null(back.FileOpen(path));
                    Assert.Equal(f.Model.DocShapes.Seq, back.DocShapes.Seq);
                }
            }
            finally { File.Delete(path); }
        }

        /// <summary>
        /// Choosing portrait in the page-size dialog sets the page rect to 21000 by 29700, marks
        /// the document changed and can be undone.
        /// </summary>
        [Fact]
        public void PageSettingsChangeIsUndoable()
        {
            using (var f = new JobDriver())
            {
                Assert.True(f.Model.PageSize.Landscape);
                // One answer presses the portrait option and then OK in the same dialog; && skips
                // OK if the first press fails.
                using (Answer(f2 => Press("縦(&P)")(f2) && Press("OK")(f2))) f.RunMenu("menuFileDocSize");

                Assert.False(f.Model.PageSize.Landscape);
                Assert.Equal(new Rectangle(0, 0, 21000, 29700), f.Model.PageSize.PageRect);
                Assert.Equal("アイエスドローツール 無題 (更新)", f.Text);

                f.RunMenu("menuEditUndo");
                Assert.True(f.Model.PageSize.Landscape);
            }
        }

        /// <summary>
        /// Lists the PDFs under whichever CUPS PDF output folders exist, using /root when HOME is
        /// unset; taken before printing, so the new file shows up as the difference.
        /// </summary>
        static List<string> Pdfs() => new[] { Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? "/root", "PDF"), "/var/spool/cups-pdf" }
            .Where(Directory.Exists).SelectMany(d => Directory.GetFiles(d, "*.pdf", SearchOption.AllDirectories)).ToList();

        // Waits (at most a minute) for the CUPS PDF printer to write a new file, and gives its page contents and text.
        static string NewPdfContents(List<string> before)
        {
            var end = DateTime.Now.AddSeconds(60);
            string file = null;
            // Polls every half second for a file that is not in before and is not empty, since an
            // empty file may still be being written.
            while (file == null && DateTime.Now < end)
            {
                System.Threading.Thread.Sleep(500);
                file = Pdfs().Except(before).FirstOrDefault(p => new FileInfo(p).Length > 0);
            }
            // A minute without a new file fails the test.
            Assert.NotNull(file);
            // An extra second lets the writer finish after the file first shows a length.
            System.Threading.Thread.Sleep(1000);
            // ISO-8859-1 maps each byte to one char and back, so the raw bytes survive the round
            // trip through a string.
            string raw = Encoding.GetEncoding("ISO-8859-1").GetString(File.ReadAllBytes(file));
            var sb = new StringBuilder();
            int at = 0;
            // Each "stream" keyword up to the next "endstream" is one PDF stream body; at resumes
            // 9 chars past each endstream, so the "stream" inside that keyword is not taken as a
            // new start.
            while ((at = raw.IndexOf("stream", at, StringComparison.Ordinal)) >= 0)
            {
                int start = raw.IndexOf('\n', at) + 1, stop = raw.IndexOf("endstream", start, StringComparison.Ordinal);
                if (stop < 0) break;
                try
                {
                    // Skips the two-byte zlib header after the line end, because DeflateStream
                    // reads raw deflate data.
                    var bytes = Encoding.GetEncoding("ISO-8859-1").GetBytes(raw.Substring(start + 2, stop - start - 2));
                    using (var z = new DeflateStream(new MemoryStream(bytes), CompressionMode.Decompress))
                    using (var r = new StreamReader(z, Encoding.GetEncoding("ISO-8859-1"))) sb.Append(r.ReadToEnd());
                }
                catch (InvalidDataException) { }
                catch (IOException) { }  // Mono's DeflateStream on a font's stream
                // 9 is the length of "endstream".
                at = stop + 9;
            }
            // The "-" argument makes pdftotext write the text to standard output.
            using (var text = Process.Start(new ProcessStartInfo("pdftotext", "\"" + file + "\" -") { UseShellExecute = false, RedirectStandardOutput = true }))
                sb.Append(text.StandardOutput.ReadToEnd());  // the page's text (the streams may be LZW, which DeflateStream cannot read)
            return sb.ToString();
        }

        /// <summary>
        /// Prints once from the preview and once from the menu to the PDF printer. " re" is the PDF
        /// rectangle operator and " c" the curve operator, so finding them shows that the shapes
        /// reached the page.
        /// </summary>
        [Fact]
        public void PrintFromPreviewAndFromMenuGoesToThePdfPrinter()
        {
            using (var f = new JobDriver())
            {
                f.Controller.ShapeAdd(ShapeRectangle.CreateShape());
                var wave = ShapeSpecialLines.CreateShape();
                wave.MoveIndexed(new Point(3000, 8000), true);  // a wave drawn at dpi/72 times its place would leave the page
                f.Controller.ShapeAdd(wave);
                var text = ShapeTextRect.CreateShape();
                ((ITextParamHolder)text.GetMainEdge()).TextParam.DispText = "Printed";
                text.MoveIndexed(new Point(3000, 8000), true);  // text placed at dpi/72 times its place is clipped away
                f.Controller.ShapeAdd(text);
                var previews = new List<SizeF>();  // the preview pages as the PrintPage handler draws on them, in pixels
                // Records the clip size of preview pages only, so pages drawn for the real print
                // are not counted.
                f.Item<PrintDocument>("printDocument1").PrintPage += (s, e) => { if (((PrintDocument)s).PrintController.IsPreview) previews.Add(e.Graphics.VisibleClipBounds.Size); };
                var before = Pdfs();
                // The answer returns false until at least one preview page has been drawn and the
                // print button was pressed, then closes the preview window itself.
                using (Answer(p => { if (previews.Count == 0 || !Press("印刷")(p)) return false; p.Close(); return true; })) f.RunMenu("menuFilePrintPreview");
                Assert.Contains(" re", NewPdfContents(before));
                // A page wider than it is tall shows that the preview kept the document's
                // landscape page.
                Assert.All(previews, page => Assert.True(page.Width > page.Height, "a landscape preview page, not " + page));

                before = Pdfs();
                f.RunMenu("menuFilePrint");
                string pdf = NewPdfContents(before);
                Assert.Contains(" re", pdf);
                Assert.Contains(" c\n", pdf);  // the wave line's curves, on the page
                Assert.Contains("Printed", pdf);  // the text box's string, on the page
            }
        }

        /// <summary>
        /// Cancel on the save prompt leaves the form shown; Yes with a file name saves, then closes
        /// and disposes the form, and the saved file reloads with the one rectangle.
        /// </summary>
        [Fact]
        public void ExitAsksToSaveAndCancelKeepsTheWindow()
        {
            string path = TempIsd();
            KeepSettings(() =>
            {
                var f = new JobDriver();
                f.Show();
                f.Controller.ShapeAdd(ShapeRectangle.CreateShape());

                using (Answer(Press("Cancel"))) f.RunMenu("menuFileExit");
                Assert.True(f.Visible);

                // Two answers in order: Yes to the save prompt, then the file name for the save
                // dialog it opens.
                using (Answer(Press("Yes"), FileName(path))) f.RunMenu("menuFileExit");
                Assert.True(f.IsDisposed);
                var back = new AdtModel();
                Assert.Null(back.FileOpen(path));
                Assert.IsType<ShapeRectangle>(Assert.Single(back.DocShapes.Seq));
            });
            File.Delete(path);
        }

        [Fact]
        public void WindowAndToolbarLayoutComeBackOnNextStart()
        {
            KeepSettings(() =>
            {
                var f = new JobDriver();
                f.Show();
                // The bounds are set and the standard toolbar hidden before closing, and both must
                // come back on the next form.
                f.Bounds = new Rectangle(30, 40, 900, 650);
                f.RunMenu("menuViewToolbarStd");
                f.Close();

                // A second form must bring back both the bounds and the hidden toolbar, while the
                // template toolbar stays visible.
                var g = new JobDriver();
                g.Show();
                Assert.Equal(new Rectangle(30, 40, 900, 650), g.Bounds);
                Assert.False(g.Item<ToolStrip>("toolStripStd").Visible);
                Assert.True(g.Item<ToolStrip>("toolStripTmpl").Visible);
                g.Close();
            });
        }

        /// <summary>
        /// A black-filled rectangle must paint black at its centre's device pixel before and after
        /// zooming in, and again after scrolling by its own width; after that scroll, the old
        /// zoomed pixel must read light (red above 128).
        /// </summary>
        [Fact]
        public void PaintingFollowsZoomAndScroll()
        {
            using (var f = new JobDriver())
            {
                f.Show();
                f.Size = new Size(1000, 800);
                var r = ShapeRectangle.CreateShape();
                r.GetEdgeMain().GdiBrushParam.ForeColor = Color.Black;
                r.MoveIndexed(new Point(6000, 5000), true);
                f.Controller.ShapeAdd(r);
                var range = VEShape.GetShapeRange(new List<VEShape> { r });
                var mid = new Point(range.X + range.Width / 2, range.Y + range.Height / 2);
                var ctrl = f.View.DrawCtrl;
                // Renders the whole drawing control into a bitmap and returns the red channel at
                // one device pixel; 0 means the black fill.
                Func<Point, int> shade = dp =>
                {
                    using (var bmp = new Bitmap(ctrl.Width, ctrl.Height))
                    {
                        ctrl.DrawToBitmap(bmp, new Rectangle(0, 0, ctrl.Width, ctrl.Height));
                        return bmp.GetPixel(dp.X, dp.Y).R;
                    }
                };

                var before = f.View.LogicalUnit.LP2DP(mid);
                Assert.Equal(0, shade(before));
                f.RunMenu("menuViewZoomIn");
                var zoomed = f.View.LogicalUnit.LP2DP(mid);
                Assert.NotEqual(before, zoomed);
                Assert.Equal(0, shade(zoomed));

                // Moves the view by the shape's width in logical units, so on screen the shape
                // slides left of the old pixel.
                f.View.DrawView.SetViewPositionDelt(new Point(range.Width, 0));
                var scrolled = f.View.LogicalUnit.LP2DP(mid);
                Assert.True(scrolled.X < zoomed.X);
                Assert.Equal(0, shade(scrolled));
                Assert.True(shade(zoomed) > 128);
            }
        }

        [Fact]
        public void PaintFailureShowsTheExceptionDialogThenEnds()
        {
            // The variable is unset in the parent run and set in the child run, and this decides
            // which half of the test runs.
            string mark = Environment.GetEnvironmentVariable("FILEJOBS_PAINT_MARK");
            if (mark == null)
            {
                // The dialog ends the process, so the job runs in a runner of its own.
                mark = Path.GetTempFileName();
                // Starts mono on the same runner executable with this assembly, running only this
                // method, and passes the mark file through the environment.
                var psi = new ProcessStartInfo("mono", string.Format("\"{0}\" \"{1}\" -noshadow -method {2}.{3}",
                    Environment.GetCommandLineArgs()[0], typeof(FileJobsTests).Assembly.Location, typeof(FileJobsTests).FullName, nameof(PaintFailureShowsTheExceptionDialogThenEnds)))
                { UseShellExecute = false, RedirectStandardOutput = true };
                psi.EnvironmentVariables["FILEJOBS_PAINT_MARK"] = mark;
                using (var p = Process.Start(psi))
                {
                    // Reads standard output in the background, without awaiting it, so a full pipe
                    // cannot block the child.
                    p.StandardOutput.ReadToEndAsync();
                    // Waits two minutes at most and kills a hung child. Exit code 0 is expected,
                    // so the watchdog's exit code 3 fails the test.
                    bool ended = p.WaitForExit(120000);
                    if (!ended) p.Kill();
                    Assert.True(ended);
                    Assert.Equal(0, p.ExitCode);
                }
                // The child wrote the dialog's first label text into the mark file, and the parent
                // deletes that file after reading it.
                string seen = File.ReadAllText(mark);
                File.Delete(mark);
                Assert.StartsWith("エラーが発生しました", seen);
                return;
            }

            var f = new JobDriver();
            string uid = f.Controller.ShapeAdd(ShapeTextRect.CreateShape());
            // A font of size 0 cannot be made, so drawing the text fails.
            ((ITextParamHolder)((ShapeTextRect)f.Model.DocShapes.Dic[uid]).GetMainEdge()).TextParam.GdiFontParam.Size = 0;
            // The first answer handles only an ExceptionDialog: it saves the dialog's first label
            // text and presses OK. The second answer presses OK on the next dialog.
            using (Answer(d => { if (!(d is ExceptionDialog)) return false; File.WriteAllText(mark, All(d).OfType<Label>().First().Text); return Press("OK")(d); }, Press("OK")))
            {
                // A 30-second watchdog exits with code 3 if no dialog ends the process, so the
                // parent sees a failure rather than a hang.
                var stop = new Timer { Interval = 30000 };
                stop.Tick += (s, e) => Environment.Exit(3);
                stop.Start();
                // Runs the form's message loop, so the form paints and reaches the bad font.
                Application.Run(f);
            }
            // Reached only if the message loop returns, meaning the process was not ended.
            Assert.Fail("the program went on after a paint failure");
        }
    }
}
