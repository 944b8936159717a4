/*
 * A user control that edits how one kind of calendar cell is drawn: background colour, text colour
 * and whether the background is filled. Setup copies a CalendarCellDrawData into two colour fields
 * and the fill check box. The two buttons change those fields through selectColor, and the two
 * swatch panels paint themselves from the same fields. GetData builds a new data object from that
 * state. The colours live only in the fields, so Setup belongs before the control is shown and
 * GetData after editing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WelmeRex.CalendarLib.Forms.Data;

namespace WelmeRex.CalendarLib.Forms.Controls
{
    /// <summary>
    /// カレンダーの1種類のセル(曜日・祝日など)の背景色・文字色・塗りつぶしを編集する
    /// </summary>
    public class CalendarWeekDrawControl : UserControl
    {
        private GroupBox groupBox1;
        private Button buttonBackColor;
        private Panel panelBackColor;
        private Button buttonFontColor;
        private Panel panelFontColor;
        private CheckBox checkBoxFill;

        /// <summary>
        /// 背景色
        /// </summary>
        private Color backColor = Color.White;

        /// <summary>
        /// 文字色
        /// </summary>
        private Color fontColor = Color.Black;

        public CalendarWeekDrawControl()
        {
            // Must run first, because every other member uses the child controls it creates.
            InitializeComponent();
        }

        /// <summary>
        /// 見出し(曜日名など)
        /// </summary>
        public string HeaderText
        {
            get { return this.groupBox1.Text; }
            set { this.groupBox1.Text = value; }
        }

        /// <summary>
        /// セルの描画データをコントロールに写す
        /// </summary>
        public void Setup(CalendarCellDrawData data)
        {
            // data must not be null; its values are copied, so later changes to data do not reach
            // the control.
            this.backColor = data.CellBackColor;
            this.fontColor = data.CellFontColor;
            this.checkBoxFill.Checked = data.FillCell;
            // The swatches read the fields only in their Paint handlers, so without these calls
            // they would keep showing the old colours.
            this.panelBackColor.Invalidate();
            this.panelFontColor.Invalidate();
        }

        /// <summary>
        /// 入力されたセルの描画データを新しく作って返す
        /// </summary>
        public CalendarCellDrawData GetData()
        {
            return new CalendarCellDrawData(this.backColor, this.fontColor, this.checkBoxFill.Checked);
        }

        /// <summary>
        /// 色を選ばせる。キャンセルなら元の色
        /// </summary>
        private Color selectColor(Color current)
        {
            using (ColorDialog dlg = new ColorDialog())
            {
                dlg.Color = current;
                dlg.FullOpen = true;
                if (dlg.ShowDialog(this) != DialogResult.OK)
                {
                    // Cancel gives back current, so both click handlers can assign the result and
                    // repaint without checking.
                    return current;
                }
                // The dialog has no alpha, so the chosen colour keeps the alpha of the current one.
                return Color.FromArgb(current.A, dlg.Color);
            }
        }

        private void buttonBackColor_Click(object sender, EventArgs e)
        {
            this.backColor = selectColor(this.backColor);
            this.panelBackColor.Invalidate();
        }

        private void buttonFontColor_Click(object sender, EventArgs e)
        {
            this.fontColor = selectColor(this.fontColor);
            this.panelFontColor.Invalidate();
        }

        private void panelBackColor_Paint(object sender, PaintEventArgs e)
        {
            // Painted rather than set as BackColor, since a panel refuses translucent colours.
            using (Brush b = new SolidBrush(this.backColor))
            {
                e.Graphics.FillRectangle(b, this.panelBackColor.ClientRectangle);
            }
        }

        private void panelFontColor_Paint(object sender, PaintEventArgs e)
        {
            using (Brush b = new SolidBrush(this.fontColor))
            {
                e.Graphics.FillRectangle(b, this.panelFontColor.ClientRectangle);
            }
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.buttonBackColor = new Button();
            this.panelBackColor = new Panel();
            this.buttonFontColor = new Button();
            this.panelFontColor = new Panel();
            this.checkBoxFill = new CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBoxFill);
            this.groupBox1.Controls.Add(this.panelFontColor);
            this.groupBox1.Controls.Add(this.buttonFontColor);
            this.groupBox1.Controls.Add(this.panelBackColor);
            this.groupBox1.Controls.Add(this.buttonBackColor);
            this.groupBox1.Location = new Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(421, 77);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // buttonBackColor
            // 
            this.buttonBackColor.Location = new Point(12, 30);
            this.buttonBackColor.Name = "buttonBackColor";
            this.buttonBackColor.Size = new Size(84, 30);
            this.buttonBackColor.TabIndex = 0;
            this.buttonBackColor.Text = "背景色";
            this.buttonBackColor.UseVisualStyleBackColor = true;
            this.buttonBackColor.Click += new EventHandler(this.buttonBackColor_Click);
            // 
            // panelBackColor
            // 
            this.panelBackColor.BorderStyle = BorderStyle.FixedSingle;
            this.panelBackColor.Location = new Point(102, 32);
            this.panelBackColor.Name = "panelBackColor";
            this.panelBackColor.Size = new Size(40, 26);
            this.panelBackColor.TabIndex = 1;
            this.panelBackColor.Paint += new PaintEventHandler(this.panelBackColor_Paint);
            // 
            // buttonFontColor
            // 
            this.buttonFontColor.Location = new Point(156, 30);
            this.buttonFontColor.Name = "buttonFontColor";
            this.buttonFontColor.Size = new Size(84, 30);
            this.buttonFontColor.TabIndex = 2;
            this.buttonFontColor.Text = "文字色";
            this.buttonFontColor.UseVisualStyleBackColor = true;
            this.buttonFontColor.Click += new EventHandler(this.buttonFontColor_Click);
            // 
            // panelFontColor
            // 
            this.panelFontColor.BorderStyle = BorderStyle.FixedSingle;
            this.panelFontColor.Location = new Point(246, 32);
            this.panelFontColor.Name = "panelFontColor";
            this.panelFontColor.Size = new Size(40, 26);
            this.panelFontColor.TabIndex = 3;
            this.panelFontColor.Paint += new PaintEventHandler(this.panelFontColor_Paint);
            // 
            // checkBoxFill
            // 
            this.checkBoxFill.AutoSize = true;
            this.checkBoxFill.Location = new Point(300, 35);
            this.checkBoxFill.Name = "checkBoxFill";
            this.checkBoxFill.TabIndex = 4;
            this.checkBoxFill.Text = "背景を塗る";
            this.checkBoxFill.UseVisualStyleBackColor = true;
            // 
            // CalendarWeekDrawControl
            // 
            this.AutoScaleDimensions = new SizeF(10F, 18F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "CalendarWeekDrawControl";
            this.Size = new Size(427, 83);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
