/*
 * Dialog listing each shape whose main edge holds text, one row per shape with its ID, kind name
 * and editable text. Apply and OK commit the current cell edit and raise Apply, after which
 * GetData reads every row's ID and text back. Cancel closes without raising it, though earlier
 * Apply presses have already raised it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WelmeRex.Beldavia.SolriTia;
using WelmeRex.ShapeLib.VEShapes;
using WelmeRex.StdLib.BaseUtil;

namespace WelmeRex.Beldavia.BeldaviaDrawTool
{
	/// <summary>
	/// 文字列シェイプ一覧。本体エッジが文字列を持つ図形の文字列を一覧で編集する。
	/// 適用と OK で Apply を通知する。
	/// </summary>
	public class ShapeTextListForm : Form
	{
		private DataGridView gridText;

		/// <summary>
		/// 適用または OK が押された
		/// </summary>
		public event Action Apply;

		public ShapeTextListForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 文字列を持つ図形を一覧に表示する。該当する図形が無ければ false。
		/// </summary>
		public bool Setup(Dictionary<string, VEShape> dic)
		{
			gridText.Rows.Clear();
			foreach (var p in dic)
			{
				ShapeBase shp = p.Value as ShapeBase;
				if (shp == null) continue;
				ITextParamHolder tp = shp.GetMainEdge() as ITextParamHolder;
				if (tp == null) continue;
				// Row order follows the dictionary's enumeration order.
				gridText.Rows.Add(p.Key, shp.ShapeDispName, tp.TextParam.DispText);
			}
			return gridText.Rows.Count > 0;
		}

		/// <summary>
		/// 図形IDと編集後の文字列の組を返す。
		/// </summary>
		public List<Pack2<string, string>> GetData()
		{
			gridText.EndEdit();
			var ret = new List<Pack2<string, string>>(gridText.Rows.Count);
			foreach (DataGridViewRow r in gridText.Rows)
			{
				ret.Add(new Pack2<string, string>((string)r.Cells[0].Value, (r.Cells[2].Value as string) ?? ""));
			}
			return ret;
		}

		private void buttonApply_Click(object sender, EventArgs e)
		{
			gridText.EndEdit();
			if (Apply != null) Apply();
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			buttonApply_Click(sender, e);
			// OK has no DialogResult of its own, so the dialog closes only after Apply has been
			// raised.
			DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this.gridText = new DataGridView();
			((System.ComponentModel.ISupportInitialize)(this.gridText)).BeginInit();
			this.SuspendLayout();
			//
			// gridText
			//
			this.gridText.AllowUserToAddRows = false;
			this.gridText.AllowUserToDeleteRows = false;
			this.gridText.RowHeadersVisible = false;
			this.gridText.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			this.gridText.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
			this.gridText.Columns.Add("uid", "図形ID");
			this.gridText.Columns.Add("kind", "種類");
			this.gridText.Columns.Add("text", "文字列");
			this.gridText.Columns[0].ReadOnly = true;
			this.gridText.Columns[1].ReadOnly = true;
			this.gridText.Columns[2].FillWeight = 200;
			this.gridText.Columns[2].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
			this.gridText.Location = new Point(12, 12);
			this.gridText.Size = new Size(440, 300);
			this.gridText.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.gridText.TabIndex = 0;

			Button buttonOK = new Button() { Text = "OK", Location = new Point(215, 324), Size = new Size(75, 25), TabIndex = 1,
				Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			buttonOK.Click += new EventHandler(this.buttonOK_Click);
			Button buttonCancel = new Button() { Text = "キャンセル", DialogResult = DialogResult.Cancel, Location = new Point(296, 324), Size = new Size(75, 25), TabIndex = 2,
				Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			Button buttonApply = new Button() { Text = "適用", Location = new Point(377, 324), Size = new Size(75, 25), TabIndex = 3,
				Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			buttonApply.Click += new EventHandler(this.buttonApply_Click);
			//
			// ShapeTextListForm
			//
			this.CancelButton = buttonCancel;
			this.ClientSize = new Size(464, 361);
			this.Controls.Add(this.gridText);
			this.Controls.Add(buttonOK);
			this.Controls.Add(buttonCancel);
			this.Controls.Add(buttonApply);
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "文字列シェイプ一覧";
			this.ResumeLayout(false);
		}
	}
}
