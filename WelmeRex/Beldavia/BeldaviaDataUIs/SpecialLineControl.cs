/*
 * User control that edits a special line's type, width and spacing, and copies them to and from a
 * SpecialLineParameter. The type travels as the drop-down's selected index cast to and from the
 * enum, so the list entries must stay in the enum's order. Width and spacing are whole numbers
 * from 1 to 999999999.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WelmeRex.Beldavia.SolriTia;

namespace WelmeRex.Beldavia.BeldaviaDataUIs
{
    /// <summary>
    /// 特殊線のパラメータをUIにより入力するユーザコントロール
    /// </summary>
    public class SpecialLineControl : UserControl
    {
        /// <summary>
        /// コンポーネント
        /// </summary>
        private IContainer components;

        /// <summary>
        /// ラベル１
        /// </summary>
        private Label label1;

        /// <summary>
        /// 選択：線の種類
        /// </summary>
        private ComboBox comboBoxType;

        /// <summary>
        /// ラベル２
        /// </summary>
        private Label label2;

        /// <summary>
        /// 数値編集：幅
        /// </summary>
        private NumericUpDown numericUpDownWidth;

        /// <summary>
        /// ラベル３
        /// </summary>
        private Label label3;

        /// <summary>
        /// 数値編集：間隔
        /// </summary>
        private NumericUpDown numericUpDownDistance;

        /// <summary>
        /// 特殊線のパラメータをUIにより入力するユーザコントロール
        /// </summary>
        public SpecialLineControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 特殊線データをコントロールに反映する
        /// </summary>
        /// <param name="param">特殊線データ</param>
        public void SetData(SpecialLineParameter param)
        {
            // The list holds the types in enum order (Wave 0 to Cross 4).
            comboBoxType.SelectedIndex = (int)param.SpecialLineType;
            // A width or distance outside 1 to 999999999 makes the assignment throw, as with any
            // NumericUpDown value out of range.
            numericUpDownWidth.Value = param.Width;
            numericUpDownDistance.Value = param.Distance;
        }

        /// <summary>
        /// 入力された特殊線データを返す
        /// </summary>
        /// <param name="param">入力された特殊線データの代入先</param>
        public void GetData(SpecialLineParameter param)
        {
            // In DropDownList style the user can only pick an entry, and the list starts at index
            // 0, so the cast receives a list position from 0 to 4.
            param.SpecialLineType = (BeldaviaShapeConst.SpecialLineTypes)comboBoxType.SelectedIndex;
            // The field has no decimal places, so nothing is lost in the cast to int.
            param.Width = (int)numericUpDownWidth.Value;
            // The minimum of 1 keeps the generators from dividing by a zero distance.
            param.Distance = (int)numericUpDownDistance.Value;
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
            label1 = new Label();
            comboBoxType = new ComboBox();
            label2 = new Label();
            numericUpDownWidth = new NumericUpDown();
            label3 = new Label();
            numericUpDownDistance = new NumericUpDown();
            ((ISupportInitialize)numericUpDownWidth).BeginInit();
            ((ISupportInitialize)numericUpDownDistance).BeginInit();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(16, 16);
            label1.Name = "label1";
            label1.TabIndex = 0;
            label1.Text = "種類";
            // 
            // comboBoxType
            // 
            comboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxType.Items.AddRange(new object[] { "波線", "コイル", "ジグザグ", "パルス", "寸違い切断線" });
            comboBoxType.Location = new Point(104, 16);
            comboBoxType.Name = "comboBoxType";
            comboBoxType.Size = new Size(160, 26);
            comboBoxType.TabIndex = 1;
            comboBoxType.SelectedIndex = 0;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(16, 56);
            label2.Name = "label2";
            label2.TabIndex = 2;
            label2.Text = "幅";
            // 
            // numericUpDownWidth
            // 
            numericUpDownWidth.Location = new Point(104, 56);
            numericUpDownWidth.Maximum = 999999999;
            numericUpDownWidth.Minimum = 1;
            numericUpDownWidth.Name = "numericUpDownWidth";
            numericUpDownWidth.Size = new Size(96, 25);
            numericUpDownWidth.TabIndex = 3;
            numericUpDownWidth.TextAlign = HorizontalAlignment.Right;
            numericUpDownWidth.Value = 100;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(16, 96);
            label3.Name = "label3";
            label3.TabIndex = 4;
            label3.Text = "間隔";
            // 
            // numericUpDownDistance
            // 
            numericUpDownDistance.Location = new Point(104, 96);
            numericUpDownDistance.Maximum = 999999999;
            numericUpDownDistance.Minimum = 1;
            numericUpDownDistance.Name = "numericUpDownDistance";
            numericUpDownDistance.Size = new Size(96, 25);
            numericUpDownDistance.TabIndex = 5;
            numericUpDownDistance.TextAlign = HorizontalAlignment.Right;
            numericUpDownDistance.Value = 100;
            // 
            // SpecialLineControl
            // 
            AutoScaleDimensions = new SizeF(10F, 18F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(numericUpDownDistance);
            Controls.Add(label3);
            Controls.Add(numericUpDownWidth);
            Controls.Add(label2);
            Controls.Add(comboBoxType);
            Controls.Add(label1);
            Name = "SpecialLineControl";
            Size = new Size(320, 140);
            ((ISupportInitialize)numericUpDownWidth).EndInit();
            ((ISupportInitialize)numericUpDownDistance).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
