/*
 * Dialog that edits a copy of the shortcut table, which maps each key combination to one command.
 * The user picks a command in the list, presses a key in the read-only box, and assigns or clears
 * it. Every change goes into work, and UpdateList redraws the key column. Only GetData hands the
 * edits back, so cancelling leaves the caller's object untouched.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WelmeRex.Beldavia.BeldaviaDrawTool
{
	/// <summary>
	/// ショートカットキー設定。コマンドごとにキー（修飾キー込み）を割り当てる。
	/// 一つのキーは一つのコマンドにだけ割り当てられる。
	/// </summary>
	public class KeyCustomizeForm : Form
	{
		private ListView listViewCommands;
		private TextBox textBoxKey;
		private Button buttonAssign;
		private Button buttonClear;

		private ShortcutCommand work = new ShortcutCommand();
		/// <summary>
		/// Same order as the list view rows, so row i is command coms[i].
		/// </summary>
		private List<ShortcutCommand.Coms> coms = new List<ShortcutCommand.Coms>();
		private Keys input_key = Keys.None;

		public KeyCustomizeForm()
		{
			InitializeComponent();
			foreach (ShortcutCommand.Coms c in Enum.GetValues(typeof(ShortcutCommand.Coms)))
			{
				if (c == ShortcutCommand.Coms.Unknown) continue;
				coms.Add(c);
				listViewCommands.Items.Add(new ListViewItem(new string[] { ShortcutCommand.GetCommandName(c), "" }));
			}
		}

		/// <summary>
		/// 設定を画面に表示する。渡されたオブジェクトは変更しない。
		/// </summary>
		public void SetUI(ShortcutCommand sc)
		{
			work = (ShortcutCommand)sc.Clone();
			UpdateList();
		}

		/// <summary>
		/// 編集後の設定を新しいオブジェクトで返す。
		/// </summary>
		public ShortcutCommand GetData()
		{
			return (ShortcutCommand)work.Clone();
		}

		private void UpdateList()
		{
			for (int i = 0; i < coms.Count; i++)
			{
				listViewCommands.Items[i].SubItems[1].Text = work.ShortcutKeyStr(coms[i]);
			}
		}

		private void textBoxKey_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			// Tab や Enter なども入力キーとして受け取る
			e.IsInputKey = true;
		}

		private void textBoxKey_KeyDown(object sender, KeyEventArgs e)
		{
			e.Handled = true;
			e.SuppressKeyPress = true;
			// 修飾キーだけでは割り当てない
			if (e.KeyCode == Keys.ShiftKey || e.KeyCode == Keys.ControlKey || e.KeyCode == Keys.Menu)
			{
				return;
			}
			// KeyData includes the modifiers, so Ctrl+S is stored as S combined with Control.
			input_key = e.KeyData;
			// A throwaway table with the placeholder Unknown command reuses ShortcutKeyStr to
			// format the pressed key for display.
			ShortcutCommand disp = new ShortcutCommand();
			disp.Shortcuts.Add(input_key, ShortcutCommand.Coms.Unknown);
			textBoxKey.Text = disp.ShortcutKeyStr(ShortcutCommand.Coms.Unknown);
		}

		private void buttonAssign_Click(object sender, EventArgs e)
		{
			if (listViewCommands.SelectedIndices.Count == 0 || input_key == Keys.None) return;
			// 他のコマンドに割り当て済みのキーは付け替える
			work.Shortcuts[input_key] = coms[listViewCommands.SelectedIndices[0]];
			UpdateList();
		}

		private void buttonClear_Click(object sender, EventArgs e)
		{
			if (listViewCommands.SelectedIndices.Count == 0) return;
			ShortcutCommand.Coms c = coms[listViewCommands.SelectedIndices[0]];
			// Keys are collected first so the table is not changed while it is being enumerated.
			List<Keys> keys = new List<Keys>();
			foreach (var p in work.Shortcuts)
			{
				if (p.Value == c) keys.Add(p.Key);
			}
			foreach (Keys k in keys)
			{
				work.Shortcuts.Remove(k);
			}
			UpdateList();
		}

		private void InitializeComponent()
		{
			this.listViewCommands = new ListView();
			this.textBoxKey = new TextBox();
			this.buttonAssign = new Button();
			this.buttonClear = new Button();
			this.SuspendLayout();
			//
			// listViewCommands
			//
			this.listViewCommands.View = View.Details;
			this.listViewCommands.FullRowSelect = true;
			this.listViewCommands.MultiSelect = false;
			this.listViewCommands.HideSelection = false;
			this.listViewCommands.Columns.Add("コマンド", 160);
			this.listViewCommands.Columns.Add("ショートカットキー", 160);
			this.listViewCommands.Location = new Point(12, 12);
			this.listViewCommands.Size = new Size(340, 260);
			this.listViewCommands.TabIndex = 0;
			//
			// textBoxKey
			//
			this.Controls.Add(new Label() { Text = "キー", AutoSize = true, Location = new Point(12, 287) });
			this.textBoxKey.Location = new Point(56, 284);
			this.textBoxKey.Size = new Size(136, 21);
			this.textBoxKey.ReadOnly = true;
			this.textBoxKey.TabIndex = 1;
			this.textBoxKey.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBoxKey_PreviewKeyDown);
			this.textBoxKey.KeyDown += new KeyEventHandler(this.textBoxKey_KeyDown);
			//
			// buttonAssign
			//
			this.buttonAssign.Location = new Point(198, 282);
			this.buttonAssign.Size = new Size(75, 25);
			this.buttonAssign.TabIndex = 2;
			this.buttonAssign.Text = "割り当て";
			this.buttonAssign.Click += new EventHandler(this.buttonAssign_Click);
			//
			// buttonClear
			//
			this.buttonClear.Location = new Point(277, 282);
			this.buttonClear.Size = new Size(75, 25);
			this.buttonClear.TabIndex = 3;
			this.buttonClear.Text = "解除";
			this.buttonClear.Click += new EventHandler(this.buttonClear_Click);

			Button buttonOK = new Button() { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(196, 320), Size = new Size(75, 25), TabIndex = 4 };
			Button buttonCancel = new Button() { Text = "キャンセル", DialogResult = DialogResult.Cancel, Location = new Point(277, 320), Size = new Size(75, 25), TabIndex = 5 };
			//
			// KeyCustomizeForm
			//
			this.CancelButton = buttonCancel;
			this.ClientSize = new Size(364, 357);
			this.Controls.Add(this.listViewCommands);
			this.Controls.Add(this.textBoxKey);
			this.Controls.Add(this.buttonAssign);
			this.Controls.Add(this.buttonClear);
			this.Controls.Add(buttonOK);
			this.Controls.Add(buttonCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "ショートカットキー設定";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
