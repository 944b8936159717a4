/*
 * Edits a brush description through a kind list, two colour swatches that open a colour dialog,
 * and an owner-drawn list of hatch patterns, with a sample panel painted from the edited value.
 * SetData stores a clone that the change handlers update and the sample paints from, and GetData
 * copies that clone into the caller's object. The back colour and pattern are enabled only for the
 * hatch kind, and each change repaints the sample.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using WelmeRex.DrawUtil.GdiUtils;


namespace WelmeRex.GuiLib.GdiParamUIs
{
	/// <summary>
	/// BrushParameterを編集するUserControl
	/// </summary>
	public class BrushParamControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// HatchStyleの値は0～52（HatchStyle.Maxは旧定義の4なので使わない）
		/// </summary>
		private const int HatchStyleCount = 53;

		/// <summary>
		/// Working copy owned by this control; replaced on each SetData and copied out only through
		/// GetData.
		/// </summary>
		private BrushParameter brushParam;
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Label labelKind;
		private System.Windows.Forms.ComboBox comboBoxKind;
		private System.Windows.Forms.Label labelFore;
		private System.Windows.Forms.Panel panelForeCol;
		private System.Windows.Forms.Label labelBack;
		private System.Windows.Forms.Panel panelBackCol;
		private System.Windows.Forms.Label labelHatch;
		private System.Windows.Forms.ComboBox comboBoxHatch;
		private System.Windows.Forms.Panel panelSample;


		public BrushParamControl()
		{
			InitializeComponent();

			// Starts from a default parameter so brushParam exists before the sample panel first
			// paints.
			SetData(new BrushParameter());
		}


		/// <summary>
		/// Stores a copy; the controls' change handlers write into that copy.
		/// </summary>
		public void SetData(BrushParameter param)
		{
			this.brushParam = (BrushParameter)param.Clone();

			// Setting an index raises SelectedIndexChanged, which writes the same value back into
			// the clone; Kind must lie in 0–1 and HatchStyle in 0–52, since SelectedIndex throws
			// outside the list.
			this.comboBoxKind.SelectedIndex = (int)param.Kind;
			this.panelForeCol.BackColor = param.ForeColor;
			this.panelBackCol.BackColor = param.BackColor;
			this.comboBoxHatch.SelectedIndex = (int)param.HatchStyle;
			// Called directly because the kind handler does not run when the index is unchanged.
			UpdateEnabled();
			this.panelSample.Invalidate();
		}

		/// <summary>
		/// 編集結果を渡されたオブジェクトに書き込む
		/// </summary>
		public void GetData(BrushParameter param)
		{
			param.SetAll(this.brushParam);
		}


		/// <summary>
		/// 背景色とハッチはハッチブラシの時だけ編集できる
		/// </summary>
		private void UpdateEnabled()
		{
			bool hatch = this.brushParam.Kind == BrushParameter.BrushKind.Hatch;
			this.panelBackCol.Enabled = hatch;
			this.comboBoxHatch.Enabled = hatch;
		}

		/// <summary>
		/// 色を選ぶ
		/// </summary>
		private bool SelectColor(Color col, out Color result)
		{
			// The dialog is disposed on leaving the block; on cancel the passed colour comes back
			// with false so the caller changes nothing.
			using(WelmeRex.GuiLib.DrawingUIs.ColorArgbSelectForm sf = new WelmeRex.GuiLib.DrawingUIs.ColorArgbSelectForm())
			{
				sf.EditColor = col;
				if(sf.ShowDialog() == DialogResult.OK)
				{
					result = sf.EditColor;
					return true;
				}
			}
			result = col;
			return false;
		}

		private void comboBoxKind_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The list is in BrushKind order (Solid, Hatch).
			this.brushParam.Kind = (BrushParameter.BrushKind)this.comboBoxKind.SelectedIndex;
			UpdateEnabled();
			this.panelSample.Invalidate();
		}

		private void comboBoxHatch_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Item i was filled as HatchStyle i, so the index converts straight to the style.
			this.brushParam.HatchStyle = (HatchStyle)this.comboBoxHatch.SelectedIndex;
			this.panelSample.Invalidate();
		}

		private void panelForeCol_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Color c;
			// The swatch colour is the start colour; it matches brushParam.ForeColor after
			// SetData.
			if(SelectColor(this.panelForeCol.BackColor, out c))
			{
				this.panelForeCol.BackColor = c;
				this.brushParam.ForeColor = c;
				this.panelSample.Invalidate();
			}
		}

		private void panelBackCol_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Color c;
			if(SelectColor(this.panelBackCol.BackColor, out c))
			{
				this.panelBackCol.BackColor = c;
				this.brushParam.BackColor = c;
				this.panelSample.Invalidate();
			}
		}

		/// <summary>
		/// ハッチの一覧は見本で表示する
		/// </summary>
		private void comboBoxHatch_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			e.DrawBackground();
			// Index is -1 when there is no item to draw; then only background and focus are drawn.
			if(e.Index >= 0)
			{
				Rectangle r = e.Bounds;
				// Shrinking by 2 pixels per side keeps patterns of neighbouring items apart.
				r.Inflate(-2, -2);
				// Black on white whatever colours are chosen, so the list shows only the pattern.
				using(HatchBrush hb = new HatchBrush((HatchStyle)e.Index, Color.Black, Color.White))
				{
					e.Graphics.FillRectangle(hb, r);
				}
				e.Graphics.DrawRectangle(SystemPens.ControlDark, r);
			}
			e.DrawFocusRectangle();
		}

		private void panelSample_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// A brush is made from the working copy on each paint and disposed right after.
			using(Brush b = this.brushParam.CreateGdiObject())
			{
				e.Graphics.FillRectangle(b, this.panelSample.ClientRectangle);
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
		/// Fills the hatch list with HatchStyleCount names in value order; the draw handler shows
		/// patterns instead of the text.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelKind = new System.Windows.Forms.Label();
			this.comboBoxKind = new System.Windows.Forms.ComboBox();
			this.labelFore = new System.Windows.Forms.Label();
			this.panelForeCol = new System.Windows.Forms.Panel();
			this.labelBack = new System.Windows.Forms.Label();
			this.panelBackCol = new System.Windows.Forms.Panel();
			this.labelHatch = new System.Windows.Forms.Label();
			this.comboBoxHatch = new System.Windows.Forms.ComboBox();
			this.panelSample = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// labelKind
			// 
			this.labelKind.AutoSize = true;
			this.labelKind.Location = new System.Drawing.Point(8, 8);
			this.labelKind.Name = "labelKind";
			this.labelKind.TabIndex = 0;
			this.labelKind.Text = "ブラシの種類";
			// 
			// comboBoxKind
			// 
			this.comboBoxKind.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxKind.FormattingEnabled = true;
			this.comboBoxKind.Items.AddRange(new object[] {
				"単色",
				"ハッチ"});
			this.comboBoxKind.Location = new System.Drawing.Point(88, 8);
			this.comboBoxKind.Name = "comboBoxKind";
			this.comboBoxKind.Size = new System.Drawing.Size(88, 20);
			this.comboBoxKind.TabIndex = 1;
			this.comboBoxKind.SelectedIndexChanged += new System.EventHandler(this.comboBoxKind_SelectedIndexChanged);
			// 
			// labelFore
			// 
			this.labelFore.AutoSize = true;
			this.labelFore.Location = new System.Drawing.Point(8, 40);
			this.labelFore.Name = "labelFore";
			this.labelFore.TabIndex = 2;
			this.labelFore.Text = "色";
			// 
			// panelForeCol
			// 
			this.panelForeCol.BackColor = System.Drawing.Color.Black;
			this.panelForeCol.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelForeCol.Location = new System.Drawing.Point(88, 40);
			this.panelForeCol.Name = "panelForeCol";
			this.panelForeCol.Size = new System.Drawing.Size(88, 20);
			this.panelForeCol.TabIndex = 3;
			this.panelForeCol.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panelForeCol_MouseClick);
			// 
			// labelBack
			// 
			this.labelBack.AutoSize = true;
			this.labelBack.Location = new System.Drawing.Point(8, 72);
			this.labelBack.Name = "labelBack";
			this.labelBack.TabIndex = 4;
			this.labelBack.Text = "背景色";
			// 
			// panelBackCol
			// 
			this.panelBackCol.BackColor = System.Drawing.Color.White;
			this.panelBackCol.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelBackCol.Location = new System.Drawing.Point(88, 72);
			this.panelBackCol.Name = "panelBackCol";
			this.panelBackCol.Size = new System.Drawing.Size(88, 20);
			this.panelBackCol.TabIndex = 5;
			this.panelBackCol.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panelBackCol_MouseClick);
			// 
			// labelHatch
			// 
			this.labelHatch.AutoSize = true;
			this.labelHatch.Location = new System.Drawing.Point(8, 104);
			this.labelHatch.Name = "labelHatch";
			this.labelHatch.TabIndex = 6;
			this.labelHatch.Text = "ハッチの模様";
			// 
			// comboBoxHatch
			// 
			this.comboBoxHatch.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxHatch.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxHatch.ItemHeight = 16;
			for(int i = 0; i < HatchStyleCount; i++)
			{
				this.comboBoxHatch.Items.Add(((HatchStyle)i).ToString());
			}
			this.comboBoxHatch.Location = new System.Drawing.Point(88, 104);
			this.comboBoxHatch.MaxDropDownItems = 12;
			this.comboBoxHatch.Name = "comboBoxHatch";
			this.comboBoxHatch.Size = new System.Drawing.Size(88, 22);
			this.comboBoxHatch.TabIndex = 7;
			this.comboBoxHatch.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBoxHatch_DrawItem);
			this.comboBoxHatch.SelectedIndexChanged += new System.EventHandler(this.comboBoxHatch_SelectedIndexChanged);
			// 
			// panelSample
			// 
			this.panelSample.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelSample.Location = new System.Drawing.Point(192, 8);
			this.panelSample.Name = "panelSample";
			this.panelSample.Size = new System.Drawing.Size(120, 120);
			this.panelSample.TabIndex = 8;
			this.panelSample.Paint += new System.Windows.Forms.PaintEventHandler(this.panelSample_Paint);
			// 
			// BrushParamControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.labelKind);
			this.Controls.Add(this.comboBoxKind);
			this.Controls.Add(this.labelFore);
			this.Controls.Add(this.panelForeCol);
			this.Controls.Add(this.labelBack);
			this.Controls.Add(this.panelBackCol);
			this.Controls.Add(this.labelHatch);
			this.Controls.Add(this.comboBoxHatch);
			this.Controls.Add(this.panelSample);
			this.Name = "BrushParamControl";
			this.Size = new System.Drawing.Size(324, 140);
			this.ResumeLayout(false);
			this.PerformLayout();

		}


		#endregion

	}
}
