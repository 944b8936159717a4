/*
 * A WinForms panel that edits the displayed size of an imported edge. SetupUI copies a parameter
 * into a private clone and fills the width and height boxes from its edge size. GetData returns a
 * fresh clone that carries the typed size. The reset button puts the boxes back to the import size
 * held in that clone. SetupUI must run before GetData or a reset click, since both read the clone.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WelmeRex.ShapeLib.VEShapes;

namespace WelmeRex.ShapeLib.VEShapeUIs
{
    /// <summary>
    /// 取り込んだ図形の表示の大きさを編集するユーザコントロール
    /// </summary>
    public class EdgeImportSizeControl : UserControl
    {
        /// <summary>
        /// コンポーネント
        /// </summary>
        private IContainer components;

        /// <summary>
        /// 編集元のパラメータの複製
        /// </summary>
        private VEEdgeImportSizeParameter param_tmp;

        /// <summary>
        /// ラベル：元の大きさ
        /// </summary>
        private Label labelImportSize;

        /// <summary>
        /// ラベル：幅
        /// </summary>
        private Label label1;

        /// <summary>
        /// 数値編集：幅
        /// </summary>
        private NumericUpDown numericUpDownWidth;

        /// <summary>
        /// ラベル：高さ
        /// </summary>
        private Label label2;

        /// <summary>
        /// 数値編集：高さ
        /// </summary>
        private NumericUpDown numericUpDownHeight;

        /// <summary>
        /// ボタン：元の大きさに戻す
        /// </summary>
        private Button buttonReset;

        /// <summary>
        /// 取り込んだ図形の大きさを編集するユーザコントロール
        /// </summary>
        public EdgeImportSizeControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 大きさパラメータをコントロールに反映する(複製を保持する)
        /// </summary>
        /// <param name="param">大きさパラメータ</param>
        public void SetupUI(VEEdgeImportSizeParameter param)
        {
            // The clone leaves the caller's object untouched and supplies the import size and
            // every other field to later GetData results.
            param_tmp = (VEEdgeImportSizeParameter)param.Clone();
            labelImportSize.Text = string.Format("元の大きさ : {0} × {1}", param.ImportSize.Width, param.ImportSize.Height);
            // NumericUpDown throws ArgumentOutOfRangeException for values outside its 0 to
            // 999999999 range, so a negative stored size fails here.
            numericUpDownWidth.Value = param.EdgeSize.Width;
            numericUpDownHeight.Value = param.EdgeSize.Height;
        }

        /// <summary>
        /// 入力された大きさの新しいパラメータを返す
        /// </summary>
        /// <returns>大きさパラメータ(元の大きさは SetupUI のもの)</returns>
        public VEEdgeImportSizeParameter GetData()
        {
            VEEdgeImportSizeParameter ret = (VEEdgeImportSizeParameter)param_tmp.Clone();
            // A new clone is made on each call, so repeated calls return independent objects.
            ret.EdgeSize = new Size((int)numericUpDownWidth.Value, (int)numericUpDownHeight.Value);
            return ret;
        }

        /// <summary>
        /// 元の大きさに戻す
        /// </summary>
        private void buttonReset_Click(object sender, EventArgs e)
        {
            numericUpDownWidth.Value = param_tmp.ImportSize.Width;
            numericUpDownHeight.Value = param_tmp.ImportSize.Height;
        }

        /// <summary>
        /// コンポーネントの Dispose()
        /// </summary>
        /// <param name="disposing">管理リソースを破棄する場合は true、破棄しない場合は false。</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null here and base.Dispose
            // is what frees the child controls.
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
            labelImportSize = new Label();
            label1 = new Label();
            numericUpDownWidth = new NumericUpDown();
            label2 = new Label();
            numericUpDownHeight = new NumericUpDown();
            buttonReset = new Button();
            ((ISupportInitialize)numericUpDownWidth).BeginInit();
            ((ISupportInitialize)numericUpDownHeight).BeginInit();
            SuspendLayout();
            // 
            // labelImportSize
            // 
            labelImportSize.AutoSize = true;
            labelImportSize.Location = new Point(16, 16);
            labelImportSize.Name = "labelImportSize";
            labelImportSize.TabIndex = 0;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(16, 56);
            label1.Name = "label1";
            label1.TabIndex = 1;
            label1.Text = "幅";
            // 
            // numericUpDownWidth
            // 
            numericUpDownWidth.Location = new Point(80, 52);
            numericUpDownWidth.Maximum = 999999999;
            numericUpDownWidth.Minimum = 0;
            numericUpDownWidth.Name = "numericUpDownWidth";
            numericUpDownWidth.Size = new Size(120, 25);
            numericUpDownWidth.TabIndex = 2;
            numericUpDownWidth.TextAlign = HorizontalAlignment.Right;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(16, 96);
            label2.Name = "label2";
            label2.TabIndex = 3;
            label2.Text = "高さ";
            // 
            // numericUpDownHeight
            // 
            numericUpDownHeight.Location = new Point(80, 92);
            numericUpDownHeight.Maximum = 999999999;
            numericUpDownHeight.Minimum = 0;
            numericUpDownHeight.Name = "numericUpDownHeight";
            numericUpDownHeight.Size = new Size(120, 25);
            numericUpDownHeight.TabIndex = 4;
            numericUpDownHeight.TextAlign = HorizontalAlignment.Right;
            // 
            // buttonReset
            // 
            buttonReset.Location = new Point(16, 136);
            buttonReset.Name = "buttonReset";
            buttonReset.Size = new Size(184, 30);
            buttonReset.TabIndex = 5;
            buttonReset.Text = "元の大きさに戻す";
            buttonReset.UseVisualStyleBackColor = true;
            buttonReset.Click += buttonReset_Click;
            // 
            // EdgeImportSizeControl
            // 
            AutoScaleDimensions = new SizeF(10F, 18F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(buttonReset);
            Controls.Add(numericUpDownHeight);
            Controls.Add(label2);
            Controls.Add(numericUpDownWidth);
            Controls.Add(label1);
            Controls.Add(labelImportSize);
            Name = "EdgeImportSizeControl";
            Size = new Size(360, 180);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
