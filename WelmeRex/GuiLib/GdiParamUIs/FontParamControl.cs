/*
 * Edits a font description through a list of installed family names, a size box, four style check
 * boxes and a sample panel. SetData clones the parameter and loads the controls while the setting
 * flag holds back the change handlers; after that each handler writes its control into the clone,
 * and GetData copies the clone into the caller's object. The sample shows the chosen family and
 * styles at a size set by the panel's height.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using WelmeRex.DrawUtil.GdiUtils;


namespace WelmeRex.GuiLib.GdiParamUIs
{
	/// <summary>
	/// FontParameterを編集するUserControl
	/// </summary>
	public class FontParamControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// 見本の文字
		/// </summary>
		private const string SampleText = "Aaあア亜";

		/// <summary>
		/// Working copy owned by this control; replaced on each SetData.
		/// </summary>
		private FontParameter fontParam;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// 値を設定中（変更ハンドラで書き戻さない）
		/// </summary>
		private bool setting;

		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.ComboBox comboBoxName;
		private System.Windows.Forms.Label labelSize;
		private System.Windows.Forms.NumericUpDown numericUpDownSize;
		private System.Windows.Forms.CheckBox checkBoxBold;
		private System.Windows.Forms.CheckBox checkBoxItalic;
		private System.Windows.Forms.CheckBox checkBoxUnderLine;
		private System.Windows.Forms.CheckBox checkBoxStrikeOut;
		private System.Windows.Forms.Panel panelSample;


		public FontParamControl()
		{
			InitializeComponent();

			// The list comes from the same source as the property grid's font name drop-down.
			foreach(object name in new FontNameConverter().GetStandardValues(null))
			{
				this.comboBoxName.Items.Add(name);
			}

			// Runs after the name list is filled so the default name can be found in it.
			SetData(new FontParameter());
		}


		/// <summary>
		/// Stores a copy; the controls' change handlers write into that copy.
		/// </summary>
		public void SetData(FontParameter param)
		{
			this.fontParam = (FontParameter)param.Clone();

			// Without the flag each assignment below would fire a handler writing a half-loaded
			// state back; setting Bold, for example, would copy the still-old Italic box into the
			// clone.
			this.setting = true;
			// A name that is not installed is added to the list so that it is shown and kept.
			int idx = this.comboBoxName.Items.IndexOf(param.Name);
			if(idx < 0)
			{
				idx = 0;
				this.comboBoxName.Items.Insert(0, param.Name);
			}
			this.comboBoxName.SelectedIndex = idx;
			// Clamped to the box's range 0.1–100000 since Value throws outside it; a size 0 shows
			// as 0.1 while the clone keeps 0 until the box is changed.
			this.numericUpDownSize.Value = Math.Min(this.numericUpDownSize.Maximum, Math.Max(this.numericUpDownSize.Minimum, (decimal)param.Size));
			this.checkBoxBold.Checked = param.Bold;
			this.checkBoxItalic.Checked = param.Italic;
			this.checkBoxUnderLine.Checked = param.UnderLine;
			this.checkBoxStrikeOut.Checked = param.StrikeOut;
			this.setting = false;

			this.panelSample.Invalidate();
		}

		/// <summary>
		/// 編集結果を渡されたオブジェクトに書き込む
		/// </summary>
		public void GetData(FontParameter param)
		{
			param.SetAll(this.fontParam);
		}


		private void comboBoxName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Skips writes raised by SetData's own assignments.
			if(this.setting) return;
			// Name's setter resolves the family, so the family and the neutral name stay in step.
			this.fontParam.Name = (string)this.comboBoxName.SelectedItem;
			this.panelSample.Invalidate();
		}

		private void numericUpDownSize_ValueChanged(object sender, System.EventArgs e)
		{
			if(this.setting) return;
			// No repaint, because the sample ignores the size.
			this.fontParam.Size = (float)this.numericUpDownSize.Value;
		}

		private void checkBoxStyle_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.setting) return;
			// One handler serves all four boxes, so it reads every box rather than the sender.
			this.fontParam.Bold = this.checkBoxBold.Checked;
			this.fontParam.Italic = this.checkBoxItalic.Checked;
			this.fontParam.UnderLine = this.checkBoxUnderLine.Checked;
			this.fontParam.StrikeOut = this.checkBoxStrikeOut.Checked;
			this.panelSample.Invalidate();
		}

		/// <summary>
		/// 書体と字形だけを見せる：大きさは図面の単位なので見本では固定
		/// </summary>
		private void panelSample_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			FontStyle fs = FontStyle.Regular;
			if(this.fontParam.Bold) fs |= FontStyle.Bold;
			if(this.fontParam.Italic) fs |= FontStyle.Italic;
			if(this.fontParam.UnderLine) fs |= FontStyle.Underline;
			if(this.fontParam.StrikeOut) fs |= FontStyle.Strikeout;

			// Half the client height in pixels; a 44-pixel-high client gives a 22-pixel em size.
			float em = this.panelSample.ClientSize.Height * 0.5f;
			FontFamily ff = this.fontParam.GetFontFamily();
			// When the family cannot be resolved the font is built from the name string instead.
			using(Font f = ff != null ? new Font(ff, em, fs, GraphicsUnit.Pixel) : new Font(this.fontParam.Name, em, fs, GraphicsUnit.Pixel))
			using(StringFormat sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
			{
				e.Graphics.DrawString(SampleText, f, SystemBrushes.WindowText, this.panelSample.ClientRectangle, sf);
			}
		}


		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region コンポーネント デザイナで生成されたコード 


		/// <summary>
		/// Minimum decimal(1, 0, 0, false, 1) is 1 scaled by one decimal place, i.e. 0.1, matching
		/// DecimalPlaces.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelName = new System.Windows.Forms.Label();
			this.comboBoxName = new System.Windows.Forms.ComboBox();
			this.labelSize = new System.Windows.Forms.Label();
			this.numericUpDownSize = new System.Windows.Forms.NumericUpDown();
			this.checkBoxBold = new System.Windows.Forms.CheckBox();
			this.checkBoxItalic = new System.Windows.Forms.CheckBox();
			this.checkBoxUnderLine = new System.Windows.Forms.CheckBox();
			this.checkBoxStrikeOut = new System.Windows.Forms.CheckBox();
			this.panelSample = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownSize)).BeginInit();
			this.SuspendLayout();
			// 
			// labelName
			// 
			this.labelName.AutoSize = true;
			this.labelName.Location = new System.Drawing.Point(8, 8);
			this.labelName.Name = "labelName";
			this.labelName.TabIndex = 0;
			this.labelName.Text = "フォント名";
			// 
			// comboBoxName
			// 
			this.comboBoxName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxName.FormattingEnabled = true;
			this.comboBoxName.Location = new System.Drawing.Point(88, 8);
			this.comboBoxName.MaxDropDownItems = 16;
			this.comboBoxName.Name = "comboBoxName";
			this.comboBoxName.Size = new System.Drawing.Size(184, 20);
			this.comboBoxName.TabIndex = 1;
			this.comboBoxName.SelectedIndexChanged += new System.EventHandler(this.comboBoxName_SelectedIndexChanged);
			// 
			// labelSize
			// 
			this.labelSize.AutoSize = true;
			this.labelSize.Location = new System.Drawing.Point(8, 40);
			this.labelSize.Name = "labelSize";
			this.labelSize.TabIndex = 2;
			this.labelSize.Text = "サイズ";
			// 
			// numericUpDownSize
			// 
			this.numericUpDownSize.DecimalPlaces = 1;
			this.numericUpDownSize.Increment = 10;
			this.numericUpDownSize.Location = new System.Drawing.Point(88, 40);
			this.numericUpDownSize.Maximum = 100000;
			this.numericUpDownSize.Minimum = new decimal(1, 0, 0, false, 1);
			this.numericUpDownSize.Name = "numericUpDownSize";
			this.numericUpDownSize.Size = new System.Drawing.Size(88, 19);
			this.numericUpDownSize.TabIndex = 3;
			this.numericUpDownSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numericUpDownSize.ValueChanged += new System.EventHandler(this.numericUpDownSize_ValueChanged);
			// 
			// checkBoxBold
			// 
			this.checkBoxBold.AutoSize = true;
			this.checkBoxBold.Location = new System.Drawing.Point(8, 72);
			this.checkBoxBold.Name = "checkBoxBold";
			this.checkBoxBold.TabIndex = 4;
			this.checkBoxBold.Text = "太字";
			this.checkBoxBold.UseVisualStyleBackColor = true;
			this.checkBoxBold.CheckedChanged += new System.EventHandler(this.checkBoxStyle_CheckedChanged);
			// 
			// checkBoxItalic
			// 
			this.checkBoxItalic.AutoSize = true;
			this.checkBoxItalic.Location = new System.Drawing.Point(72, 72);
			this.checkBoxItalic.Name = "checkBoxItalic";
			this.checkBoxItalic.TabIndex = 5;
			this.checkBoxItalic.Text = "斜体";
			this.checkBoxItalic.UseVisualStyleBackColor = true;
			this.checkBoxItalic.CheckedChanged += new System.EventHandler(this.checkBoxStyle_CheckedChanged);
			// 
			// checkBoxUnderLine
			// 
			this.checkBoxUnderLine.AutoSize = true;
			this.checkBoxUnderLine.Location = new System.Drawing.Point(136, 72);
			this.checkBoxUnderLine.Name = "checkBoxUnderLine";
			this.checkBoxUnderLine.TabIndex = 6;
			this.checkBoxUnderLine.Text = "下線";
			this.checkBoxUnderLine.UseVisualStyleBackColor = true;
			this.checkBoxUnderLine.CheckedChanged += new System.EventHandler(this.checkBoxStyle_CheckedChanged);
			// 
			// checkBoxStrikeOut
			// 
			this.checkBoxStrikeOut.AutoSize = true;
			this.checkBoxStrikeOut.Location = new System.Drawing.Point(200, 72);
			this.checkBoxStrikeOut.Name = "checkBoxStrikeOut";
			this.checkBoxStrikeOut.TabIndex = 7;
			this.checkBoxStrikeOut.Text = "打消し線";
			this.checkBoxStrikeOut.UseVisualStyleBackColor = true;
			this.checkBoxStrikeOut.CheckedChanged += new System.EventHandler(this.checkBoxStyle_CheckedChanged);
			// 
			// panelSample
			// 
			this.panelSample.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelSample.Location = new System.Drawing.Point(8, 104);
			this.panelSample.Name = "panelSample";
			this.panelSample.Size = new System.Drawing.Size(264, 48);
			this.panelSample.TabIndex = 8;
			this.panelSample.Paint += new System.Windows.Forms.PaintEventHandler(this.panelSample_Paint);
			// 
			// FontParamControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.comboBoxName);
			this.Controls.Add(this.labelSize);
			this.Controls.Add(this.numericUpDownSize);
			this.Controls.Add(this.checkBoxBold);
			this.Controls.Add(this.checkBoxItalic);
			this.Controls.Add(this.checkBoxUnderLine);
			this.Controls.Add(this.checkBoxStrikeOut);
			this.Controls.Add(this.panelSample);
			this.Name = "FontParamControl";
			this.Size = new System.Drawing.Size(284, 164);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownSize)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}


		#endregion

	}
}
