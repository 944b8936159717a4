/*
 * Builds a tabbed settings dialog over one shared data object. Each page pairs its own data and UI
 * with validation and apply callbacks, and the sheet sees pages only through the interface. On OK
 * or Apply the sheet validates every page, and only if all pass does it apply each page in the
 * order added and then raise its own Apply event; otherwise it shows the collected messages and
 * stays open. AddPage grows the form so the largest page fits.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WelmeRex.GuiLib.PropertySheets
{
    /// <summary>
    /// シートから見たページ：ページデータとUIの型によらずに扱う
    /// </summary>
    /// <typeparam name="TS">シートのデータ</typeparam>
    public interface IPropertyPage<TS>
    {
        /// <summary>
        /// タブの見出し
        /// </summary>
        string Title { get; }

        /// <summary>
        /// タブに載せるUI
        /// </summary>
        Control PageControl { get; }

        /// <summary>
        /// 入力を検証する：問題があればmsgsに追加してfalse
        /// </summary>
        bool Validate(TS sdat, List<string> msgs);

        /// <summary>
        /// 入力をデータに反映する
        /// </summary>
        void ApplyPage(TS sdat);
    }

    /// <summary>
    /// プロパティページ
    /// </summary>
    /// <typeparam name="TS">シートのデータ</typeparam>
    /// <typeparam name="TP">ページのデータ</typeparam>
    /// <typeparam name="TUI">ページのUI</typeparam>
    public class TPropertyPage<TS, TP, TUI> : IPropertyPage<TS> where TUI : ScrollableControl
    {
        /// <summary>
        /// Receives the shared sheet data plus this page's data and UI, so a handler can copy UI
        /// values into either.
        /// </summary>
        public delegate void ApplyEventHandler(TS sdat, TP pdat, TUI ui);

        /// <summary>
        /// Returns false to block applying, appending its messages to the list shared by all pages.
        /// </summary>
        public delegate bool ValidFuncDelegate(TS sdat, TP pdat, TUI ui, List<string> msgs);

        /// <summary>
        /// ページのデータ
        /// </summary>
        protected TP page_data;

        /// <summary>
        /// 作成子
        /// </summary>
        /// <param name="pageData">ページのデータ</param>
        /// <param name="ui">ページのUI</param>
        /// <param name="title">タブの見出し</param>
        public TPropertyPage(TP pageData, TUI ui, string title)
        {
            // The page data is only passed on to the callbacks.
            this.page_data = pageData;
            this.UserInterface = ui;
            this.Title = title;
        }

        /// <summary>
        /// ページのUI
        /// </summary>
        public TUI UserInterface { get; }

        public string Title { get; }

        /// <summary>
        /// Exposes the UI as a plain Control so the sheet needs no UI type.
        /// </summary>
        Control IPropertyPage<TS>.PageControl { get { return this.UserInterface; } }

        /// <summary>
        /// OK・適用時：入力を反映する
        /// </summary>
        public event ApplyEventHandler Apply;

        /// <summary>
        /// OK・適用時：反映の前に入力を検証する（null=常に成功）
        /// </summary>
        public ValidFuncDelegate ValidFunc { get; set; }

        bool IPropertyPage<TS>.Validate(TS sdat, List<string> msgs)
        {
            if (this.ValidFunc == null)
                return true;
            return this.ValidFunc(sdat, this.page_data, this.UserInterface, msgs);
        }

        void IPropertyPage<TS>.ApplyPage(TS sdat)
        {
            // With no subscribers nothing happens; several handlers run in subscription order.
            this.Apply?.Invoke(sdat, this.page_data, this.UserInterface);
        }
    }

    /// <summary>
    /// タブでページを並べたプロパティシート
    /// </summary>
    /// <typeparam name="T">シートのデータ</typeparam>
    public class TPropertySheet<T> : Form
    {
        public delegate void ApplyEventHandler(T sdat, TPropertySheet<T> sheet);

        /// <summary>
        /// シートのデータ
        /// </summary>
        protected T sheet_data;

        /// <summary>
        /// 追加順のページ
        /// </summary>
        protected List<IPropertyPage<T>> pages = new List<IPropertyPage<T>>();

        private TabControl tabControl;
        private FlowLayoutPanel panelButtons;
        private Button buttonOK;
        private Button buttonCancel;
        private Button buttonApply;
        private Button buttonHelp;

        /// <summary>
        /// 作成子
        /// </summary>
        /// <param name="data">シートのデータ：各ページのApplyに渡す</param>
        public TPropertySheet(T data)
        {
            this.sheet_data = data;
            InitializeComponent();
        }

        /// <summary>
        /// すべてのページが反映された後に発生する
        /// </summary>
        public event ApplyEventHandler Apply;

        /// <summary>
        /// ヘルプボタンの表示
        /// </summary>
        public bool VisibleHelp
        {
            get { return this.visible_help; }
            set
            {
                this.visible_help = value;
                // A hidden button in the flow panel takes no space.
                this.buttonHelp.Visible = value;
            }
        }
        /// <summary>
        /// Starts true, matching the button's initial visibility.
        /// </summary>
        private bool visible_help = true;

        /// <summary>
        /// ページを追加する：１ページに１タブ、UIはタブ全体に広げる
        /// </summary>
        public void AddPage(IPropertyPage<T> page)
        {
            this.pages.Add(page);

            Control ui = page.PageControl;
            Size ui_size = ui.Size;     // Dock=Fillで縮む前の大きさ
            var tab = new TabPage(page.Title);
            ui.Dock = DockStyle.Fill;
            tab.Controls.Add(ui);
            this.tabControl.TabPages.Add(tab);

            // 一番大きいページが入る大きさにする（タブ見出しとボタン欄の分を足す）
            Size need = new Size(ui_size.Width + 16, ui_size.Height + 32 + this.panelButtons.Height);
            // Only grows: from 400×300 with a 40-high button panel, a 300×300 page needs 316×372
            // and gives 400×372; a later 500×150 page needs 516×222 and gives 516×372.
            this.ClientSize = new Size(Math.Max(this.ClientSize.Width, need.Width), Math.Max(this.ClientSize.Height, need.Height));
        }

        /// <summary>
        /// すべてのページのValidFuncを実行し、すべて成功したら各ページのApply、シートのApplyの順に実行する
        /// </summary>
        /// <param name="msgs">検証で失敗したページのメッセージ</param>
        /// <returns>true=反映した</returns>
        public bool ApplyPages(List<string> msgs)
        {
            // Every page is validated even after one fails, so msgs gathers all problems at once.
            bool valid = true;
            foreach (var pg in this.pages)
            {
                if (!pg.Validate(this.sheet_data, msgs))
                    valid = false;
            }
            if (!valid)
                return false;

            // Reached only when all pages passed, so no page is applied when any fails validation.
            foreach (var pg in this.pages)
                pg.ApplyPage(this.sheet_data);

            // Raised last, so handlers see the data after every page has applied.
            this.Apply?.Invoke(this.sheet_data, this);
            return true;
        }

        /// <summary>
        /// 反映する：失敗したらメッセージを表示する
        /// </summary>
        private bool ApplyWithMessage()
        {
            var msgs = new List<string>();
            if (this.ApplyPages(msgs))
                return true;

            // Messages are shown one per line with the form's caption as title.
            MessageBox.Show(this, string.Join(Environment.NewLine, msgs), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // On failure the dialog stays open with the entries intact.
            if (this.ApplyWithMessage())
            {
                this.DialogResult = DialogResult.OK;
                // DialogResult is set before closing so the caller sees OK.
                this.Close();
            }
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            // The dialog stays open either way; failure messages were already shown.
            this.ApplyWithMessage();
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            // Raises the form's HelpRequested event with the mouse position in screen coordinates.
            this.OnHelpRequested(new HelpEventArgs(Control.MousePosition));
        }

        /// <summary>
        /// With RightToLeft flow the first control added sits at the right edge, so from the right
        /// the buttons read Help, Apply, Cancel, OK; Cancel closes without applying, but changes
        /// already sent by Apply stay.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl = new TabControl();
            this.panelButtons = new FlowLayoutPanel();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.buttonApply = new Button();
            this.buttonHelp = new Button();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Dock = DockStyle.Fill;
            this.tabControl.Name = "tabControl";
            this.tabControl.TabIndex = 0;
            // 
            // buttons (右から OK, キャンセル, 適用, ヘルプ の順に並べる)
            // 
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new Size(80, 24);
            this.buttonHelp.TabIndex = 4;
            this.buttonHelp.Text = "ヘルプ(&H)";
            this.buttonHelp.Click += new EventHandler(this.buttonHelp_Click);

            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new Size(80, 24);
            this.buttonApply.TabIndex = 3;
            this.buttonApply.Text = "適用(&A)";
            this.buttonApply.Click += new EventHandler(this.buttonApply_Click);

            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(80, 24);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "キャンセル";

            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(80, 24);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonHelp);
            this.panelButtons.Controls.Add(this.buttonApply);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Controls.Add(this.buttonOK);
            this.panelButtons.Dock = DockStyle.Bottom;
            this.panelButtons.FlowDirection = FlowDirection.RightToLeft;
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Padding = new Padding(4);
            this.panelButtons.Size = new Size(400, 40);
            // 
            // TPropertySheet
            // 
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(400, 300);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.panelButtons);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TPropertySheet";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
