/*
 * Shows a fixed-size dialog with the program name and the executing assembly's version number; its
 * single OK button serves as both accept and cancel button.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace WelmeRex.Beldavia.BeldaviaDrawTool
{
	/// <summary>
	/// バージョン情報。プログラム名とアセンブリのバージョンを表示する。
	/// </summary>
	public class VerForm : Form
	{
		private Label labelName;
		private Label labelVersion;
		private Button buttonOK;

		public VerForm()
		{
			InitializeComponent();
			labelVersion.Text = "バージョン " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
		}

		private void InitializeComponent()
		{
			this.labelName = new Label();
			this.labelVersion = new Label();
			this.buttonOK = new Button();
			this.SuspendLayout();
			//
			// labelName
			//
			this.labelName.AutoSize = true;
			this.labelName.Location = new Point(16, 16);
			this.labelName.Text = "アイエスドローツール";
			//
			// labelVersion
			//
			this.labelVersion.AutoSize = true;
			this.labelVersion.Location = new Point(16, 40);
			//
			// buttonOK
			//
			this.buttonOK.Location = new Point(177, 72);
			this.buttonOK.Size = new Size(75, 25);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			this.buttonOK.DialogResult = DialogResult.OK;
			//
			// VerForm
			//
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonOK;
			this.ClientSize = new Size(264, 109);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.labelVersion);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "バージョン情報";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
