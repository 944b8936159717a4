/*
 * A Windows Forms user control that edits star polygon parameters through six numeric fields and
 * one check box. SetData copies a StarPolygonParameter into the fields, and GetData writes the
 * fields back into a caller-supplied parameter object. InitializeComponent builds the fields and
 * sets the ranges that both methods rely on.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WelmeRex.Beldavia.SolriTia;

namespace WelmeRex.Beldavia.BeldaviaDataUIs
{
    /// <summary>
    /// 星型多角形のパラメータをUIにより入力するユーザコントロール
    /// </summary>
    public class StarPolygonControl : UserControl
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
        /// 数値編集：頂点数
        /// </summary>
        private NumericUpDown numericUpDownTops;

        /// <summary>
        /// ラベル２
        /// </summary>
        private Label label2;

        /// <summary>
        /// 数値編集：間隔
        /// </summary>
        private NumericUpDown numericUpDownStep;

        /// <summary>
        /// ラベル３
        /// </summary>
        private Label label3;

        /// <summary>
        /// 数値編集：半径
        /// </summary>
        private NumericUpDown numericUpDownRadius;

        /// <summary>
        /// 数値編集：回転角度
        /// </summary>
        private NumericUpDown numericUpDownRotate;

        /// <summary>
        /// ラベル４
        /// </summary>
        private Label label4;

        /// <summary>
        /// 数値編集：横倍率
        /// </summary>
        private NumericUpDown numericUpDownScaleX;

        /// <summary>
        /// ラベル５
        /// </summary>
        private Label label5;

        /// <summary>
        /// 数値編集：縦倍率
        /// </summary>
        private NumericUpDown numericUpDownScaleY;

        /// <summary>
        /// ラベル６
        /// </summary>
        private Label label6;

        /// <summary>
        /// チェックボックス：曲線のアウトラインにする
        /// </summary>
        private CheckBox checkBoxCurve;

        /// <summary>
        /// 星型多角形のパラメータをUIにより入力するユーザコントロール
        /// </summary>
        public StarPolygonControl()
        {
            // Builds the child controls and their Minimum and Maximum limits. SetData depends on
            // these limits being in place.
            InitializeComponent();
        }

        /// <summary>
        /// 星型多角形データをコントロールに反映する
        /// </summary>
        /// <param name="param">星型多角形データ</param>
        public void SetData(StarPolygonParameter param)
        {
            // Setting NumericUpDown.Value outside Minimum..Maximum throws
            // ArgumentOutOfRangeException. So the parameter must hold at least 3 tops, a step and
            // a radius of at least 1, scales between 0.01 and 99, and a rotation between 0 and
            // 360.
            numericUpDownTops.Value = param.NumOfTops;
            numericUpDownStep.Value = param.NextTopStep;
            numericUpDownRadius.Value = param.Radius;
            // The explicit double-to-decimal casts throw OverflowException for NaN or infinity,
            // before any range check runs.
            numericUpDownScaleY.Value = (decimal)param.ScaleY;
            numericUpDownScaleX.Value = (decimal)param.ScaleX;
            numericUpDownRotate.Value = (decimal)param.RotationDegree;
            checkBoxCurve.Checked = param.IsCurve;
        }

        /// <summary>
        /// 入力された星型多角形データを返す
        /// </summary>
        /// <param name="param">入力された星型多角形データの代入先</param>
        public void GetData(StarPolygonParameter param)
        {
            // Fills the existing object instead of returning a new one. The decimal-to-int casts
            // truncate toward zero.
            param.NumOfTops = (int)numericUpDownTops.Value;
            param.NextTopStep = (int)numericUpDownStep.Value;
            param.Radius = (int)numericUpDownRadius.Value;
            // The decimal-to-double conversion can lose precision, so a scale of 0.1 comes back as
            // the nearest double.
            param.ScaleY = (double)numericUpDownScaleY.Value;
            param.ScaleX = (double)numericUpDownScaleX.Value;
            param.RotationDegree = (double)numericUpDownRotate.Value;
            param.IsCurve = checkBoxCurve.Checked;
        }

        /// <summary>
        /// コンポーネントの Dispose()
        /// </summary>
        /// <param name="disposing">管理リソースを破棄する場合は true、破棄しない場合は false。</param>
        protected override void Dispose(bool disposing)
        {
            // When disposing is false, the call comes from the finalizer, so managed objects are
            // left alone.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The base Dispose also releases the child controls added to Controls.
            base.Dispose(disposing);
        }

        /// <summary>
        /// コンポーネントの初期化
        /// </summary>
        private void InitializeComponent()
    {
        label1 = new System.Windows.Forms.Label();
        numericUpDownTops = new System.Windows.Forms.NumericUpDown();
        label2 = new System.Windows.Forms.Label();
        numericUpDownStep = new System.Windows.Forms.NumericUpDown();
        label3 = new System.Windows.Forms.Label();
        numericUpDownRadius = new System.Windows.Forms.NumericUpDown();
        numericUpDownRotate = new System.Windows.Forms.NumericUpDown();
        label4 = new System.Windows.Forms.Label();
        numericUpDownScaleX = new System.Windows.Forms.NumericUpDown();
        label5 = new System.Windows.Forms.Label();
        numericUpDownScaleY = new System.Windows.Forms.NumericUpDown();
        label6 = new System.Windows.Forms.Label();
        checkBoxCurve = new System.Windows.Forms.CheckBox();
        ((System.ComponentModel.ISupportInitialize)numericUpDownTops).BeginInit();
        ((System.ComponentModel.ISupportInitialize)numericUpDownStep).BeginInit();
        ((System.ComponentModel.ISupportInitialize)numericUpDownRadius).BeginInit();
        ((System.ComponentModel.ISupportInitialize)numericUpDownRotate).BeginInit();
        ((System.ComponentModel.ISupportInitialize)numericUpDownScaleX).BeginInit();
        ((System.ComponentModel.ISupportInitialize)numericUpDownScaleY).BeginInit();
        SuspendLayout();
        // 
        // label1
        // 
        label1.AutoSize = true;
        label1.Location = new System.Drawing.Point(16, 16);
        label1.Name = "label1";
        label1.Size = new System.Drawing.Size(62, 18);
        label1.TabIndex = 0;
        label1.Text = "頂点数";
        // 
        // numericUpDownTops
        // 
        numericUpDownTops.Location = new System.Drawing.Point(104, 16);
        numericUpDownTops.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
        numericUpDownTops.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
        numericUpDownTops.Name = "numericUpDownTops";
        numericUpDownTops.Size = new System.Drawing.Size(96, 25);
        numericUpDownTops.TabIndex = 1;
        numericUpDownTops.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        numericUpDownTops.Value = new decimal(new int[] { 3, 0, 0, 0 });
        // 
        // label2
        // 
        label2.AutoSize = true;
        label2.Location = new System.Drawing.Point(16, 56);
        label2.Name = "label2";
        label2.Size = new System.Drawing.Size(44, 18);
        label2.TabIndex = 2;
        label2.Text = "間隔";
        // 
        // numericUpDownStep
        // 
        numericUpDownStep.Location = new System.Drawing.Point(104, 56);
        numericUpDownStep.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
        numericUpDownStep.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        numericUpDownStep.Name = "numericUpDownStep";
        numericUpDownStep.Size = new System.Drawing.Size(96, 25);
        numericUpDownStep.TabIndex = 3;
        numericUpDownStep.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        numericUpDownStep.Value = new decimal(new int[] { 1, 0, 0, 0 });
        // 
        // label3
        // 
        label3.AutoSize = true;
        label3.Location = new System.Drawing.Point(16, 96);
        label3.Name = "label3";
        label3.Size = new System.Drawing.Size(44, 18);
        label3.TabIndex = 4;
        label3.Text = "半径";
        // 
        // numericUpDownRadius
        // 
        numericUpDownRadius.Location = new System.Drawing.Point(104, 96);
        numericUpDownRadius.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
        numericUpDownRadius.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        numericUpDownRadius.Name = "numericUpDownRadius";
        numericUpDownRadius.Size = new System.Drawing.Size(96, 25);
        numericUpDownRadius.TabIndex = 5;
        numericUpDownRadius.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        numericUpDownRadius.Value = new decimal(new int[] { 1, 0, 0, 0 });
        // 
        // numericUpDownRotate
        // 
        numericUpDownRotate.DecimalPlaces = 2;
        numericUpDownRotate.Location = new System.Drawing.Point(344, 96);
        numericUpDownRotate.Maximum = new decimal(new int[] { 360, 0, 0, 0 });
        numericUpDownRotate.Name = "numericUpDownRotate";
        numericUpDownRotate.Size = new System.Drawing.Size(96, 25);
        numericUpDownRotate.TabIndex = 11;
        numericUpDownRotate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        // 
        // label4
        // 
        label4.AutoSize = true;
        label4.Location = new System.Drawing.Point(256, 96);
        label4.Name = "label4";
        label4.Size = new System.Drawing.Size(80, 18);
        label4.TabIndex = 10;
        label4.Text = "回転角度";
        // 
        // numericUpDownScaleX
        // 
        numericUpDownScaleX.DecimalPlaces = 2;
        numericUpDownScaleX.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
        numericUpDownScaleX.Location = new System.Drawing.Point(344, 56);
        numericUpDownScaleX.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
        numericUpDownScaleX.Minimum = new decimal(new int[] { 1, 0, 0, 131072 });
        numericUpDownScaleX.Name = "numericUpDownScaleX";
        numericUpDownScaleX.Size = new System.Drawing.Size(96, 25);
        numericUpDownScaleX.TabIndex = 9;
        numericUpDownScaleX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        numericUpDownScaleX.Value = new decimal(new int[] { 1, 0, 0, 0 });
        // 
        // label5
        // 
        label5.AutoSize = true;
        label5.Location = new System.Drawing.Point(256, 56);
        label5.Name = "label5";
        label5.Size = new System.Drawing.Size(62, 18);
        label5.TabIndex = 8;
        label5.Text = "横倍率";
        // 
        // numericUpDownScaleY
        // 
        numericUpDownScaleY.DecimalPlaces = 2;
        numericUpDownScaleY.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
        numericUpDownScaleY.Location = new System.Drawing.Point(344, 16);
        numericUpDownScaleY.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
        numericUpDownScaleY.Minimum = new decimal(new int[] { 1, 0, 0, 131072 });
        numericUpDownScaleY.Name = "numericUpDownScaleY";
        numericUpDownScaleY.Size = new System.Drawing.Size(96, 25);
        numericUpDownScaleY.TabIndex = 7;
        numericUpDownScaleY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        numericUpDownScaleY.Value = new decimal(new int[] { 1, 0, 0, 0 });
        // 
        // label6
        // 
        label6.AutoSize = true;
        label6.Location = new System.Drawing.Point(256, 16);
        label6.Name = "label6";
        label6.Size = new System.Drawing.Size(62, 18);
        label6.TabIndex = 6;
        label6.Text = "縦倍率";
        // 
        // checkBoxCurve
        // 
        checkBoxCurve.AutoSize = true;
        checkBoxCurve.Location = new System.Drawing.Point(16, 136);
        checkBoxCurve.Name = "checkBoxCurve";
        checkBoxCurve.Size = new System.Drawing.Size(113, 22);
        checkBoxCurve.TabIndex = 6;
        checkBoxCurve.Text = "曲線にする";
        checkBoxCurve.UseVisualStyleBackColor = true;
        // 
        // StarPolygonControl
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(10F, 18F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        Controls.Add(checkBoxCurve);
        Controls.Add(numericUpDownRotate);
        Controls.Add(label4);
        Controls.Add(numericUpDownScaleX);
        Controls.Add(label5);
        Controls.Add(numericUpDownScaleY);
        Controls.Add(label6);
        Controls.Add(numericUpDownRadius);
        Controls.Add(label3);
        Controls.Add(numericUpDownStep);
        Controls.Add(label2);
        Controls.Add(numericUpDownTops);
        Controls.Add(label1);
        Name = "StarPolygonControl";
        Size = new System.Drawing.Size(479, 177);
        ((System.ComponentModel.ISupportInitialize)numericUpDownTops).EndInit();
        ((System.ComponentModel.ISupportInitialize)numericUpDownStep).EndInit();
        ((System.ComponentModel.ISupportInitialize)numericUpDownRadius).EndInit();
        ((System.ComponentModel.ISupportInitialize)numericUpDownRotate).EndInit();
        ((System.ComponentModel.ISupportInitialize)numericUpDownScaleX).EndInit();
        ((System.ComponentModel.ISupportInitialize)numericUpDownScaleY).EndInit();
        ResumeLayout(false);
        PerformLayout();

    }
  }
}
