/*
 * Edits one calendar part's text settings: font name, bold, italic, font size ratio, and left and
 * top margins. Setup keeps a clone of the given CalendarPartData and shows its values. GetData
 * clones that copy again and overwrites only the edited fields, so the object passed to Setup is
 * not changed. Margins are held as fractions and shown as percentages.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using WelmeRex.CalendarLib.Forms.Data;

namespace WelmeRex.CalendarLib.Forms.Controls
{
    /// <summary>
    /// カレンダーの一部分(年・月・曜日・日)の文字の書体・大きさ比率・余白を編集する
    /// </summary>
    public class CalendarPartControl : UserControl
    {
        private Label label1;
        private ComboBox comboBoxFont;
        private CheckBox checkBoxBold;
        private CheckBox checkBoxItalic;
        private Label label2;
        private NumericUpDown numericUpDownRatio;
        private Label label3;
        private NumericUpDown numericUpDownOffsetX;
        private Label label4;
        private NumericUpDown numericUpDownOffsetY;

        /// <summary>
        /// 編集元の複製(書式など編集しない項目はこの値のまま返す)
        /// </summary>
        private CalendarPartData partData = new CalendarPartData();

        public CalendarPartControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 一部分の描画データをコントロールに写す(複製を保持する)
        /// </summary>
        public void Setup(CalendarPartData data)
        {
            this.partData = (CalendarPartData)data.Clone();
            this.comboBoxFont.Text = data.FontParam.Name;
            this.checkBoxBold.Checked = data.FontParam.Bold;
            this.checkBoxItalic.Checked = data.FontParam.Italic;
            // FontSizeRatio has to lie between 0.01 and 10, or setting Value throws
            // ArgumentOutOfRangeException; the same range rule applies to the offsets, 0 to 99
            // percent.
            this.numericUpDownRatio.Value = (decimal)data.FontSizeRatio;
            // The offsets are fractions of the area; the controls show them as percentages.
            this.numericUpDownOffsetX.Value = (decimal)data.TextOffsetX * 100;
            this.numericUpDownOffsetY.Value = (decimal)data.TextOffsetY * 100;
        }

        /// <summary>
        /// 入力された一部分の描画データを新しく作って返す
        /// </summary>
        public CalendarPartData GetData()
        {
            // Cloning again on each call means the returned object does not change with later
            // edits in this control.
            CalendarPartData ret = (CalendarPartData)this.partData.Clone();
            ret.FontParam.Name = this.comboBoxFont.Text;
            ret.FontParam.Bold = this.checkBoxBold.Checked;
            ret.FontParam.Italic = this.checkBoxItalic.Checked;
            ret.FontSizeRatio = (float)this.numericUpDownRatio.Value;
            // Converts the percentage back to a fraction, e.g. 12.5 becomes 0.125.
            ret.TextOffsetX = (float)(this.numericUpDownOffsetX.Value / 100);
            ret.TextOffsetY = (float)(this.numericUpDownOffsetY.Value / 100);
            return ret;
        }

        /// <summary>
        /// The ratio box allows two decimals in steps of 0.05 from 0.01 to 10. The margin boxes
        /// allow one decimal in whole-percent steps from 0 to 99.
        /// </summary>
        private static NumericUpDown createNumeric(int x, int y, decimal min, decimal max, int decimals, decimal increment, int tab)
        {
            NumericUpDown num = new NumericUpDown();
            num.DecimalPlaces = decimals;
            num.Increment = increment;
            num.Location = new Point(x, y);
            num.Maximum = max;
            num.Minimum = min;
            num.Size = new Size(96, 25);
            num.TabIndex = tab;
            num.TextAlign = HorizontalAlignment.Right;
            return num;
        }

        private static Label createLabel(string text, int x, int y, int tab)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Location = new Point(x, y);
            label.TabIndex = tab;
            label.Text = text;
            return label;
        }

        /// <summary>
        /// The font list is filled from the fonts installed on this machine, and the collection is
        /// disposed right after reading.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = createLabel("書体", 16, 16, 0);
            this.comboBoxFont = new ComboBox();
            this.checkBoxBold = new CheckBox();
            this.checkBoxItalic = new CheckBox();
            this.label2 = createLabel("文字の大きさ(比率)", 16, 96, 4);
            this.numericUpDownRatio = createNumeric(200, 92, 0.01m, 10m, 2, 0.05m, 5);
            this.label3 = createLabel("左余白(%)", 16, 136, 6);
            this.numericUpDownOffsetX = createNumeric(200, 132, 0m, 99m, 1, 1m, 7);
            this.label4 = createLabel("上余白(%)", 16, 176, 8);
            this.numericUpDownOffsetY = createNumeric(200, 172, 0m, 99m, 1, 1m, 9);
            this.SuspendLayout();
            // 
            // comboBoxFont
            // 
            // An editable list, so a font name that is not installed here is kept as written.
            this.comboBoxFont.DropDownStyle = ComboBoxStyle.DropDown;
            this.comboBoxFont.Location = new Point(80, 12);
            this.comboBoxFont.Name = "comboBoxFont";
            this.comboBoxFont.Size = new Size(216, 26);
            this.comboBoxFont.TabIndex = 1;
            using (InstalledFontCollection fonts = new InstalledFontCollection())
            {
                foreach (FontFamily family in fonts.Families)
                {
                    this.comboBoxFont.Items.Add(family.Name);
                }
            }
            // 
            // checkBoxBold
            // 
            this.checkBoxBold.AutoSize = true;
            this.checkBoxBold.Location = new Point(80, 52);
            this.checkBoxBold.Name = "checkBoxBold";
            this.checkBoxBold.TabIndex = 2;
            this.checkBoxBold.Text = "太字";
            this.checkBoxBold.UseVisualStyleBackColor = true;
            // 
            // checkBoxItalic
            // 
            this.checkBoxItalic.AutoSize = true;
            this.checkBoxItalic.Location = new Point(180, 52);
            this.checkBoxItalic.Name = "checkBoxItalic";
            this.checkBoxItalic.TabIndex = 3;
            this.checkBoxItalic.Text = "斜体";
            this.checkBoxItalic.UseVisualStyleBackColor = true;
            // 
            // CalendarPartControl
            // 
            this.AutoScaleDimensions = new SizeF(10F, 18F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.numericUpDownOffsetY);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.numericUpDownOffsetX);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.numericUpDownRatio);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.checkBoxItalic);
            this.Controls.Add(this.checkBoxBold);
            this.Controls.Add(this.comboBoxFont);
            this.Controls.Add(this.label1);
            this.Name = "CalendarPartControl";
            this.Size = new Size(320, 212);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
