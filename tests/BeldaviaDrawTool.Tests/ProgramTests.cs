/*
 * Checks that a key bound in MainForm's shortcut table runs its command on the current selection,
 * through the same ProcessCmdKey path a real key press takes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WelmeRex.Beldavia.BeldaviaDrawTool;
using WelmeRex.Beldavia.BeldaviaShapes;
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
        public void BoundShortcutReachesItsCommand()
        {
            using (var f = new TestMainForm())
            {
                string a = f.Controller.ShapeAdd(ShapeRectangle.CreateShape());
                string b = f.Controller.ShapeAdd(ShapeRectangle.CreateShape());
                // Rebinding F7 in the live table shows that PressKey looks up the table at press
                // time.
                f.Bindings.Shortcuts[Keys.F7] = ShortcutCommand.Coms.EditMoveBack;
                f.View.SelectShapeIDs.Add(b);

                Assert.True(f.PressKey(Keys.F7));
                // EditMoveBack moved the selected b ahead of a, to the front of the sequence.
                Assert.Equal(new List<string> { b, a }, Uids(f.Model));
            }
        }
    }
}
