/*
 * Lists, in draw order, every shape that carries custom data as one grid row per key, lets the
 * user edit only the value column, and rebuilds per-shape key/value lists from the grid. Setup
 * fills both the grid and shape_uids, and GetData reads both back, so GetData must run after Setup
 * on the same grid contents.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WelmeRex.Beldavia.SolriTia;
using WelmeRex.ShapeLib.VEShapes;
using WelmeRex.StdLib.BaseUtil;
using WelmeRex.StdLib.ExCollections;

namespace WelmeRex.Beldavia.BeldaviaDrawTool
{
	/// <summary>
	/// カスタムデータ一覧。カスタムデータを持つすべての図形のキーと値を一覧にし、値を編集させる。
	/// </summary>
	public class CustomDataListForm : Form
	{
		private DataGridView gridData;

		// カスタムデータを持つ図形ID（描画順）
		private List<string> shape_uids = new List<string>();

		public CustomDataListForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 図形のカスタムデータを一覧に表示する。カスタムデータを持つ図形が無ければ false。
		/// </summary>
		public bool Setup(TDicLinkedList<string, VEShape> shapes)
		{
			// Both are cleared so the form can be set up again without stale rows or IDs.
			shape_uids.Clear();
			gridData.Rows.Clear();
			foreach (VEShape s in shapes.Seq)
			{
				ShapeBase shp = s as ShapeBase;
				if (shp == null || shp.CustomData == null || shp.CustomData.Count == 0) continue;
				shape_uids.Add(shp.Uid);
				foreach (var p in shp.CustomData)
				{
					gridData.Rows.Add(shp.Uid, p.Key, p.Value);
				}
			}
			return shape_uids.Count > 0;
		}

		/// <summary>
		/// 図形IDごとの編集後のカスタムデータを返す。
		/// </summary>
		public List<Pack2<string, SortedList<string, string>>> GetData()
		{
			gridData.EndEdit();
			var dic = new Dictionary<string, SortedList<string, string>>();
			foreach (string uid in shape_uids)
			{
				dic.Add(uid, new SortedList<string, string>());
			}
			foreach (DataGridViewRow r in gridData.Rows)
			{
				// Columns 0 and 1 are read-only, so each row still maps to its shape and key; an
				// emptied value cell is stored as an empty string.
				dic[(string)r.Cells[0].Value][(string)r.Cells[1].Value] = (r.Cells[2].Value as string) ?? "";
			}
			var ret = new List<Pack2<string, SortedList<string, string>>>(shape_uids.Count);
			// Walks shape_uids instead of the dictionary so the result keeps draw order.
			foreach (string uid in shape_uids)
			{
				ret.Add(new Pack2<string, SortedList<string, string>>(uid, dic[uid]));
			}
			return ret;
		}

		private void InitializeComponent()
		{
			this.gridData = new DataGridView();
			((System.ComponentModel.ISupportInitialize)(this.gridData)).BeginInit();
			this.SuspendLayout();
			//
			// gridData
			//
			this.gridData.AllowUserToAddRows = false;
			this.gridData.AllowUserToDeleteRows = false;
			this.gridData.RowHeadersVisible = false;
			this.gridData.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			this.gridData.Columns.Add("uid", "図形ID");
			this.gridData.Columns.Add("key", "キー");
			this.gridData.Columns.Add("value", "値");
			this.gridData.Columns[0].ReadOnly = true;
			this.gridData.Columns[1].ReadOnly = true;
			this.gridData.Location = new Point(12, 12);
			this.gridData.Size = new Size(440, 300);
			this.gridData.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.gridData.TabIndex = 0;

			Button buttonOK = new Button() { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(296, 324), Size = new Size(75, 25), TabIndex = 1,
				Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			Button buttonCancel = new Button() { Text = "キャンセル", DialogResult = DialogResult.Cancel, Location = new Point(377, 324), Size = new Size(75, 25), TabIndex = 2,
				Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			//
			// CustomDataListForm
			//
			this.CancelButton = buttonCancel;
			this.ClientSize = new Size(464, 361);
			this.Controls.Add(this.gridData);
			this.Controls.Add(buttonOK);
			this.Controls.Add(buttonCancel);
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "カスタムデータ一覧";
			((System.ComponentModel.ISupportInitialize)(this.gridData)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
