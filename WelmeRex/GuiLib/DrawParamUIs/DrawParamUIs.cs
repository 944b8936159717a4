/*
 * Four WinForms user controls that copy drawing settings between parameter objects and on-screen
 * widgets. Each one fills its widgets from a parameter object in a setup method, lets the user
 * edit them, then reads the widget state back into a passed object or a newly built one. The
 * constructors build the child controls, so the setup and read methods work on them only after
 * construction. Value conversion happens in these methods: a fill-mode enum maps to a combo index,
 * and margins stored in whole hundredths map to two-decimal numeric fields.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Drawing;
using System.Drawing.Drawing2D;

using System.Drawing.Printing;

using WelmeRex.DrawUtil.DrawParameters;
using WelmeRex.DrawUtil.GdiUtils;

using WelmeRex.GuiLib.GdiParamUIs;

namespace WelmeRex.GuiLib.DrawParamUIs
{
	/// <summary>
	/// 文字の塗りつぶしの設定のコントロール
	/// </summary>
	/// 
	public class FillParamControl : UserControl
	{
		private System.ComponentModel.IContainer components = null;
		//塗りつぶすかどうか
		private CheckBox checkBoxFill;
		//フレームをかくか
		private CheckBox checkBoxFrame;
		private Label label1;
		private ComboBox comboBoxFillMode;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FillParamControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 初期表示設定
		/// </summary>
		/// <param name="fill_param"></param>
		public void SetupData(FillParameter fill_param)
		{
			// fill_param must not be null, because its properties are read directly without a
			// check.
			this.checkBoxFill.Checked = fill_param.IsDrawFlagFill;
			this.checkBoxFrame.Checked = fill_param.IsDrawFlagFrame;
			// Item 0 of the combo box stands for Alternate and item 1 for Winding. SetupData, both
			// GetData overloads and the Items order must keep this same mapping.
			if (fill_param.PolygonFillMode == FillMode.Winding)
			{
				this.comboBoxFillMode.SelectedIndex = 1;
			}
			else
			{
				this.comboBoxFillMode.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// このコントロールからデータを取得
		/// </summary>
		/// <param name="fill_param"></param>
		public void GetData(FillParameter fill_param)
		{
			// This updates the caller's object in place and sets only the two flags and
			// PolygonFillMode.
			fill_param.SetDrawFlagFill(this.checkBoxFill.Checked);
			fill_param.SetDrawFlagFrame(this.checkBoxFrame.Checked);

			// If nothing is selected (index -1), this falls back to Alternate.
			if (this.comboBoxFillMode.SelectedIndex == 1)
			{
				fill_param.PolygonFillMode = FillMode.Winding;
			}
			else
			{
				fill_param.PolygonFillMode = FillMode.Alternate;
			}
		}
		/// <summary>
		/// Unlike the in-place overload, this builds a new object from the current widget state,
		/// using the same index-to-mode mapping.
		/// </summary>
		public FillParameter GetData()
		{
			// The constructor gets the frame check box first and the fill check box second, so
			// swapping them would exchange the two settings.
			FillParameter fill_param = new FillParameter(this.checkBoxFrame.Checked, this.checkBoxFill.Checked);
			if (this.comboBoxFillMode.SelectedIndex == 1)
			{
				fill_param.PolygonFillMode = FillMode.Winding;
			}
			else
			{
				fill_param.PolygonFillMode = FillMode.Alternate;
			}
			return fill_param;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The combo box has no selection until SetupData runs, so reading before setup gives
		/// Alternate.
		/// </summary>
		private void InitializeComponent()
		{
			this.checkBoxFill = new CheckBox();
			this.checkBoxFrame = new CheckBox();
			this.label1 = new Label();
			this.comboBoxFillMode = new ComboBox();
			this.SuspendLayout();
			// 
			// checkBoxFill
			// 
			this.checkBoxFill.AutoSize = true;
			this.checkBoxFill.Location = new Point(16, 16);
			this.checkBoxFill.Name = "checkBoxFill";
			this.checkBoxFill.Size = new Size(73, 16);
			this.checkBoxFill.TabIndex = 2;
			this.checkBoxFill.Text = "塗りつぶす";
			this.checkBoxFill.UseVisualStyleBackColor = true;
			// 
			// checkBoxFrame
			// 
			this.checkBoxFrame.AutoSize = true;
			this.checkBoxFrame.Location = new Point(112, 16);
			this.checkBoxFrame.Name = "checkBoxFrame";
			this.checkBoxFrame.Size = new Size(72, 16);
			this.checkBoxFrame.TabIndex = 3;
			this.checkBoxFrame.Text = "枠線描画";
			this.checkBoxFrame.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(16, 48);
			this.label1.Name = "label1";
			this.label1.Size = new Size(81, 12);
			this.label1.TabIndex = 4;
			this.label1.Text = "塗りつぶしモード";
			// 
			// comboBoxFillMode
			// 
			this.comboBoxFillMode.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxFillMode.FormattingEnabled = true;
			this.comboBoxFillMode.Items.AddRange(new object[] { "交互", "全域" });
			this.comboBoxFillMode.Location = new Point(112, 48);
			this.comboBoxFillMode.Name = "comboBoxFillMode";
			this.comboBoxFillMode.Size = new Size(72, 20);
			this.comboBoxFillMode.TabIndex = 5;
			// 
			// FillParamControl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.comboBoxFillMode);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.checkBoxFrame);
			this.Controls.Add(this.checkBoxFill);
			this.Name = "FillParamControl";
			this.Size = new Size(278, 169);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}

	/// <summary>
	/// 文字の重力の設定のコントロール
	/// </summary>
	public class DrawGravityParamControl : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components = null;
		private CheckBox checkBoxUseGravity;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public DrawGravityParamControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// コントロールの初期設定
		/// </summary>
		/// <param name="gr"></param>
		public void SetupUI(DrawGravityParameter gr)
		{
			// gr must not be null; only UseGravity is read.
			this.checkBoxUseGravity.Checked = gr.UseGravity;
		}

		/// <summary>
		/// コントロールからデータを取得する。
		/// </summary>
		/// <param name="gr"></param>
		public void GetData( DrawGravityParameter gr)
		{
			// This writes into the object the caller passes in rather than returning a new one.
			gr.UseGravity = this.checkBoxUseGravity.Checked;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.checkBoxUseGravity = new CheckBox();
			this.SuspendLayout();
			// 
			// checkBoxUseGravity
			// 
			this.checkBoxUseGravity.AutoSize = true;
			this.checkBoxUseGravity.Location = new Point(16, 16);
			this.checkBoxUseGravity.Name = "checkBoxUseGravity";
			this.checkBoxUseGravity.Size = new Size(151, 16);
			this.checkBoxUseGravity.TabIndex = 1;
			this.checkBoxUseGravity.Text = "文字列を逆さに表示しない";
			this.checkBoxUseGravity.UseVisualStyleBackColor = true;
			// 
			// DrawGravityParamControl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.checkBoxUseGravity);
			this.Name = "TextGravityControl";
			this.Size = new Size(241, 137);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}


	/// <summary>
	/// 文字の縁取りの設定のコントロール
	/// </summary>
	public class FontOutlineControl : UserControl
	{
		private System.ComponentModel.IContainer components = null;
		private CheckBox checkBoxOutlineEnable;
		/// <summary>
		/// This nested pen editor sits inside groupBox1, so disabling the group box also disables
		/// it.
		/// </summary>
		private PenParamControl outlinePenParamControl;
		private GroupBox groupBox1;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FontOutlineControl()
		{
			InitializeComponent() ;
		}

		/// <summary>
		/// コントロールのイベントハンドラ。チェックをいれると設定できる。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void checkBoxOutlineEnable_CheckedChanged(object sender, EventArgs e)
		{
			// Disabling the group only blocks editing. GetPenParameter still returns the pen
			// settings while outlining is off.
			this.groupBox1.Enabled = this.checkBoxOutlineEnable.Checked;
		}

		/// <summary>
		/// データを設定する。GroupBox1 の有効無効などもかわる。
		/// </summary>
		/// <param name="outlineEnabled"></param>
		/// <param name="param"></param>
		public void SetData(bool outlineEnabled, PenParameter param)
		{
			// The group box starts disabled, and CheckedChanged fires only when the value changes.
			// Passing false therefore leaves it disabled, and passing true enables it through the
			// handler.
			this.checkBoxOutlineEnable.Checked = outlineEnabled;
			// The pen settings are loaded whatever outlineEnabled is, so an outline that is
			// switched off keeps its pen values for when the user turns it on again.
			this.outlinePenParamControl.SetData(param);
		}

		/// <summary>
		/// 縁取り描画の有無を取得する。
		/// </summary>
		/// <returns></returns>
		public bool GetOutlineEnabled()
		{
			// Callers need this together with GetPenParameter, because the pen data alone does not
			// say whether outlining is on.
			return this.checkBoxOutlineEnable.Checked;
		}

		/// <summary>
		/// 縁取り線のペンの設定を取得する。
		/// </summary>
		/// <returns></returns>
		public PenParameter GetPenParameter()
		{
			return this.outlinePenParamControl.GetData();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The outline check box's CheckedChanged handler is attached here, so later changes to
		/// Checked, including those from SetData, update the group box.
		/// </summary>
		private void InitializeComponent()
		{
			this.checkBoxOutlineEnable = new CheckBox();
			this.groupBox1 = new GroupBox();
			this.outlinePenParamControl = new PenParamControl();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// checkBoxOutlineEnable
			// 
			this.checkBoxOutlineEnable.AutoSize = true;
			this.checkBoxOutlineEnable.Location = new Point(16, 16);
			this.checkBoxOutlineEnable.Name = "checkBoxOutlineEnable";
			this.checkBoxOutlineEnable.Size = new Size(117, 22);
			this.checkBoxOutlineEnable.TabIndex = 0;
			this.checkBoxOutlineEnable.Text = "縁取り描画";
			this.checkBoxOutlineEnable.UseVisualStyleBackColor = true;
			this.checkBoxOutlineEnable.CheckedChanged += new EventHandler(this.checkBoxOutlineEnable_CheckedChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.outlinePenParamControl);
			this.groupBox1.Enabled = false;
			this.groupBox1.Location = new Point(16, 48);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(640, 272);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "縁取り線";
			// 
			// outlinePenParamControl
			// 
			this.outlinePenParamControl.Location = new Point(8, 24);
			this.outlinePenParamControl.Margin = new Padding(5, 4, 5, 4);
			this.outlinePenParamControl.Name = "outlinePenParamControl";
			this.outlinePenParamControl.Size = new Size(624, 240);
			this.outlinePenParamControl.TabIndex = 1;
			// 
			// FontOutlineControl
			// 
			this.AutoScaleDimensions = new SizeF(10F, 18F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.checkBoxOutlineEnable);
			this.Name = "FontOutlineControl";
			this.Size = new Size(661, 331);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}

	/// <summary>
	/// 余白の設定のコントロール
	/// </summary>
	public class MarginsControl : UserControl
	{
		private System.ComponentModel.IContainer components = null;
		private GroupBox groupBox1;
		private NumericUpDown numericUD_Bottom;
		private NumericUpDown numericUD_Right;
		private NumericUpDown numericUD_Top;
		private NumericUpDown numericUD_Left;
		private Label label6;
		private Label label4;
		private Label label5;
		private Label label3;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MarginsControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 余白のデータを設定する
		/// </summary>
		/// <param name="m"></param>
		public void SetupData(Margins m)
		{
			// Margins holds whole hundredths, so each side is scaled down by 100 for the
			// two-decimal fields: Left 250 shows as 2.50. A side above 10,000,000 would go past
			// the field Maximum of 100000, and setting Value then throws.
			decimal left = m.Left;
			decimal right = m.Right;
			decimal top = m.Top;
			decimal bottom = m.Bottom;
			// Decimal division is exact here, so Right 1234 becomes 12.34 with no rounding. The
			// fields keep the default Minimum of 0, so a negative side would also make the setter
			// throw.
			this.numericUD_Left.Value = left / 100;
			this.numericUD_Right.Value = right / 100;
			this.numericUD_Top.Value = top / 100;
			this.numericUD_Bottom.Value = bottom / 100;
		}
	
		/// <summary>
		/// コントロールから余白のデータを取得する。
		/// </summary>
		/// <param name="m"></param>
		public void GetData(Margins m)
		{
			// With two decimal places, Value * 100 is always a whole number, so the int cast drops
			// nothing: 2.50 gives 250. The largest field value, 100000, gives 10,000,000, which
			// fits in an int.
			int left = (int)(this.numericUD_Left.Value * 100);
			int right = (int)(this.numericUD_Right.Value * 100);
			int top = (int)(this.numericUD_Top.Value * 100);
			int bottom = (int)(this.numericUD_Bottom.Value * 100);
			// Each side is written separately into the caller's Margins, and the order of these
			// assignments does not change the result.
			m.Top = top;
			m.Left = left;
			m.Bottom = bottom;
			m.Right = right;
		}

		/// <summary>
		/// コントロールから余白のデータを取得する。代用品。
		/// </summary>
		/// <returns></returns>
		public Margins GetData()
		{
			// All four sides are overwritten by GetData, so the defaults of the new Margins never
			// reach the caller.
			Margins margins = new Margins();
			// This reuses the in-place overload, so the conversion rules live in one place.
			GetData(margins);
			return margins;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The BeginInit and EndInit calls wrap the numeric field setup, so each field's Maximum
		/// and DecimalPlaces are in place together before the fields are used.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new GroupBox();
			this.numericUD_Bottom = new NumericUpDown();
			this.numericUD_Right = new NumericUpDown();
			this.numericUD_Top = new NumericUpDown();
			this.numericUD_Left = new NumericUpDown();
			this.label6 = new Label();
			this.label4 = new Label();
			this.label5 = new Label();
			this.label3 = new Label();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUD_Bottom)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUD_Right)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUD_Top)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUD_Left)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.numericUD_Bottom);
			this.groupBox1.Controls.Add(this.numericUD_Right);
			this.groupBox1.Controls.Add(this.numericUD_Top);
			this.groupBox1.Controls.Add(this.numericUD_Left);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Location = new Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(250, 81);
			this.groupBox1.TabIndex = 14;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "余白（mm）";
			// 
			// numericUD_Bottom
			// 
			this.numericUD_Bottom.DecimalPlaces = 2;
			this.numericUD_Bottom.Location = new Point(165, 51);
			this.numericUD_Bottom.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
			this.numericUD_Bottom.Name = "numericUD_Bottom";
			this.numericUD_Bottom.Size = new Size(74, 19);
			this.numericUD_Bottom.TabIndex = 6;
			this.numericUD_Bottom.TextAlign = HorizontalAlignment.Right;
			// 
			// numericUD_Right
			// 
			this.numericUD_Right.DecimalPlaces = 2;
			this.numericUD_Right.Location = new Point(165, 16);
			this.numericUD_Right.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
			this.numericUD_Right.Name = "numericUD_Right";
			this.numericUD_Right.Size = new Size(74, 19);
			this.numericUD_Right.TabIndex = 4;
			this.numericUD_Right.TextAlign = HorizontalAlignment.Right;
			// 
			// numericUD_Top
			// 
			this.numericUD_Top.DecimalPlaces = 2;
			this.numericUD_Top.Location = new Point(40, 51);
			this.numericUD_Top.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
			this.numericUD_Top.Name = "numericUD_Top";
			this.numericUD_Top.Size = new Size(74, 19);
			this.numericUD_Top.TabIndex = 5;
			this.numericUD_Top.TextAlign = HorizontalAlignment.Right;
			// 
			// numericUD_Left
			// 
			this.numericUD_Left.DecimalPlaces = 2;
			this.numericUD_Left.Location = new Point(40, 16);
			this.numericUD_Left.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
			this.numericUD_Left.Name = "numericUD_Left";
			this.numericUD_Left.Size = new Size(74, 19);
			this.numericUD_Left.TabIndex = 3;
			this.numericUD_Left.TextAlign = HorizontalAlignment.Right;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new Point(128, 53);
			this.label6.Name = "label6";
			this.label6.Size = new Size(33, 12);
			this.label6.TabIndex = 11;
			this.label6.Text = "下(&B)";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new Point(128, 18);
			this.label4.Name = "label4";
			this.label4.Size = new Size(33, 12);
			this.label4.TabIndex = 11;
			this.label4.Text = "右(&R)";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new Point(6, 53);
			this.label5.Name = "label5";
			this.label5.Size = new Size(32, 12);
			this.label5.TabIndex = 11;
			this.label5.Text = "上(&T)";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new Point(6, 18);
			this.label3.Name = "label3";
			this.label3.Size = new Size(31, 12);
			this.label3.TabIndex = 11;
			this.label3.Text = "左(&L)";
			// 
			// MarginsControl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.groupBox1);
			this.Name = "MarginsControl";
			this.Size = new Size(271, 102);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUD_Bottom)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUD_Right)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUD_Top)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUD_Left)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
