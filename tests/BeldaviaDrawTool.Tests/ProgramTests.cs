using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WelmeRex.Beldavia.BeldaviaDrawTool;
using WelmeRex.Beldavia.BeldaviaShapes;
using WelmeRex.ShapeLib.VEShapes;
using Xunit;

namespace BeldaviaDrawTool.Tests
{
    public class ProgramTests
    {
        // Opens MainForm's own model, controller, view and key bindings to the test.
        class TestMainForm : JobDriver
        {
            public ShortcutCommand Bindings => KeyBind;
        }

        static List<string> Uids(AdtModel m) => m.DocShapes.Seq.Select(s => s.Uid).ToList();

        [Fact]
        public void SavedDocumentOpensInNewFormWithTitleAndNoUndo()
        {
            string path = Path.Combine(Path.GetTempPath(), "prog_" + Guid.NewGuid().ToString("N") + ".isd");
            try
            {
                List<string> saved;
                using (var f = new TestMainForm())
                {
                    f.FileNew();
                    Assert.NotNull(f.Controller.ShapeAdd(ShapeRectangle.CreateShape()));
                    f.Model.FileName = path;
                    Assert.Null(f.Model.FileSave());
                    saved = Uids(f.Model);
                }
                // A failing MainForm.FileOpen would stop on its message box, so the file is checked first.
                Assert.Null(new AdtModel().FileOpen(path));

                using (var g = new TestMainForm())
                {
                    g.FileNew();
                    // Same UID as the saved shape: undoing this add after the open would remove it.
                    g.Controller.ShapeAdd(ShapeRectangle.CreateShape());
                    g.FileOpen(path);

                    Assert.Equal(saved, Uids(g.Model));
                    Assert.IsType<ShapeRectangle>(g.Model.DocShapes.Dic[saved[0]]);
                    Assert.Equal("アイエスドローツール " + path, g.Text);
                    Assert.False(g.Controller.IsUndoable);
                    g.Controller.Undo();
                    Assert.Equal(saved, Uids(g.Model));
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void BoundShortcutReachesItsCommand()
        {
            using (var f = new TestMainForm())
            {
                string a = f.Controller.ShapeAdd(ShapeRectangle.CreateShape());
                string b = f.Controller.ShapeAdd(ShapeRectangle.CreateShape());
                f.Bindings.Shortcuts[Keys.F7] = ShortcutCommand.Coms.EditMoveBack;
                f.View.SelectShapeIDs.Add(b);

                Assert.True(f.PressKey(Keys.F7));
                Assert.Equal(new List<string> { b, a }, Uids(f.Model));
            }
        }

        [Fact]
        public void PasteAsFormReturnsChosenFormat()
        {
            using (var dlg = new PasteAsForm())
            {
                dlg.Setup();
                Assert.Null(dlg.GetResult());
                dlg.AddPastable("ドローツールデータ", MainForm.ClipBoardFormatName);
                dlg.AddPastable("ビットマップ", DataFormats.Bitmap);
                dlg.Setup();
                Assert.Equal(MainForm.ClipBoardFormatName, dlg.GetResult());
            }
        }

        [Fact]
        public void EnvironmentFormGetDataReturnsSetup()
        {
            var src = new EnvironmentData
            {
                SelectMargin = 7, VertexSize = 5,
                DrawMode = SmoothingMode.AntiAlias, DrawTextMode = TextRenderingHint.AntiAlias,
                WheelOp = EnvironmentData.MouseWheelOperations.Zoom, WheelOpReverse = true,
                WheelOpShift = EnvironmentData.MouseWheelOperations.Nothing, WheelOpShiftReverse = true,
                WheelOpCtrl = EnvironmentData.MouseWheelOperations.VScroll, WheelOpCtrlReverse = true,
                MoreSelectShapeModKey = Keys.Control,
            };
            var dst = new EnvironmentData();
            using (var dlg = new EnvironmentForm())
            {
                dlg.Setup(src);
                dlg.GetData(dst);
            }
            Assert.Equal(
                new object[] { 7, 5, SmoothingMode.AntiAlias, TextRenderingHint.AntiAlias, EnvironmentData.MouseWheelOperations.Zoom, true,
                    EnvironmentData.MouseWheelOperations.Nothing, true, EnvironmentData.MouseWheelOperations.VScroll, true, Keys.Control },
                new object[] { dst.SelectMargin, dst.VertexSize, dst.DrawMode, dst.DrawTextMode, dst.WheelOp, dst.WheelOpReverse,
                    dst.WheelOpShift, dst.WheelOpShiftReverse, dst.WheelOpCtrl, dst.WheelOpCtrlReverse, dst.MoreSelectShapeModKey });
        }

        [Fact]
        public void KeyCustomizeFormGetDataReturnsNewCopyOfSetUI()
        {
            var sc = new ShortcutCommand();
            sc.CreateDefault();
            sc.Shortcuts.Add(Keys.F7 | Keys.Shift, ShortcutCommand.Coms.EditMoveFront);
            using (var dlg = new KeyCustomizeForm())
            {
                dlg.SetUI(sc);
                ShortcutCommand got = dlg.GetData();
                Assert.NotSame(sc, got);
                Assert.Equal(sc.Shortcuts.OrderBy(p => p.Key), got.Shortcuts.OrderBy(p => p.Key));
            }
        }

        [Fact]
        public void CustomDataListFormListsOnlyShapesWithData()
        {
            var m = new AdtModel();
            m.FileNew();
            var r1 = ShapeRectangle.CreateShape();
            r1.Uid = "r1";
            r1.CustomData = new SortedList<string, string> { { "k", "v" } };
            var r2 = ShapeRectangle.CreateShape();
            r2.Uid = "r2";
            m.DocShapes.Add("r2", r2);
            using (var dlg = new CustomDataListForm())
            {
                Assert.False(dlg.Setup(m.DocShapes));
                m.DocShapes.Add("r1", r1);
                Assert.True(dlg.Setup(m.DocShapes));
                var d = dlg.GetData();
                Assert.Single(d);
                Assert.Equal("r1", d[0].Member1);
                Assert.Equal("v", Assert.Single(d[0].Member2).Value);
            }
        }

        [Fact]
        public void ShapeTextListFormReturnsTextShapesOnly()
        {
            var t = ShapeTextRect.CreateShape();
            t.Uid = "t1";
            ((ITextParamHolder)t.GetMainEdge()).TextParam.DispText = "あいう";
            var r = ShapeRectangle.CreateShape();
            r.Uid = "r1";
            using (var dlg = new ShapeTextListForm())
            {
                Assert.False(dlg.Setup(new Dictionary<string, VEShape> { { "r1", r } }));
                Assert.True(dlg.Setup(new Dictionary<string, VEShape> { { "t1", t }, { "r1", r } }));
                var d = dlg.GetData();
                Assert.Single(d);
                Assert.Equal("t1", d[0].Member1);
                Assert.Equal("あいう", d[0].Member2);
            }
        }
    }
}
