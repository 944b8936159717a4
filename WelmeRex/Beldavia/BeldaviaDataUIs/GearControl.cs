/*
 * User control that shows a gear's parameters in numeric fields and a curve checkbox, and copies
 * them to and from a GearParameter. InitializeComponent builds each field through addRow, which
 * fixes its range and decimal places. SetData loads a parameter into the fields, and GetData
 * writes the fields back into an object the caller supplies. The integer fields are cast to int on
 * the way out, and the scale and rotation fields become double.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WelmeRex.Beldavia.SolriTia;

namespace WelmeRex.Beldavia.BeldaviaDataUIs
{
    /// <summary>
    /// 歯車のパラメータをUIにより入力するユーザコントロール
    /// </summary>
    public class GearControl : UserControl
    {
        /// <summary>
        /// コンポーネント
        /// </summary>
        private IContainer components;

        /// <summary>
        /// 数値編集：半径
        /// </summary>
        private NumericUpDown numericUpDownRadius;

        /// <summary>
        /// 数値編集：歯の高さ
        /// </summary>
        private NumericUpDown numericUpDownTeethSize;

        /// <summary>
        /// 数値編集：歯数
        /// </summary>
        private NumericUpDown numericUpDownTeeth;

        /// <summary>
        /// 数値編集：外周の間隔
        /// </summary>
        private NumericUpDown numericUpDownOuterStep;

        /// <summary>
        /// 数値編集：外周から内周への間隔
        /// </summary>
        private NumericUpDown numericUpDownOutToInStep;

        /// <summary>
        /// 数値編集：内周の間隔
        /// </summary>
        private NumericUpDown numericUpDownInnerStep;

        /// <summary>
        /// 数値編集：内周から外周への間隔
        /// </summary>
        private NumericUpDown numericUpDownInToOutStep;

        /// <summary>
        /// 数値編集：横倍率
        /// </summary>
        private NumericUpDown numericUpDownScaleX;

        /// <summary>
        /// 数値編集：縦倍率
        /// </summary>
        private NumericUpDown numericUpDownScaleY;

        /// <summary>
        /// 数値編集：回転角度
        /// </summary>
        private NumericUpDown numericUpDownRotate;

        /// <summary>
        /// チェックボックス：曲線のアウトラインにする
        /// </summary>
        private CheckBox checkBoxCurve;

        /// <summary>
        /// 歯車のパラメータをUIにより入力するユーザコントロール
        /// </summary>
        public GearControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 歯車データをコントロールに反映する
        /// </summary>
        /// <param name="param">歯車データ</param>
        public void SetData(GearParameter param)
        {
            // As in StarPolygonControl, a value outside a control's range throws.
            numericUpDownRadius.Value = param.Radius;
            // Integer parameters widen to decimal implicitly; the double values below need
            // explicit casts.
            numericUpDownTeethSize.Value = param.TeethSize;
            numericUpDownTeeth.Value = param.NumOfTeeth;
            numericUpDownOuterStep.Value = param.OuterStep;
            numericUpDownOutToInStep.Value = param.OutToInStep;
            numericUpDownInnerStep.Value = param.InnerStep;
            numericUpDownInToOutStep.Value = param.InToOutStep;
            // The scale fields accept 0.01 to 99 and rotation accepts 0 to 360, the ranges set in
            // InitializeComponent.
            numericUpDownScaleX.Value = (decimal)param.ScaleX;
            numericUpDownScaleY.Value = (decimal)param.ScaleY;
            numericUpDownRotate.Value = (decimal)param.RotationDegree;
            checkBoxCurve.Checked = param.IsCurve;
        }

        /// <summary>
        /// 入力された歯車データを返す
        /// </summary>
        /// <param name="param">入力された歯車データの代入先</param>
        public void GetData(GearParameter param)
        {
            // A decimal-to-int cast truncates, but these fields have no decimal places, so their
            // values are already whole.
            param.Radius = (int)numericUpDownRadius.Value;
            param.TeethSize = (int)numericUpDownTeethSize.Value;
            // At least 3 teeth, so the outline always has 3 points or more.
            param.NumOfTeeth = (int)numericUpDownTeeth.Value;
            param.OuterStep = (int)numericUpDownOuterStep.Value;
            param.OutToInStep = (int)numericUpDownOutToInStep.Value;
            param.InnerStep = (int)numericUpDownInnerStep.Value;
            param.InToOutStep = (int)numericUpDownInToOutStep.Value;
            param.ScaleX = (double)numericUpDownScaleX.Value;
            param.ScaleY = (double)numericUpDownScaleY.Value;
            param.RotationDegree = (double)numericUpDownRotate.Value;
            param.IsCurve = checkBoxCurve.Checked;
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
        /// ラベルと数値編集を1行分配置する
        /// </summary>
        private NumericUpDown addRow(string text, int x, int y, int min, int max, int decimals, ref int tab)
        {
            // Each call uses two tab indexes, label first and then field, so focus follows call
            // order. For example, the first row gets 0 and 1, the tenth gets 18 and 19, and 20 is
            // left for the checkbox.
            Label label = new Label();
            label.AutoSize = true;
            label.Location = new Point(x, y);
            label.TabIndex = tab++;
            label.Text = text;
            Controls.Add(label);

            NumericUpDown num = new NumericUpDown();
            ((ISupportInitialize)num).BeginInit();
            num.DecimalPlaces = decimals;
            if (decimals > 0)
            {
                // Fractional fields step by 0.1; whole-number fields keep the default step of 1.
                num.Increment = 0.1m;
            }
            // The field sits 152 pixels to the right of its label. With the right column at x 304,
            // the field spans 456 to 552, which fits inside the 560-wide control.
            num.Location = new Point(x + 152, y);
            num.Maximum = max;
            // For fractional fields the min argument is ignored and 0.01 is used, so the scale
            // fields cannot reach zero; rotation is reset to 0 after its addRow call.
            num.Minimum = (decimals > 0) ? 0.01m : min;
            num.Size = new Size(96, 25);
            num.TabIndex = tab++;
            num.TextAlign = HorizontalAlignment.Right;
            ((ISupportInitialize)num).EndInit();
            Controls.Add(num);
            return num;
        }

        /// <summary>
        /// コンポーネントの初期化
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            int tab = 0;
            numericUpDownRadius = addRow("半径", 16, 16, 1, 999999999, 0, ref tab);
            numericUpDownTeethSize = addRow("歯の高さ", 16, 56, 0, 999999999, 0, ref tab);
            numericUpDownTeeth = addRow("歯数", 16, 96, 3, 9999, 0, ref tab);
            numericUpDownOuterStep = addRow("歯先の間隔", 16, 136, 0, 999, 0, ref tab);
            numericUpDownOutToInStep = addRow("歯先→歯底の間隔", 16, 176, 0, 999, 0, ref tab);
            numericUpDownInnerStep = addRow("歯底の間隔", 16, 216, 0, 999, 0, ref tab);
            numericUpDownInToOutStep = addRow("歯底→歯先の間隔", 16, 256, 0, 999, 0, ref tab);
            numericUpDownScaleY = addRow("縦倍率", 304, 16, 0, 99, 2, ref tab);
            numericUpDownScaleX = addRow("横倍率", 304, 56, 0, 99, 2, ref tab);
            numericUpDownRotate = addRow("回転角度", 304, 96, 0, 360, 2, ref tab);
            numericUpDownRotate.Minimum = 0;
            numericUpDownRotate.Increment = 1;

            checkBoxCurve = new CheckBox();
            checkBoxCurve.AutoSize = true;
            checkBoxCurve.Location = new Point(16, 296);
            checkBoxCurve.Name = "checkBoxCurve";
            checkBoxCurve.TabIndex = tab++;
            checkBoxCurve.Text = "曲線にする";
            checkBoxCurve.UseVisualStyleBackColor = true;
            Controls.Add(checkBoxCurve);

            AutoScaleDimensions = new SizeF(10F, 18F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "GearControl";
            Size = new Size(560, 336);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
