/*
 * Dialog that shows one shape's custom data as key and value rows and hands it back as a sorted
 * list. A caller loads it with Setup, shows it modally and reads GetData after OK. The OK handler
 * refuses duplicate non-empty keys before the form closes. Cancel closes through its own
 * DialogResult with no check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WelmeRex.Beldavia.BeldaviaDataUIs
{
    /// <summary>
    /// 1つの図形のカスタムデータ(キーと値)を編集するフォーム
    /// </summary>
    public class CustomDataForm : Form
    {
        /// <summary>
        /// コンポーネント
        /// </summary>
        private IContainer components;

        /// <summary>
        /// ラベル：図形ID
        /// </summary>
        private Label labelUid;

        /// <summary>
        /// 表：キーと値
        /// </summary>
        private DataGridView dataGridView;

        /// <summary>
        /// 列：キー
        /// </summary>
        private DataGridViewTextBoxColumn columnKey;

        /// <summary>
        /// 列：値
        /// </summary>
        private DataGridViewTextBoxColumn columnValue;

        /// <summary>
        /// ボタン：OK
        /// </summary>
        private Button buttonOK;

        /// <summary>
        /// ボタン：キャンセル
        /// </summary>
        private Button buttonCancel;

        /// <summary>
        /// カスタムデータ編集フォーム
        /// </summary>
        public CustomDataForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// カスタムデータを表に写す(参照は保持しない)
        /// </summary>
        /// <param name="data">カスタムデータ(null はデータ無し)</param>
        /// <param name="uid">図形ID</param>
        public void Setup(SortedList<string, string> data, string uid)
        {
            labelUid.Text = "図形ID : " + uid;
            // Clearing first makes a repeated call replace the rows instead of adding to them;
            // null data leaves only the grid's new-entry row.
            dataGridView.Rows.Clear();
            if (data == null) return;
            // Rows appear in the SortedList's key order, so for keys "b" and "a" the grid shows
            // "a" first and then "b".
            foreach (KeyValuePair<string, string> kv in data)
            {
                dataGridView.Rows.Add(kv.Key, kv.Value);
            }
        }

        /// <summary>
        /// 入力されたカスタムデータを返す
        /// </summary>
        /// <returns>カスタムデータ。行が無ければ null</returns>
        public SortedList<string, string> GetData()
        {
            // Rows with an empty key are dropped; no rows give null, the shape's "no custom data".
            SortedList<string, string> ret = new SortedList<string, string>();
            foreach (DataGridViewRow row in dataGridView.Rows)
            {
                // The blank row the grid keeps for new input holds no data and is skipped.
                if (row.IsNewRow) continue;
                string key = cellText(row.Cells[0]);
                if (key.Length == 0) continue;
                // Indexer assignment keeps the later row's value for a repeated key instead of
                // throwing.
                ret[key] = cellText(row.Cells[1]);
            }
            return ret.Count == 0 ? null : ret;
        }

        /// <summary>
        /// セルの文字列(null は空文字)
        /// </summary>
        private static string cellText(DataGridViewCell cell)
        {
            return cell.Value == null ? "" : cell.Value.ToString();
        }

        /// <summary>
        /// OK：キーの重複があれば閉じない
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Commits a cell still being edited, so a key that was typed but not yet confirmed is
            // checked too.
            dataGridView.EndEdit();
            HashSet<string> keys = new HashSet<string>();
            foreach (DataGridViewRow row in dataGridView.Rows)
            {
                if (row.IsNewRow) continue;
                string key = cellText(row.Cells[0]);
                // Blank keys are skipped here as in GetData, so several rows with blank keys do
                // not count as duplicates.
                if (key.Length == 0) continue;
                if (!keys.Add(key))
                {
                    // The first repeated key found is reported, with the form's title as caption,
                    // and the dialog stays open.
                    MessageBox.Show(this, "キー「" + key + "」が重複しています", Text);
                    return;
                }
            }
            // The OK button has no DialogResult of its own, so this assignment is what closes the
            // modal form.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// コンポーネントの Dispose()
        /// </summary>
        /// <param name="disposing">管理リソースを破棄する場合は true、破棄しない場合は false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// コンポーネントの初期化
        /// </summary>
        private void InitializeComponent()
        {
            labelUid = new Label();
            dataGridView = new DataGridView();
            columnKey = new DataGridViewTextBoxColumn();
            columnValue = new DataGridViewTextBoxColumn();
            buttonOK = new Button();
            buttonCancel = new Button();
            ((ISupportInitialize)dataGridView).BeginInit();
            SuspendLayout();
            // 
            // labelUid
            // 
            labelUid.AutoSize = true;
            labelUid.Location = new Point(12, 12);
            labelUid.Name = "labelUid";
            labelUid.TabIndex = 0;
            // 
            // columnKey
            // 
            columnKey.HeaderText = "キー";
            columnKey.Name = "columnKey";
            columnKey.Width = 160;
            // 
            // columnValue
            // 
            columnValue.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            columnValue.HeaderText = "値";
            columnValue.Name = "columnValue";
            // 
            // dataGridView
            // 
            dataGridView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridView.Columns.AddRange(new DataGridViewColumn[] { columnKey, columnValue });
            dataGridView.Location = new Point(12, 40);
            dataGridView.Name = "dataGridView";
            dataGridView.RowHeadersWidth = 24;
            dataGridView.Size = new Size(456, 256);
            dataGridView.TabIndex = 1;
            // 
            // buttonOK
            // 
            buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonOK.Location = new Point(312, 311);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(75, 25);
            buttonOK.TabIndex = 2;
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.Click += buttonOK_Click;
            // 
            // buttonCancel
            // 
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(393, 311);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 25);
            buttonCancel.TabIndex = 3;
            buttonCancel.Text = "キャンセル";
            buttonCancel.UseVisualStyleBackColor = true;
            // 
            // CustomDataForm
            // 
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            ClientSize = new Size(480, 348);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Controls.Add(dataGridView);
            Controls.Add(labelUid);
            MinimizeBox = false;
            MaximizeBox = false;
            Name = "CustomDataForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "カスタムデータ";
            ((ISupportInitialize)dataGridView).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
