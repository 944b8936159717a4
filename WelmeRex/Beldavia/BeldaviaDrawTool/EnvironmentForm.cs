/*
 * Dialog that shows the drawing environment settings as numeric boxes, drop-down lists and
 * checkboxes, and writes the edited values back. Each drop-down is backed by a pair of static
 * arrays: the names array fills the list, and the vals entry at the same index is the value it
 * stands for. Setup maps each value to an index, and GetData maps each index back. Setup must run
 * before GetData, since GetData indexes the arrays with each SelectedIndex.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace WelmeRex.Beldavia.BeldaviaDrawTool
{
	/// <summary>
	/// 環境設定。選択マージン、頂点サイズ、描画品質、マウスホイール操作、追加選択キーを編集する。
	/// </summary>
	public class EnvironmentForm : Form
	{
		/// <summary>
		/// Parallel to smooth_names: entry i is what the i-th list item means, so both arrays must
		/// keep the same order and length; the same holds for the text, wheel and modifier-key
		/// pairs below.
		/// </summary>
		private static readonly SmoothingMode[] smooth_vals =
			{ SmoothingMode.Default, SmoothingMode.HighSpeed, SmoothingMode.HighQuality, SmoothingMode.None, SmoothingMode.AntiAlias };
		private static readonly string[] smooth_names =
			{ "標準", "高速", "高品質", "なし", "アンチエイリアス" };

		private static readonly TextRenderingHint[] text_vals =
			{ TextRenderingHint.SystemDefault, TextRenderingHint.SingleBitPerPixelGridFit, TextRenderingHint.SingleBitPerPixel,
			  TextRenderingHint.AntiAliasGridFit, TextRenderingHint.AntiAlias, TextRenderingHint.ClearTypeGridFit };
		private static readonly string[] text_names =
			{ "システム標準", "グリッド合わせ", "アンチエイリアスなし", "グリッド合わせアンチエイリアス", "アンチエイリアス", "ClearType" };

		/// <summary>
		/// Shared by the three wheel drop-downs (plain, Shift and Ctrl).
		/// </summary>
		private static readonly EnvironmentData.MouseWheelOperations[] wheel_vals =
			{ EnvironmentData.MouseWheelOperations.Nothing, EnvironmentData.MouseWheelOperations.VScroll,
			  EnvironmentData.MouseWheelOperations.HScroll, EnvironmentData.MouseWheelOperations.Zoom };
		private static readonly string[] wheel_names =
			{ "なし", "縦スクロール", "横スクロール", "拡大縮小" };

		private static readonly Keys[] modkey_vals = { Keys.None, Keys.Shift, Keys.Control, Keys.Alt };
		private static readonly string[] modkey_names = { "なし", "Shift", "Ctrl", "Alt" };

		private NumericUpDown numSelectMargin;
		private NumericUpDown numVertexSize;
		private ComboBox comboDrawMode;
		private ComboBox comboTextMode;
		private ComboBox comboWheel;
		private CheckBox checkWheelReverse;
		private ComboBox comboWheelShift;
		private CheckBox checkWheelShiftReverse;
		private ComboBox comboWheelCtrl;
		private CheckBox checkWheelCtrlReverse;
		private ComboBox comboModKey;

		public EnvironmentForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 設定値を画面に表示する。
		/// </summary>
		public void Setup(EnvironmentData env)
		{
			// Assigning a value outside 1–50 to NumericUpDown.Value throws, so the loaded value is
			// clamped first: 0 becomes 1 and 80 becomes 50.
			numSelectMargin.Value = Math.Max(numSelectMargin.Minimum, Math.Min(numSelectMargin.Maximum, env.SelectMargin));
			numVertexSize.Value = Math.Max(numVertexSize.Minimum, Math.Min(numVertexSize.Maximum, env.VertexSize));
			SelectValue(comboDrawMode, smooth_vals, env.DrawMode);
			SelectValue(comboTextMode, text_vals, env.DrawTextMode);
			SelectValue(comboWheel, wheel_vals, env.WheelOp);
			checkWheelReverse.Checked = env.WheelOpReverse;
			SelectValue(comboWheelShift, wheel_vals, env.WheelOpShift);
			checkWheelShiftReverse.Checked = env.WheelOpShiftReverse;
			SelectValue(comboWheelCtrl, wheel_vals, env.WheelOpCtrl);
			checkWheelCtrlReverse.Checked = env.WheelOpCtrlReverse;
			SelectValue(comboModKey, modkey_vals, env.MoreSelectShapeModKey);
		}

		/// <summary>
		/// 画面の値を target に書き込む。ここで扱わない設定はそのまま残す。
		/// </summary>
		public void GetData(EnvironmentData target)
		{
			target.SelectMargin = (int)numSelectMargin.Value;
			target.VertexSize = (int)numVertexSize.Value;
			// SelectedIndex is at least 0 here after Setup, because SelectValue never sets -1.
			target.DrawMode = smooth_vals[comboDrawMode.SelectedIndex];
			target.DrawTextMode = text_vals[comboTextMode.SelectedIndex];
			target.WheelOp = wheel_vals[comboWheel.SelectedIndex];
			target.WheelOpReverse = checkWheelReverse.Checked;
			target.WheelOpShift = wheel_vals[comboWheelShift.SelectedIndex];
			target.WheelOpShiftReverse = checkWheelShiftReverse.Checked;
			target.WheelOpCtrl = wheel_vals[comboWheelCtrl.SelectedIndex];
			target.WheelOpCtrlReverse = checkWheelCtrlReverse.Checked;
			target.MoreSelectShapeModKey = modkey_vals[comboModKey.SelectedIndex];
		}

		// 一覧にない値(読み込んだ設定が範囲外など)は先頭を選ぶ
		private static void SelectValue<T>(ComboBox cb, T[] vals, T v)
		{
			// Array.IndexOf compares with default equality, so enum values match by value; a miss
			// yields -1, which Math.Max turns into 0.
			cb.SelectedIndex = Math.Max(0, Array.IndexOf(vals, v));
		}

		/// <summary>
		/// Adds a label and a non-editable drop-down on one row at height y; the label sits 4 px
		/// lower so its text lines up with the box.
		/// </summary>
		private ComboBox AddCombo(string label, string[] names, int y)
		{
			this.Controls.Add(new Label() { Text = label, AutoSize = true, Location = new Point(12, y + 4) });
			ComboBox cb = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(150, y), Size = new Size(180, 21) };
			cb.Items.AddRange(names);
			this.Controls.Add(cb);
			return cb;
		}

		private NumericUpDown AddNumeric(string label, int y)
		{
			this.Controls.Add(new Label() { Text = label, AutoSize = true, Location = new Point(12, y + 4) });
			// This 1–50 range is the range Setup clamps loaded values to.
			NumericUpDown n = new NumericUpDown() { Minimum = 1, Maximum = 50, Location = new Point(150, y), Size = new Size(80, 21) };
			this.Controls.Add(n);
			return n;
		}

		private CheckBox AddReverse(int y)
		{
			// Placed right of a drop-down on the same row y, so it reads as that row's direction
			// setting.
			CheckBox c = new CheckBox() { Text = "逆方向", AutoSize = true, Location = new Point(340, y + 2) };
			this.Controls.Add(c);
			return c;
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();

			this.numSelectMargin = AddNumeric("選択マージン(ピクセル)", 12);
			this.numVertexSize = AddNumeric("頂点サイズ(ピクセル)", 40);
			this.comboDrawMode = AddCombo("図形の描画品質", smooth_names, 68);
			this.comboTextMode = AddCombo("文字の描画品質", text_names, 96);
			this.comboWheel = AddCombo("ホイール", wheel_names, 124);
			this.checkWheelReverse = AddReverse(124);
			this.comboWheelShift = AddCombo("Shift+ホイール", wheel_names, 152);
			this.checkWheelShiftReverse = AddReverse(152);
			this.comboWheelCtrl = AddCombo("Ctrl+ホイール", wheel_names, 180);
			this.checkWheelCtrlReverse = AddReverse(180);
			this.comboModKey = AddCombo("追加選択キー", modkey_names, 208);

			Button buttonOK = new Button() { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(256, 248), Size = new Size(75, 25) };
			Button buttonCancel = new Button() { Text = "キャンセル", DialogResult = DialogResult.Cancel, Location = new Point(337, 248), Size = new Size(75, 25) };
			this.Controls.Add(buttonOK);
			this.Controls.Add(buttonCancel);

			this.AcceptButton = buttonOK;
			this.CancelButton = buttonCancel;
			this.ClientSize = new Size(424, 285);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "環境設定";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
