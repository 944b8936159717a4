/*
 * Checks that the template panel of a fresh form starts at 128 pixels, grows under a simulated
 * grip drag, and comes back at the dragged width in the next form, with the template tool strip
 * never narrower than the panel.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using WelmeRex.Beldavia.BeldaviaDrawTool;
using WelmeRex.GuiLib.ToolStripDockViews;
using Xunit;

namespace BeldaviaDrawTool.Tests
{
    // The template panel keeps the width it is given, dragged to, and saved, in its left tool strip.
    public class TemplatePanelJobsTests
    {
        class TestForm : JobDriver
        {
            public ToolStripDockViewControl Panel => docview_toolstrip;
            public ToolStrip Strip => Item<ToolStrip>("toolStripTmpl");
        }

        /// <summary>
        /// Calls a control's protected mouse handler by reflection with a left-button event at x
        /// and a fixed y of 100.
        /// </summary>
        static void Mouse(Control c, string on, int x) =>
            c.GetType().GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, 100, 0) });

        [Fact]
        public void TemplatePanelTakesItsWidthDragAndSavedWidth()
        {
            JobDriver.KeepSettings(() =>
            {
                // Removing the settings file makes the first form start from the default width.
                File.Delete(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), EnvironmentData.FileName));
                var f = new TestForm();
                f.Show();
                Application.DoEvents();
                Assert.Equal(128, f.Panel.Width);
                Assert.True(f.Strip.Width >= 128);

                var grip = (Control)typeof(ToolStripDockViewControl).GetField("panelThumb", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f.Panel);
                Mouse(grip, "OnMouseDown", 2);
                // Down at x 2, up at x 62: a 60 pixel drag, so 128 + 60 = 188.
                Mouse(grip, "OnMouseUp", 62);
                Application.DoEvents();
                Assert.Equal(188, f.Panel.Width);
                Assert.True(f.Strip.Width >= 188);
                f.Close();

                // The width must outlive the first form, since it was closed after the drag.
                var g = new TestForm();
                g.Show();
                Application.DoEvents();
                Assert.Equal(188, g.Panel.Width);
                Assert.True(g.Strip.Width >= 188);
                g.Close();
            });
        }
    }
}
