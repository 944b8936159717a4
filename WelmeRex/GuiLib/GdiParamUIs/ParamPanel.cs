/*
 * Two WinForms user controls edit drawing parameters through combo boxes, check boxes and a
 * numeric box. PenParamControl keeps its own clone of a PenParameter: each edit handler writes
 * into that clone and invalidates panelSample, whose Paint handler builds a Pen from it and draws
 * a sample line. SetData copies values into the controls, and GetData hands back a clone or copies
 * into the caller's object. StringFormatParamControl reads its controls only when GetData is
 * called, laying them over a clone taken in SetupData, so SetupData must run before the
 * parameterless GetData.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using WelmeRex.DrawUtil.GdiUtils;


namespace WelmeRex.GuiLib.GdiParamUIs
{
	/// <summary>
	/// PenParameterを編集するUserControl
	/// </summary>
	public class PenParamControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Working copy of the pen; it is a clone, so edits never touch the caller's object until
		/// GetData(PenParameter) copies them out.
		/// </summary>
		private PenParameter penParam;
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Panel panelCol;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.NumericUpDown numericUpDown1;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ComboBox comboBoxStyle;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ComboBox comboBoxStartCap;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.ComboBox comboBoxEndCap;
		private System.Windows.Forms.ComboBox comboBoxAlignment;
		private System.Windows.Forms.ComboBox comboBoxDashCap;
		private System.Windows.Forms.Panel panelSample;



		public PenParamControl(PenParameter parameter)
		{
			InitializeComponent();

			// SetData clones again, so this clone is replaced at once.
			this.penParam = (PenParameter)parameter.Clone();

			SetData(penParam);
		}


		public PenParamControl()
		{
			InitializeComponent();

			// Without an argument the control starts from this fixed sample pen.
			penParam = new PenParameter(System.Drawing.Drawing2D.DashStyle.DashDot,
				15.0f,
				Color.Red,
				System.Drawing.Drawing2D.LineCap.DiamondAnchor,
				System.Drawing.Drawing2D.LineCap.RoundAnchor,
				System.Drawing.Drawing2D.DashCap.Triangle,
				System.Drawing.Drawing2D.PenAlignment.Left);

			SetData(penParam);
		}


		private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			e.Graphics.PageUnit = GraphicsUnit.Pixel;

			// DpiX / 25.4 / 100 is pixels per hundredth of a millimetre, so after ScaleTransform
			// one unit is 0.01 mm and the pen width is read in those units; at 96 DPI the scale is
			// about 0.0378, so width 15 draws about 0.57 px wide.
			float scaleX = e.Graphics.DpiX / 25.4f / 100.0f;
			float scaleY = e.Graphics.DpiY / 25.4f / 100.0f;
			e.Graphics.ScaleTransform(scaleX, scaleY);

			using(Pen pen = penParam.CreateGdiObject())
			{
				// Inverting the transform turns the panel's pixel size into page units;
				// TransformVectors ignores translation, so only the size is converted. At 96 DPI a
				// 176 px width becomes about 4656 units, x is about 465, and the line runs from
				// 465 to about 4191 at half height, leaving a 10% margin on each side.
				using(System.Drawing.Drawing2D.Matrix matrix = e.Graphics.Transform.Clone())
				{
					Point[] p = new Point[]{new Point(this.panelSample.Width, this.panelSample.Height)};
					
					matrix.Invert();
					matrix.TransformVectors(p);
					int x = p[0].X / 10;
					e.Graphics.DrawLine(pen, new Point(x, p[0].Y/2), new Point(p[0].X - x, p[0].Y/2));
				}
			}
		}

		private void comboBoxAlignment_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Combo order centre, inset, outset, left, right matches PenAlignment values 0 to 4,
			// so the index is cast directly.
			this.penParam.Alignment = (System.Drawing.Drawing2D.PenAlignment)this.comboBoxAlignment.SelectedIndex;
			this.panelSample.Invalidate();
		}

		private void panel2_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			using(WelmeRex.GuiLib.DrawingUIs.ColorArgbSelectForm sf = new WelmeRex.GuiLib.DrawingUIs.ColorArgbSelectForm())
			{
				sf.EditColor = this.panelCol.BackColor;
				if(sf.ShowDialog() == DialogResult.OK)
				{
					this.panelCol.BackColor = sf.EditColor;
					this.penParam.Color = sf.EditColor;
					this.panelSample.Invalidate();
				}
			}
		}

		private void comboBoxDashCap_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// DashCap values are Flat 0, Round 2 and Triangle 3, so index 0 stays 0 and indexes 1
			// and 2 become 2 and 3; SetData undoes this by subtracting one from non-zero values.
			int n = 0;
			if(this.comboBoxDashCap.SelectedIndex != 0)
			{
				n = this.comboBoxDashCap.SelectedIndex + 1;
			}
			this.penParam.DashCap = (System.Drawing.Drawing2D.DashCap)n;
			this.panelSample.Invalidate();
		}

		private void comboBoxEndCap_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// IntToLineCap is needed because anchor caps are not contiguous with the plain caps.
			this.penParam.EndCap = this.IntToLineCap(this.comboBoxEndCap.SelectedIndex);
			this.panelSample.Invalidate();
		}

		private void comboBoxStartCap_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.penParam.StartCap = this.IntToLineCap(this.comboBoxStartCap.SelectedIndex);
			this.panelSample.Invalidate();
		}

		private void comboBoxStyle_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Combo order matches DashStyle values 0 to 4; there is no item for Custom.
			this.penParam.Style = (System.Drawing.Drawing2D.DashStyle)this.comboBoxStyle.SelectedIndex;
			this.panelSample.Invalidate();
		}

		private void numericUpDown1_ValueChanged(object sender, System.EventArgs e)
		{
			// The decimal value is cast to float; the designer range keeps it between 1 and
			// 10000000.
			this.penParam.Width = (float)this.numericUpDown1.Value;
			this.panelSample.Invalidate();
		}


		private void panel1_Resize(object sender, System.EventArgs e)
		{
			this.panelSample.Invalidate();
		}


		public void SetData(PenParameter param)
		{
			// The clone is installed before the controls are set, because setting SelectedIndex or
			// Value raises the change handlers, which write into penParam.
			this.penParam = (PenParameter)param.Clone();
			
			this.comboBoxAlignment.SelectedIndex = (int)param.Alignment;

			this.panelCol.BackColor = param.Color;

			// Inverse of the dash-cap mapping: 2 becomes 1 and 3 becomes 2, while 0 stays 0.
			int n = (int)param.DashCap;
			if(n != 0)
			{
				--n;
			}
			this.comboBoxDashCap.SelectedIndex = n;
			this.comboBoxEndCap.SelectedIndex = LineCapToInt(param.EndCap);
			this.comboBoxStartCap.SelectedIndex = LineCapToInt(param.StartCap);
			// A Custom style would give index 5, outside the five items, so the style must be one
			// of the first five values.
			this.comboBoxStyle.SelectedIndex = (int)param.Style;
			// Width is truncated to an integer, and NumericUpDown rejects values outside 1 to
			// 10000000; if the value changes, ValueChanged writes the truncated width back into
			// penParam, so 2.7 becomes 2.
			this.numericUpDown1.Value = (int)param.Width;
		}


		/// <summary>
		/// Maps the eight caps to combo positions 0 to 7; any other cap, such as NoAnchor or
		/// Custom, shows as Flat.
		/// </summary>
		private int LineCapToInt(System.Drawing.Drawing2D.LineCap lc)
		{
			int n = 0;

			switch(lc)
			{
				case System.Drawing.Drawing2D.LineCap.Flat:
					n = 0;
					break;
				case System.Drawing.Drawing2D.LineCap.Square:
					n = 1;
					break;
				case System.Drawing.Drawing2D.LineCap.Round:
					n = 2;
					break;
				case System.Drawing.Drawing2D.LineCap.Triangle:
					n = 3;
					break;
				case System.Drawing.Drawing2D.LineCap.SquareAnchor:
					n = 4;
					break;
				case System.Drawing.Drawing2D.LineCap.RoundAnchor:
					n = 5;
					break;
				case System.Drawing.Drawing2D.LineCap.DiamondAnchor:
					n = 6;
					break;
				case System.Drawing.Drawing2D.LineCap.ArrowAnchor:
					n = 7;
					break;
				default:
					n = 0;
					break;
			}
			return n;
		}

		/// <summary>
		/// Inverse of LineCapToInt; any index outside 0 to 7, such as -1 for no selection, yields
		/// Flat.
		/// </summary>
		private System.Drawing.Drawing2D.LineCap IntToLineCap(int num)
		{
			System.Drawing.Drawing2D.LineCap lc;

			switch(num)
			{
				case 0:
					lc = System.Drawing.Drawing2D.LineCap.Flat;
					break;
				case 1:
					lc = System.Drawing.Drawing2D.LineCap.Square;
					break;
				case 2:
					lc = System.Drawing.Drawing2D.LineCap.Round;
					break;
				case 3:
					lc = System.Drawing.Drawing2D.LineCap.Triangle;
					break;
				case 4:
					lc = System.Drawing.Drawing2D.LineCap.SquareAnchor;
					break;
				case 5:
					lc = System.Drawing.Drawing2D.LineCap.RoundAnchor;
					break;
				case 6:
					lc = System.Drawing.Drawing2D.LineCap.DiamondAnchor;
					break;
				case 7:
					lc = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
					break;
				default:
					lc = System.Drawing.Drawing2D.LineCap.Flat;
					break;
			}
			return lc;
		}


		public PenParameter GetData()
		{
			// Returns a clone so later edits in the control do not reach the returned object.
			return (PenParameter)this.penParam.Clone();
		}

		public void GetData(PenParameter param)
		{
			// Copies the edited values into the caller's existing object through SetAll.
			param.SetAll(this.penParam);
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
		/// The combo item order here defines the index mappings used by the handlers, SetData and
		/// the LineCap helpers; reordering items breaks them.
		/// </summary>
		private void InitializeComponent()
		{
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.panelCol = new System.Windows.Forms.Panel();
			this.label6 = new System.Windows.Forms.Label();
			this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			this.label7 = new System.Windows.Forms.Label();
			this.comboBoxStyle = new System.Windows.Forms.ComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.comboBoxStartCap = new System.Windows.Forms.ComboBox();
			this.label9 = new System.Windows.Forms.Label();
			this.comboBoxEndCap = new System.Windows.Forms.ComboBox();
			this.comboBoxAlignment = new System.Windows.Forms.ComboBox();
			this.comboBoxDashCap = new System.Windows.Forms.ComboBox();
			this.panelSample = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
			this.SuspendLayout();
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(8, 104);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(53, 12);
			this.label3.TabIndex = 28;
			this.label3.Text = "描画方法";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(8, 72);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(17, 12);
			this.label4.TabIndex = 29;
			this.label4.Text = "色";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(192, 8);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(81, 12);
			this.label5.TabIndex = 30;
			this.label5.Text = "破線・点線の形";
			// 
			// panelCol
			// 
			this.panelCol.BackColor = System.Drawing.Color.Black;
			this.panelCol.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelCol.Location = new System.Drawing.Point(88, 72);
			this.panelCol.Name = "panelCol";
			this.panelCol.Size = new System.Drawing.Size(88, 20);
			this.panelCol.TabIndex = 41;
			this.panelCol.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel2_MouseClick);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(192, 40);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(51, 12);
			this.label6.TabIndex = 31;
			this.label6.Text = "終点の形";
			// 
			// numericUpDown1
			// 
			this.numericUpDown1.Increment = new System.Decimal(new int[] {
				10,
				0,
				0,
				0});
			this.numericUpDown1.Location = new System.Drawing.Point(88, 40);
			this.numericUpDown1.Maximum = new System.Decimal(new int[] {
				10000000,
				0,
				0,
				0});
			this.numericUpDown1.Minimum = new System.Decimal(new int[] {
				1,
				0,
				0,
				0});
			this.numericUpDown1.Name = "numericUpDown1";
			this.numericUpDown1.Size = new System.Drawing.Size(88, 19);
			this.numericUpDown1.TabIndex = 40;
			this.numericUpDown1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numericUpDown1.Value = new System.Decimal(new int[] {
				1,
				0,
				0,
				0});
			this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(192, 72);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(51, 12);
			this.label7.TabIndex = 32;
			this.label7.Text = "始点の形";
			// 
			// comboBoxStyle
			// 
			this.comboBoxStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxStyle.FormattingEnabled = true;
			this.comboBoxStyle.Items.AddRange(new object[] {
				"実線",
				"破線",
				"点線",
				"一点鎖線",
				"二点鎖線"});
			this.comboBoxStyle.Location = new System.Drawing.Point(88, 8);
			this.comboBoxStyle.Name = "comboBoxStyle";
			this.comboBoxStyle.Size = new System.Drawing.Size(88, 20);
			this.comboBoxStyle.TabIndex = 39;
			this.comboBoxStyle.SelectedIndexChanged += new System.EventHandler(this.comboBoxStyle_SelectedIndexChanged);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(8, 8);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(63, 12);
			this.label8.TabIndex = 33;
			this.label8.Text = "線のスタイル";
			// 
			// comboBoxStartCap
			// 
			this.comboBoxStartCap.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxStartCap.FormattingEnabled = true;
			this.comboBoxStartCap.Items.AddRange(new object[] {
				"平坦",
				"四角形",
				"円形",
				"三角形",
				"四角形のアンカ",
				"円形のアンカ",
				"菱形のアンカ",
				"矢印型のアンカ"});
			this.comboBoxStartCap.Location = new System.Drawing.Point(280, 72);
			this.comboBoxStartCap.Name = "comboBoxStartCap";
			this.comboBoxStartCap.Size = new System.Drawing.Size(88, 20);
			this.comboBoxStartCap.TabIndex = 38;
			this.comboBoxStartCap.SelectedIndexChanged += new System.EventHandler(this.comboBoxStartCap_SelectedIndexChanged);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(8, 40);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(29, 12);
			this.label9.TabIndex = 34;
			this.label9.Text = "線幅";
			// 
			// comboBoxEndCap
			// 
			this.comboBoxEndCap.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxEndCap.FormattingEnabled = true;
			this.comboBoxEndCap.Items.AddRange(new object[] {
				"平坦",
				"四角形",
				"円形",
				"三角形",
				"四角形のアンカ",
				"円形のアンカ",
				"菱形のアンカ",
				"矢印型のアンカ"});
			this.comboBoxEndCap.Location = new System.Drawing.Point(280, 40);
			this.comboBoxEndCap.Name = "comboBoxEndCap";
			this.comboBoxEndCap.Size = new System.Drawing.Size(88, 20);
			this.comboBoxEndCap.TabIndex = 37;
			this.comboBoxEndCap.SelectedIndexChanged += new System.EventHandler(this.comboBoxEndCap_SelectedIndexChanged);
			// 
			// comboBoxAlignment
			// 
			this.comboBoxAlignment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxAlignment.FormattingEnabled = true;
			this.comboBoxAlignment.Items.AddRange(new object[] {
				"中央",
				"内側",
				"外側",
				"左側",
				"右側"});
			this.comboBoxAlignment.Location = new System.Drawing.Point(88, 104);
			this.comboBoxAlignment.Name = "comboBoxAlignment";
			this.comboBoxAlignment.Size = new System.Drawing.Size(88, 20);
			this.comboBoxAlignment.TabIndex = 35;
			this.comboBoxAlignment.SelectedIndexChanged += new System.EventHandler(this.comboBoxAlignment_SelectedIndexChanged);
			// 
			// comboBoxDashCap
			// 
			this.comboBoxDashCap.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxDashCap.FormattingEnabled = true;
			this.comboBoxDashCap.Items.AddRange(new object[] {
				"平坦",
				"円形",
				"三角形"});
			this.comboBoxDashCap.Location = new System.Drawing.Point(280, 8);
			this.comboBoxDashCap.Name = "comboBoxDashCap";
			this.comboBoxDashCap.Size = new System.Drawing.Size(88, 20);
			this.comboBoxDashCap.TabIndex = 36;
			this.comboBoxDashCap.SelectedIndexChanged += new System.EventHandler(this.comboBoxDashCap_SelectedIndexChanged);
			// 
			// panelSample
			// 
			this.panelSample.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelSample.Location = new System.Drawing.Point(192, 104);
			this.panelSample.Name = "panelSample";
			this.panelSample.Size = new System.Drawing.Size(176, 48);
			this.panelSample.TabIndex = 42;
			this.panelSample.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
			// 
			// PenParamControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panelSample);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.panelCol);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.numericUpDown1);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.comboBoxStyle);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.comboBoxStartCap);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.comboBoxEndCap);
			this.Controls.Add(this.comboBoxAlignment);
			this.Controls.Add(this.comboBoxDashCap);
			this.Name = "PenParamControl";
			this.Size = new System.Drawing.Size(378, 164);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}




		#endregion

	}






	/// <summary>
	/// StringFormatParameterを編集するUserControl
	/// </summary>
	public class StringFormatParamControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// 一時用のデータ
		/// </summary>
		protected StringFormatParameter param_tmp;

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox comboBoxLineAlign;
		private System.Windows.Forms.ComboBox comboBoxAlign;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.CheckBox checkBoxNoClip;
		private System.Windows.Forms.CheckBox checkBoxNoWrap;
		private System.Windows.Forms.CheckBox checkBoxVertical;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.ComboBox comboBoxTrim;
		private System.Windows.Forms.Label label1;



		/// <summary>
		/// 作成
		/// </summary>
		public StringFormatParamControl()
		{
			InitializeComponent();
		}



		/// <summary>
		/// データをセットしてからコントロールの状態を更新する
		/// </summary>
		/// <param name="sfp"></param>
		public void SetupData(StringFormatParameter sfp)
		{
			// The clone is kept so GetData() can carry over fields this control does not edit.
			this.param_tmp = (StringFormatParameter)sfp.Clone();

			// Combo order is near, centre, far, justify; Center and any unlisted value fall to
			// index 1.
			switch(sfp.Alignment)
			{
				case StringFormatParameter.Alignments.Near:
					this.comboBoxAlign.SelectedIndex = 0;
					break;
				case StringFormatParameter.Alignments.Far:
					this.comboBoxAlign.SelectedIndex = 2;
					break;
				case StringFormatParameter.Alignments.Justify:
					this.comboBoxAlign.SelectedIndex = 3;
					break;
				default:
					this.comboBoxAlign.SelectedIndex = 1;
					break;
			}
			switch(sfp.LineAlignment)
			{
				case StringFormatParameter.Alignments.Near:
					this.comboBoxLineAlign.SelectedIndex = 0;
					break;
				case StringFormatParameter.Alignments.Far:
					this.comboBoxLineAlign.SelectedIndex = 2;
					break;
				case StringFormatParameter.Alignments.Justify:
					this.comboBoxLineAlign.SelectedIndex = 3;
					break;
				default:
					this.comboBoxLineAlign.SelectedIndex = 1;
					break;
			}

			this.checkBoxVertical.Checked = sfp.Vertically;
			// The box is inverted: checked means IsNoClip is false, and GetData inverts it back.
			this.checkBoxNoClip.Checked = !sfp.IsNoClip;
			this.checkBoxNoWrap.Checked = sfp.IsNoWrap;

			// Trim indexes follow the combo order, with None and any unlisted value at 0.
			switch(sfp.Trim)
			{
				case StringFormatParameter.Trimmings.Character:
					this.comboBoxTrim.SelectedIndex = 1;
					break;
				case StringFormatParameter.Trimmings.Word:
					this.comboBoxTrim.SelectedIndex = 2;
					break;
				case StringFormatParameter.Trimmings.EllipsisCharacter:
					this.comboBoxTrim.SelectedIndex = 3;
					break;
				case StringFormatParameter.Trimmings.EllipsisWord:
					this.comboBoxTrim.SelectedIndex = 4;
					break;
				case StringFormatParameter.Trimmings.EllipsisPath:
					this.comboBoxTrim.SelectedIndex = 5;
					break;
				case StringFormatParameter.Trimmings.AutoSize:
					this.comboBoxTrim.SelectedIndex = 6;
					break;
				default:
					this.comboBoxTrim.SelectedIndex = 0;
					break;
			}

			// Setting SelectedIndex raises the trim handler only when the index changes, so this
			// call keeps the clip box state right even when it does not.
			UpdateTrim();
		}
		/// <summary>
		/// 設定データをユーザーから得る
		/// </summary>
		/// <param name="sfp"></param>
		public void GetData(StringFormatParameter sfp)
		{
			// An index of -1 for no selection falls to Center here and to None for Trim below, so
			// unset controls still produce valid values.
			switch(this.comboBoxAlign.SelectedIndex)
			{
				case 0:
					sfp.Alignment = StringFormatParameter.Alignments.Near;
					break;
				case 2:
					sfp.Alignment = StringFormatParameter.Alignments.Far;
					break;
				case 3:
					sfp.Alignment = StringFormatParameter.Alignments.Justify;
					break;
				default:
					sfp.Alignment = StringFormatParameter.Alignments.Center;
					break;
			}
			switch(this.comboBoxLineAlign.SelectedIndex)
			{
				case 0:
					sfp.LineAlignment = StringFormatParameter.Alignments.Near;
					break;
				case 2:
					sfp.LineAlignment = StringFormatParameter.Alignments.Far;
					break;
				case 3:
					sfp.LineAlignment = StringFormatParameter.Alignments.Justify;
					break;
				default:
					sfp.LineAlignment = StringFormatParameter.Alignments.Center;
					break;
			}

			sfp.Vertically = this.checkBoxVertical.Checked;
			// Read even while the box is disabled, so its last checked state is still stored.
			sfp.IsNoClip = !this.checkBoxNoClip.Checked;
			sfp.IsNoWrap = this.checkBoxNoWrap.Checked;

			switch(this.comboBoxTrim.SelectedIndex)
			{
				case 1:
					sfp.Trim = StringFormatParameter.Trimmings.Character;
					break;
				case 2:
					sfp.Trim = StringFormatParameter.Trimmings.Word;
					break;
				case 3:
					sfp.Trim = StringFormatParameter.Trimmings.EllipsisCharacter;
					break;
				case 4:
					sfp.Trim = StringFormatParameter.Trimmings.EllipsisWord;
					break;
				case 5:
					sfp.Trim = StringFormatParameter.Trimmings.EllipsisPath;
					break;
				case 6:
					sfp.Trim = StringFormatParameter.Trimmings.AutoSize;
					break;
				default:
					sfp.Trim = StringFormatParameter.Trimmings.None;
					break;
			}
		}



		/// <summary>
		/// ユーザーが行ったパラメータ変更内容を得る
		/// </summary>
		/// <returns></returns>
		public StringFormatParameter GetData()
		{
			// Throws if SetupData has not run, because param_tmp is still null; cloning keeps each
			// result independent of param_tmp.
			StringFormatParameter sfp = (StringFormatParameter)this.param_tmp.Clone();

			GetData(sfp);

			return sfp;
		}



		/// <summary>
		/// 切り詰め設定に応じてはみ出し描画設定の有効状態を更新する
		/// </summary>
		protected void UpdateTrim()
		{
			// Any trim other than none disables the clip box; its text says that with trimming,
			// overflowing parts are not drawn.
			if(this.comboBoxTrim.SelectedIndex == 0)
			{
				this.checkBoxNoClip.Enabled = true;
			}
			else
			{
				this.checkBoxNoClip.Enabled = false;
			}
		}



		/// <summary>
		/// Trim is the only control with a handler; the others are read on demand in GetData.
		/// </summary>
		private void comboBoxTrim_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateTrim();
		}




		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}




		#region コンポーネント デザイナで生成されたコード 






		/// <summary>
		/// Item order in each combo must match the index switches in SetupData and GetData.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.comboBoxLineAlign = new System.Windows.Forms.ComboBox();
			this.comboBoxAlign = new System.Windows.Forms.ComboBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.checkBoxNoClip = new System.Windows.Forms.CheckBox();
			this.checkBoxNoWrap = new System.Windows.Forms.CheckBox();
			this.checkBoxVertical = new System.Windows.Forms.CheckBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBoxTrim = new System.Windows.Forms.ComboBox();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.comboBoxLineAlign);
			this.groupBox1.Controls.Add(this.comboBoxAlign);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(184, 48);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "配置位置";
			// 
			// comboBoxLineAlign
			// 
			this.comboBoxLineAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxLineAlign.FormattingEnabled = true;
			this.comboBoxLineAlign.Items.AddRange(new object[] {
				"上",
				"中央",
				"下",
				"等間隔"});
			this.comboBoxLineAlign.Location = new System.Drawing.Point(96, 16);
			this.comboBoxLineAlign.Name = "comboBoxLineAlign";
			this.comboBoxLineAlign.Size = new System.Drawing.Size(72, 20);
			this.comboBoxLineAlign.TabIndex = 1;
			// 
			// comboBoxAlign
			// 
			this.comboBoxAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxAlign.FormattingEnabled = true;
			this.comboBoxAlign.Items.AddRange(new object[] {
				"左詰",
				"中央",
				"右詰",
				"等間隔"});
			this.comboBoxAlign.Location = new System.Drawing.Point(8, 16);
			this.comboBoxAlign.Name = "comboBoxAlign";
			this.comboBoxAlign.Size = new System.Drawing.Size(72, 20);
			this.comboBoxAlign.TabIndex = 0;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.checkBoxNoClip);
			this.groupBox2.Controls.Add(this.checkBoxNoWrap);
			this.groupBox2.Controls.Add(this.checkBoxVertical);
			this.groupBox2.Location = new System.Drawing.Point(8, 64);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(184, 88);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			// 
			// checkBoxNoClip
			// 
			this.checkBoxNoClip.AutoSize = true;
			this.checkBoxNoClip.Location = new System.Drawing.Point(8, 64);
			this.checkBoxNoClip.Name = "checkBoxNoClip";
			this.checkBoxNoClip.Size = new System.Drawing.Size(154, 16);
			this.checkBoxNoClip.TabIndex = 2;
			this.checkBoxNoClip.Text = "はみ出す部分は描画しない";
			this.checkBoxNoClip.UseVisualStyleBackColor = true;
			// 
			// checkBoxNoWrap
			// 
			this.checkBoxNoWrap.AutoSize = true;
			this.checkBoxNoWrap.Location = new System.Drawing.Point(8, 40);
			this.checkBoxNoWrap.Name = "checkBoxNoWrap";
			this.checkBoxNoWrap.Size = new System.Drawing.Size(77, 16);
			this.checkBoxNoWrap.TabIndex = 1;
			this.checkBoxNoWrap.Text = "改行しない";
			this.checkBoxNoWrap.UseVisualStyleBackColor = true;
			// 
			// checkBoxVertical
			// 
			this.checkBoxVertical.AutoSize = true;
			this.checkBoxVertical.Location = new System.Drawing.Point(8, 16);
			this.checkBoxVertical.Name = "checkBoxVertical";
			this.checkBoxVertical.Size = new System.Drawing.Size(171, 16);
			this.checkBoxVertical.TabIndex = 0;
			this.checkBoxVertical.Text = "縦書き(半角文字は90度回転)";
			this.checkBoxVertical.UseVisualStyleBackColor = true;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.label1);
			this.groupBox3.Controls.Add(this.comboBoxTrim);
			this.groupBox3.Location = new System.Drawing.Point(200, 8);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(144, 144);
			this.groupBox3.TabIndex = 2;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "配置修正";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(129, 96);
			this.label1.TabIndex = 1;
			this.label1.Text = "改行等を文字単位や\r\n短語単位に指定できます\r\n文字が入りきらない場合に\r\n「...」を表示するように" +
				"\r\n指定できます\r\nなし以外の場合\r\nはみ出す部分は描画\r\nしません";
			// 
			// comboBoxTrim
			// 
			this.comboBoxTrim.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTrim.FormattingEnabled = true;
			this.comboBoxTrim.Items.AddRange(new object[] {
				"なし",
				"文字単位",
				"単語単位",
				"文字単位省略記号あり",
				"単語単位省略記号あり",
				"中央を省略",
				"フォントサイズを自動調整"});
			this.comboBoxTrim.Location = new System.Drawing.Point(8, 16);
			this.comboBoxTrim.Name = "comboBoxTrim";
			this.comboBoxTrim.Size = new System.Drawing.Size(128, 20);
			this.comboBoxTrim.TabIndex = 0;
			this.comboBoxTrim.SelectedIndexChanged += new System.EventHandler(this.comboBoxTrim_SelectedIndexChanged);
			// 
			// StringFormatParamControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Name = "StringFormatParamControl";
			this.Size = new System.Drawing.Size(363, 167);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.ResumeLayout(false);

		}




		#endregion

	}
}
