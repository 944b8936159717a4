using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using WelmeRex.Beldavia.BeldaviaDrawTool;
using WelmeRex.Beldavia.SolriTia;

namespace BeldaviaDrawTool.Tests
{
    // MainForm as the job tests drive it: its model, controller and view, its menus, keys and controls,
    // and an answerer for the modal dialogs a job opens.
    public class JobDriver : MainForm
    {
        public AdtModel Model => model;
        public AdtController Controller => controller;
        public AdtDrawView View => view;
        public T Item<T>(string name) => (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this);
        public void RunMenu(string menu) => Item<ToolStripMenuItem>(menu).PerformClick();
        public bool PressKey(Keys k) { var m = new Message(); return ProcessCmdKey(ref m, k); }
        public List<string> Uids => model.DocShapes.Seq.Select(s => s.Uid).ToList();
        public string Add(ShapeBase s) => controller.ShapeAdd(s);
        public void Select(params string[] ids) { view.SelectShapeIDs.Clear(); view.SelectShapeIDs.AddRange(ids); }
        public ShapeBase Shape(string uid) => (ShapeBase)model.DocShapes.Dic[uid];

        public static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(All(k)));

        public static void Press(Form f, string text) => All(f).OfType<Button>().First(b => b.Text == text).PerformClick();

        // A step that clicks the button (or checks the radio button) of that text, if the dialog has one.
        public static Func<Form, bool> Press(string text) => f =>
        {
            var b = All(f).OfType<ButtonBase>().FirstOrDefault(x => x.Text == text);
            if (b == null) return false;
            if (b is RadioButton r) r.Checked = true; else ((Button)b).PerformClick();
            return true;
        };

        // A step that types the path into a file dialog's name box and clicks its Open/Save button.
        public static Func<Form, bool> FileName(string path) => f =>
        {
            var name = All(f).OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
            if (name == null || f.AcceptButton == null) return false;
            name.Text = path;
            ((Button)f.AcceptButton).PerformClick();
            return true;
        };

        // A step that works a dialog of type T.
        public static Func<Form, bool> On<T>(Action<T> work) where T : Form => f =>
        {
            if (!(f is T d)) return false;
            work(d);
            return true;
        };

        // The settings file lives beside the running program; the layout jobs write it, so it is put back after.
        public static void KeepSettings(Action job)
        {
            string file = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), EnvironmentData.FileName);
            byte[] old = File.Exists(file) ? File.ReadAllBytes(file) : null;
            try { job(); }
            finally { if (old != null) File.WriteAllBytes(file, old); else File.Delete(file); }
        }

        // Answers the modal dialogs of a job in order, each step given the topmost dialog until it takes it (returns true).
        // A dialog no step expects is closed, and after 30 s every dialog still open is, so nothing waits for ever;
        // a step that throws closes the rest, and its exception comes out where the answering ends.
        public static IDisposable Answer(params Func<Form, bool>[] steps) => new Answerer(steps);

        sealed class Answerer : IDisposable
        {
            readonly List<Func<Form, bool>> steps;
            readonly HashSet<Form> handled = new HashSet<Form>();
            readonly DateTime end = DateTime.Now.AddSeconds(30);
            Timer timer;
            ExceptionDispatchInfo error;

            public Answerer(Func<Form, bool>[] steps)
            {
                this.steps = steps.ToList();
                // Mono's file dialog opens in the folder it remembers in ~/.mono/mwf_config and, when that folder
                // is gone, answers OK with a warning instead of closing; the jobs' files are in the temp folder.
                Type.GetType("System.Windows.Forms.MWFConfig, " + typeof(Form).Assembly.FullName)?.GetMethod("SetValue", BindingFlags.Public | BindingFlags.Static)
                    ?.Invoke(null, new object[] { "FileDialog", "LastFolder", Path.GetTempPath() });
                Watch();
            }

            void Watch()
            {
                timer = new Timer { Interval = 100 };
                timer.Tick += Tick;
                timer.Start();
            }

            void Tick(object sender, EventArgs e)
            {
                bool late = DateTime.Now >= end;
                var top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && (late || !handled.Contains(f)));
                if (top == null) return;
                if (late || steps.Count == 0) { top.Close(); return; }
                // Mono does not tick a timer again while its Tick runs, so a dialog this step's click opens (and
                // whose modal loop runs inside this Tick) is left to a fresh timer; the step is taken off first.
                timer.Dispose();
                Watch();
                var step = steps[0];
                steps.RemoveAt(0);
                handled.Add(top);
                try
                {
                    if (!step(top)) { steps.Insert(0, step); handled.Remove(top); }
                }
                catch (Exception x)
                {
                    error = error ?? ExceptionDispatchInfo.Capture(x);
                    steps.Clear();
                    handled.Remove(top);
                }
            }

            public void Dispose()
            {
                timer.Dispose();
                error?.Throw();
            }
        }
    }
}
