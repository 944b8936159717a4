/*
 * Shows an exception in a form: ExMessage walks the exception and its InnerException chain into
 * one text block for a read-only, unwrapped, scrollable text box, and puts the outermost message
 * after the prefix in the title label.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace WelmeRex.GuiLib.ExceptionDialogs
{
    /// <summary>
    /// 例外の内容（メッセージ・種類・スタックトレース・内部例外）を表示するダイアログ
    /// </summary>
    public class ExceptionDialog : Form
    {
        private Label labelTitle;
        private TextBox textBoxDetail;
        private Panel panelButtons;
        private Button buttonOK;

        public ExceptionDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 表示する例外を設定する
        /// </summary>
        public void ExMessage(Exception e)
        {
            var sb = new StringBuilder();
            int depth = 0;
            // Each level adds message, full type name and stack trace; levels after the first get
            // a numbered separator, so an exception with two inner ones gives separators 1 and 2.
            for (Exception ex = e; ex != null; ex = ex.InnerException, depth++)
            {
                if (depth > 0)
                {
                    sb.AppendLine();
                    sb.AppendLine("---- 内部例外 " + depth + " ----");
                }
                sb.AppendLine("メッセージ: " + ex.Message);
                sb.AppendLine("種類: " + ex.GetType().FullName);
                sb.AppendLine("スタックトレース:");
                sb.AppendLine(ex.StackTrace ?? "(なし)");
            }

            // A null e leaves the detail text empty and the title holding only its prefix.
            this.labelTitle.Text = "エラーが発生しました: " + (e == null ? string.Empty : e.Message);
            this.textBoxDetail.Text = sb.ToString();
            // Leaves the caret at the start with nothing selected.
            this.textBoxDetail.Select(0, 0);
        }

        /// <summary>
        /// The text box is added first so the later-added top label and bottom panel dock before
        /// it, and it fills what is left; OK is both accept and cancel button, so Enter and Esc
        /// both close through it.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelTitle = new Label();
            this.textBoxDetail = new TextBox();
            this.panelButtons = new Panel();
            this.buttonOK = new Button();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.AutoEllipsis = true;
            this.labelTitle.Dock = DockStyle.Top;
            this.labelTitle.Padding = new Padding(8, 8, 8, 0);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new Size(480, 32);
            this.labelTitle.Text = "エラーが発生しました";
            // 
            // textBoxDetail
            // 
            this.textBoxDetail.Dock = DockStyle.Fill;
            this.textBoxDetail.Multiline = true;
            this.textBoxDetail.ReadOnly = true;
            this.textBoxDetail.ScrollBars = ScrollBars.Both;
            this.textBoxDetail.WordWrap = false;
            this.textBoxDetail.Name = "textBoxDetail";
            this.textBoxDetail.TabIndex = 1;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(392, 8);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(80, 24);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonOK);
            this.panelButtons.Dock = DockStyle.Bottom;
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new Size(480, 40);
            // 
            // ExceptionDialog
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonOK;
            this.ClientSize = new Size(480, 320);
            this.Controls.Add(this.textBoxDetail);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.labelTitle);
            this.MinimizeBox = false;
            this.Name = "ExceptionDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "エラー";
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
