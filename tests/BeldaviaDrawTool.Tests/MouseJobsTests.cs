/*
 * Plays mouse, key and drag-and-drop input onto the drawing by invoking MainForm's private
 * handlers through reflection, with logical points turned into device pixels by the view's
 * LogicalUnit. TestForm adds these input helpers to JobDriver. Hold sets a modifier bit in Mono's
 * X11 key-state table, so Control.ModifierKeys reports Shift, Ctrl or Alt while an input runs. The
 * tests then check the model's shapes and vertices, the selection, the cursor, the status text,
 * the context menus and the in-place text box. Selections are compared as sorted id lists, so
 * their order does not matter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WelmeRex.Beldavia.BeldaviaDrawTool;
using WelmeRex.Beldavia.BeldaviaShapes;
using WelmeRex.Beldavia.SolriTia;
using WelmeRex.ShapeLib.VEShapes;
using Xunit;

namespace BeldaviaDrawTool.Tests
{
    // The Drawing jobs: mouse, keys and drag and drop on the drawing, arriving through MainForm's own handlers.
    public class MouseJobsTests
    {
        /// <summary>
        /// Exposes the template panel and invokes any private MainForm handler by name, always
        /// passing the drawing control as sender.
        /// </summary>
        class TestForm : JobDriver
        {
            public TemplateViewControl Templates => template_ctrl;
            public void Handler(string name, EventArgs e) =>
                typeof(MainForm).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this, new object[] { View.DrawCtrl, e });

            // A mouse event at a logical point, handed over in device pixels as the drawing control reports it.
            public void Mouse(string what, Point lp, MouseButtons b = MouseButtons.Left)
            {
                Point dp = View.LogicalUnit.LP2DP(lp);
                Handler("viewCtrl_Mouse" + what, new MouseEventArgs(b, 1, dp.X, dp.Y, 0));
            }
            /// <summary>
            /// Down, Up and Click at one point, in the order a real click delivers them.
            /// </summary>
            public void Click(Point lp) { Mouse("Down", lp); Mouse("Up", lp); Mouse("Click", lp); }
            /// <summary>
            /// Passes through the midpoint before the end, so the handlers see two moves; for
            /// example, 500,500 to 8000,7000 goes via 4250,3750.
            /// </summary>
            public void Drag(Point from, Point to)
            {
                Mouse("Down", from);
                Mouse("Move", new Point((from.X + to.X) / 2, (from.Y + to.Y) / 2));
                Mouse("Move", to);
                Mouse("Up", to);
            }
            public void Key(string handler, Keys k) => Handler(handler, new KeyEventArgs(k));
            /// <summary>
            /// Places the start and end vertices of a new rectangle, optionally locks it, and
            /// returns the uid that ShapeAdd gives.
            /// </summary>
            public string AddRect(int x1, int y1, int x2, int y2, bool locked = false)
            {
                var s = ShapeRectangle.CreateShape();
                s.GetVertexSP().SetPos(s, new Point(x1, y1), true);
                s.GetVertexEP().SetPos(s, new Point(x2, y2), true);
                s.IsLocked = locked;
                return Controller.ShapeAdd(s);
            }
            /// <summary>
            /// Sorted, so comparisons with Sorted ignore the selection order.
            /// </summary>
            public List<string> Selected => View.SelectShapeIDs.OrderBy(s => s).ToList();
        }

        // A modifier held down, as Mono's X11 keyboard records it for Control.ModifierKeys during the click.
        class Hold : IDisposable
        {
            /// <summary>
            /// The live key-state array of Mono's X11 keyboard, reached by reflection; bit 0x80 of
            /// an entry marks that virtual key as down.
            /// </summary>
            readonly byte[] table;
            readonly int vk;
            public Hold(Keys key)
            {
                var x11 = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11");
                object kb = x11.GetField("Keyboard", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                table = (byte[])kb.GetType().GetField("key_state_table", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(kb);
                // Shift and Control map to their key codes, and anything else maps to Menu, the
                // Alt key's code.
                vk = key == Keys.Shift ? (int)Keys.ShiftKey : key == Keys.Control ? (int)Keys.ControlKey : (int)Keys.Menu;
                table[vk] |= 0x80;
            }
            /// <summary>
            /// Clears only the down bit, so a Hold must be disposed to release the key.
            /// </summary>
            public void Dispose() => table[vk] &= 0x7f;
        }

        static List<string> Sorted(params string[] ids) => ids.OrderBy(s => s).ToList();

        [Fact]
        public void EveryTemplateDroppedFromThePanelAddsItsShapeAtTheDropPoint()
        {
            using (var f = new TestForm())
            {
                // Each item in the template panel's single list view carries a template shape in
                // its Tag.
                var items = f.Templates.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().ToList();
                Type dataType = typeof(MainForm).Assembly.GetType("WelmeRex.Beldavia.BeldaviaDrawTool.ShapeData");
                var ctrl = f.View.DrawCtrl;
                for (int i = 0; i < items.Count; i++)
                {
                    // What listView1_ItemDrag hands to DoDragDrop.
                    object data = Activator.CreateInstance(dataType);
                    // CreateFromShape must accept every template.
                    Assert.True((bool)dataType.GetMethod("CreateFromShape").Invoke(data, new[] { items[i].Tag }));
                    // Each drop lands 20 px further right and 10 px further down than the last, so
                    // each one goes to a distinct point.
                    var client = new Point(500 + 20 * i, 400 + 10 * i);
                    Point screen = ctrl.PointToScreen(client);
                    // DragEventArgs carries screen coordinates, as it would from a real drop.
                    var e = new DragEventArgs(new DataObject(data), 0, screen.X, screen.Y, DragDropEffects.Copy, DragDropEffects.None);

                    // DragEnter must accept the data with Copy before DragDrop is sent.
                    f.Handler("drawingGridView1_DragEnter", e);
                    Assert.Equal(DragDropEffects.Copy, e.Effect);
                    f.Handler("drawingGridView1_DragDrop", e);

                    var shp = f.Model.DocShapes.Seq.Last.Value;
                    Assert.IsType(items[i].Tag.GetType(), shp);
                    Assert.Equal(new[] { shp.Uid }, f.View.SelectShapeIDs);
                    // The expected drop point in logical units, trimmed as the control trims
                    // positions; the new shape's centre must lie within 100 units of it.
                    Point at = ctrl.TrimPosition(f.View.LogicalUnit.DP2LP(client));
                    Rectangle r = VEShape.GetShapeRange(new List<VEShape> { shp });
                    Assert.InRange(r.X + r.Width / 2 - at.X, -100, 100);
                    Assert.InRange(r.Y + r.Height / 2 - at.Y, -100, 100);
                }
                // One shape per template, so the panel is expected to hold twelve items.
                Assert.Equal(12, f.Model.DocShapes.Seq.Count);
            }
        }

        [Fact]
        public void ClickRubberBandShiftAndRepeatedClickSelect()
        {
            using (var f = new TestForm())
            {
                string a = f.AddRect(1000, 1000, 5000, 4000);
                string b = f.AddRect(3000, 3000, 7000, 6000);
                string c = f.AddRect(10000, 1000, 12000, 3000);

                // A click inside A only selects A; a click on empty paper clears the selection.
                f.Click(new Point(2000, 2000));
                Assert.Equal(Sorted(a), f.Selected);
                f.Click(new Point(20000, 20000));
                Assert.Empty(f.Selected);

                // A and B overlap here: each click on the spot takes the next one.
                var both = new Point(4000, 3500);
                // Repeated clicks cycle through the shapes under the point: B first, then A, then
                // B again.
                f.Click(both);
                Assert.Equal(Sorted(b), f.Selected);
                f.Click(both);
                Assert.Equal(Sorted(a), f.Selected);
                f.Click(both);
                Assert.Equal(Sorted(b), f.Selected);

                // Shift adds C to the selection instead of replacing it.
                using (new Hold(Keys.Shift))
                    f.Click(new Point(11000, 2000));
                Assert.Equal(Sorted(b, c), f.Selected);

                // A rubber band from 500,500 to 8000,7000 encloses A and B but not C, which spans
                // x 10000 to 12000, and it replaces the earlier selection.
                f.Drag(new Point(500, 500), new Point(8000, 7000));
                Assert.Equal(Sorted(a, b), f.Selected);
            }
        }

        [Fact]
        public void DraggingTheSelectionMovesItButLockedShapesStayPut()
        {
            using (var f = new TestForm())
            {
                string a = f.AddRect(1000, 1000, 3000, 3000);
                string l = f.AddRect(4000, 1000, 6000, 3000, locked: true);
                // The band covers both shapes, so the locked one is selected too.
                f.Drag(new Point(500, 500), new Point(7000, 4000));
                Assert.Equal(Sorted(a, l), f.Selected);

                // A drag of 2000 right and 1000 down that starts inside A moves A's start vertex
                // from 1000,1000 to 3000,2000, while the locked shape stays at 4000,1000 even
                // though it is selected.
                f.Drag(new Point(2000, 2000), new Point(4000, 3000));

                Assert.Equal(new Point(3000, 2000), f.Shape(a).GetVertexSP().GetPos(f.Shape(a)));
                Assert.Equal(new Point(4000, 1000), f.Shape(l).GetVertexSP().GetPos(f.Shape(l)));
                Assert.True(f.Controller.IsUndoable);
            }
        }

        [Fact]
        public void VertexDragAltCtrlInsertAndDropOnNeighbourDelete()
        {
            using (var f = new TestForm())
            {
                var lines = ShapeLines.CreateShape();
                lines.GetVertexSP().SetPos(lines, new Point(1000, 1000), true);
                lines.GetVertexEP().SetPos(lines, new Point(5000, 1000), true);
                string uid = f.Controller.ShapeAdd(lines);
                // Reads the main line's vertex positions from the shape as the model holds it,
                // afresh on each call.
                Func<List<Point>> pts = () => f.Shape(uid).GetMainLineVertex().Select(v => v.GetPos(f.Shape(uid))).ToList();
                // The line is selected first, so its vertices can be dragged.
                f.Click(new Point(3000, 1000));
                Assert.Equal(Sorted(uid), f.Selected);

                f.Drag(new Point(5000, 1000), new Point(5000, 3000));
                Assert.Equal(new[] { new Point(1000, 1000), new Point(5000, 3000) }, pts());

                // A Ctrl drag from the end vertex appends a new vertex at the drop point, and
                // 5000,3000 stays.
                using (new Hold(Keys.Control))
                    f.Drag(new Point(5000, 3000), new Point(9000, 3000));
                Assert.Equal(new[] { new Point(1000, 1000), new Point(5000, 3000), new Point(9000, 3000) }, pts());

                // Dropped on its neighbour, the middle vertex goes.
                f.Drag(new Point(5000, 3000), new Point(1000, 1000));
                Assert.Equal(new[] { new Point(1000, 1000), new Point(9000, 3000) }, pts());

                // The end point laid on the start point (not its neighbour) stays; both are now under the press.
                using (new Hold(Keys.Control))
                    f.Drag(new Point(9000, 3000), new Point(9000, 5000));
                // The earlier Ctrl drag appended 9000,5000; dragging it onto 1000,1000 keeps it,
                // because the start vertex is not its neighbour.
                f.Drag(new Point(9000, 5000), new Point(1000, 1000));
                Assert.Equal(new[] { new Point(1000, 1000), new Point(9000, 3000), new Point(1000, 1000) }, pts());

                // With both ends at 1000,1000, a plain drag moves one of them to 1000,4000; after
                // putting it back, an Alt drag moves the other one, so 1000,4000 appears once in
                // each list but at different indexes.
                f.Drag(new Point(1000, 1000), new Point(1000, 4000));
                var plain = pts();
                f.Drag(new Point(1000, 4000), new Point(1000, 1000));
                using (new Hold(Keys.Alt))
                    f.Drag(new Point(1000, 1000), new Point(1000, 4000));
                var alt = pts();

                Assert.Equal(1, plain.Count(p => p == new Point(1000, 4000)));
                Assert.Equal(1, alt.Count(p => p == new Point(1000, 4000)));
                Assert.NotEqual(plain.IndexOf(new Point(1000, 4000)), alt.IndexOf(new Point(1000, 4000)));
            }
        }

        [Fact]
        public void HoverSetsCursorAndStatusHint()
        {
            using (var f = new TestForm())
            {
                string a = f.AddRect(1000, 1000, 5000, 4000);
                // Reads the form's private static cursor set, then looks up its cursors by
                // property name.
                object cursors = typeof(MainForm).GetField("AppCursors", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                Func<string, Cursor> cursor = name => (Cursor)cursors.GetType().GetProperty(name).GetValue(cursors);
                var status = f.Item<ToolStripStatusLabel>("toolStripStatusLabelMsg");
                var ctrl = f.View.DrawCtrl;

                // Over empty paper, over an unselected shape and over a selected shape, the status
                // text and cursor each change; over the selected shape's start vertex, the status
                // shows that vertex's own help message.
                f.Mouse("Move", new Point(20000, 20000));
                Assert.Equal("マウスドラッグで範囲選択", status.Text);
                Assert.Same(cursor("AllowWhite"), ctrl.Cursor);
                f.Mouse("Move", new Point(3000, 2500));
                Assert.Equal("クリックで選択。マウスドラッグで範囲選択", status.Text);
                Assert.Same(cursor("AllowBlack"), ctrl.Cursor);

                f.Click(new Point(3000, 2500));
                f.Mouse("Move", new Point(3000, 2500));
                Assert.Equal("マウスドラッグで移動", status.Text);
                Assert.Same(cursor("SizeAllWhite"), ctrl.Cursor);
                var sp = f.Shape(a).GetVertexSP();
                f.Mouse("Move", new Point(1000, 1000));
                Assert.Equal(sp.HelpMsg, status.Text);
                Assert.False(string.IsNullOrEmpty(status.Text));
            }
        }

        [Fact]
        public void RightButtonOpensTheContextMenuOfTheSelection()
        {
            using (var f = new TestForm())
            {
                f.Show();
                string r = f.AddRect(1000, 1000, 3000, 3000);
                var gear = ShapeGear.CreateShape();
                gear.MoveIndexed(new Point(8000, 8000), true);
                string s = f.Controller.ShapeAdd(gear);
                Rectangle g = VEShape.GetShapeRange(new List<VEShape> { f.Shape(s) });
                var inGear = new Point(g.X + g.Width / 2, g.Y + g.Height / 2);
                var noSel = f.Item<ContextMenuStrip>("contextMenuStripNoSel");
                var sel = f.Item<ContextMenuStrip>("cmenuStripSelConvertPolygon");

                // A right press on empty paper with nothing selected opens the no-selection menu.
                f.Mouse("Down", new Point(20000, 20000), MouseButtons.Right);
                Assert.True(noSel.Visible);
                noSel.Close();

                f.Click(inGear);
                Assert.Equal(Sorted(s), f.Selected);
                // With only the gear selected, the selection menu has drawing properties and
                // polygon conversion enabled; its move-back item puts the gear before the
                // rectangle in the model's order.
                f.Mouse("Down", inGear, MouseButtons.Right);
                Assert.True(sel.Visible);
                Assert.True(f.Item<ToolStripMenuItem>("cmenuSelDrawProp").Enabled);
                Assert.True(f.Item<ToolStripMenuItem>("cmenuSelConvertPolygon").Enabled);
                f.Item<ToolStripMenuItem>("cmenuSelMoveBack").PerformClick();
                sel.Close();
                Assert.Equal(new[] { s, r }, f.Model.DocShapes.Seq.Select(x => x.Uid));

                // A Shift-click on the rectangle makes a two-shape selection, and then both items
                // are disabled.
                using (new Hold(Keys.Shift))
                    f.Click(new Point(2000, 2000));
                f.Mouse("Down", new Point(2000, 2000), MouseButtons.Right);
                Assert.True(sel.Visible);
                Assert.False(f.Item<ToolStripMenuItem>("cmenuSelDrawProp").Enabled);
                Assert.False(f.Item<ToolStripMenuItem>("cmenuSelConvertPolygon").Enabled);
                sel.Close();
            }
        }

        [Fact]
        public void EnterEditsTextInPlaceEndedByEnterOrByLeavingTheBox()
        {
            using (var f = new TestForm())
            {
                f.Show();
                var t = ShapeTextRect.CreateShape();
                t.GetVertexSP().SetPos(t, new Point(1000, 1000), true);
                t.GetVertexEP().SetPos(t, new Point(6000, 3000), true);
                string uid = f.Controller.ShapeAdd(t);
                Func<string> text = () => ((ShapeTextRect)f.Shape(uid)).GetEdgeMain().TextParam.DispText;
                var box = f.View.DrawView.TextBoxDynamic;
                f.Click(new Point(3000, 2000));

                // Return on the drawing opens the in-place box over the selected text shape;
                // Return in the box closes it and stores its text in the shape.
                f.Key("viewCtrl_KeyDown", Keys.Return);
                Assert.True(box.Visible);
                box.Text = "あいう";
                f.Key("textboxDyna_KeyDown", Keys.Return);
                Assert.False(box.Visible);
                Assert.Equal("あいう", text());

                f.Key("viewCtrl_KeyDown", Keys.Return);
                Assert.True(box.Visible);
                box.Text = "えお";
                // A click elsewhere takes the focus from the box.
                f.View.DrawView.ActiveControl = f.View.DrawCtrl;
                Assert.False(box.Visible);
                Assert.Equal("えお", text());
            }
        }
    }
}
