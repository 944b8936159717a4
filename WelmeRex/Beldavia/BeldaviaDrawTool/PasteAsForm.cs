/*
 * Dialog that lets the user choose one clipboard format to paste. Callers add display name and
 * format pairs with AddPastable, then call Setup to fill the list. GetResult maps the selected row
 * back to its format through pastables, whose order matches the list rows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WelmeRex.StdLib.BaseUtil;

namespace WelmeRex.Beldavia.BeldaviaDrawTool
{
	/// <summary>
	/// 形式を選択して貼り付け。AddPastable で渡された形式の中から一つを選ばせる。
	/// </summary>
	public class PasteAsForm : Form
	{
		private ListBox listBoxFormats;
		private Button buttonOK;
		private Button buttonCancel;

		// 表示名と形式名の組（追加順）
		private List<Pack2<string, string>> pastables = new List<Pack2<string, string>>();

		public PasteAsForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 貼り付け可能な形式を追加する。
		/// </summary>
		/// <param name="displayName">表示名</param>
		/// <param name="format">クリップボード形式名</param>
		public void AddPastable(string displayName, string format)
		{
			pastables.Add(new Pack2<string, string>(displayName, format));
		}

		/// <summary>
		/// 追加された形式を一覧に表示し、先頭を選択する。
		/// </summary>
		public void Setup()
		{
			listBoxFormats.Items.Clear();
			foreach (var p in pastables)
			{
				listBoxFormats.Items.Add(p.Member1);
			}
			if (listBoxFormats.Items.Count > 0)
			{
				listBoxFormats.SelectedIndex = 0;
			}
			// With no formats, OK stays disabled, so the dialog can only be cancelled.
			buttonOK.Enabled = (listBoxFormats.Items.Count > 0);
		}

		/// <summary>
		/// 選ばれた形式名を返す。選ばれていなければ null。
		/// </summary>
		public string GetResult()
		{
			int i = listBoxFormats.SelectedIndex;
			if (i < 0) return null;
			return pastables[i].Member2;
		}

		private void listBoxFormats_DoubleClick(object sender, EventArgs e)
		{
			if (listBoxFormats.SelectedIndex < 0) return;
			// Setting DialogResult closes the modal dialog, the same as pressing OK.
			DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this.listBoxFormats = new ListBox();
			this.buttonOK = new Button();
			this.buttonCancel = new Button();
			this.SuspendLayout();
			//
			// listBoxFormats
			//
			this.listBoxFormats.Location = new Point(12, 12);
			this.listBoxFormats.Size = new Size(240, 100);
			this.listBoxFormats.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.listBoxFormats.TabIndex = 0;
			this.listBoxFormats.DoubleClick += new EventHandler(this.listBoxFormats_DoubleClick);
			//
			// buttonOK
			//
			this.buttonOK.Location = new Point(96, 124);
			this.buttonOK.Size = new Size(75, 25);
			this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			this.buttonOK.DialogResult = DialogResult.OK;
			//
			// buttonCancel
			//
			this.buttonCancel.Location = new Point(177, 124);
			this.buttonCancel.Size = new Size(75, 25);
			this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "キャンセル";
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			//
			// PasteAsForm
			//
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(264, 161);
			this.Controls.Add(this.listBoxFormats);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "形式を選択して貼り付け";
			this.ResumeLayout(false);
		}
	}
}
