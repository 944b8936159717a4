/*
 * A WinForms panel that edits a text parameter's display string and behaviour. SetupData loads
 * both into a text box and a drop-down and sizes the box for one or many lines. GetData writes
 * both back into a given parameter and leaves its other settings alone. The drop-down index and
 * the behaviour enum value are used as the same number in both directions.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WelmeRex.ShapeLib.VEShapes;

namespace WelmeRex.ShapeLib.VEShapeUIs
{
    /// <summary>
    /// テキストパラメータ(表示文字列と挙動)を編集するユーザコントロール
    /// </summary>
    public class TextParamControl : UserControl
    {
        /// <summary>
        /// コンポーネント
        /// </summary>
        private IContainer components;

        /// <summary>
        /// ラベル：テキスト
        /// </summary>
        private Label label1;

        /// <summary>
        /// 文字列編集：表示テキスト
        /// </summary>
        private TextBox textBoxText;

        /// <summary>
        /// ラベル：挙動
        /// </summary>
        private Label label2;

        /// <summary>
        /// 選択：テキストの挙動
        /// </summary>
        private ComboBox comboBoxBehavior;

        /// <summary>
        /// テキストパラメータを編集するユーザコントロール
        /// </summary>
        public TextParamControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// テキストパラメータをコントロールに反映する
        /// </summary>
        /// <param name="tp">テキストパラメータ</param>
        /// <param name="singleLine">true:1行のテキストとして編集する false:複数行</param>
        public void SetupData(VETextParameter tp, bool singleLine)
        {
            // AcceptsReturn from the designer only inserts new lines while Multiline is on, so in
            // single-line mode Enter adds no line break.
            textBoxText.Multiline = !singleLine;
            // 160 is the designer height, restored when a control that was set to single-line is
            // switched back to multi-line.
            textBoxText.Height = singleLine ? 25 : 160;
            textBoxText.Text = tp.DispText;
            // The list holds the behaviours in enum order (Editable, Label, Dynamic).
            comboBoxBehavior.SelectedIndex = (int)tp.TextBehavior;
        }

        /// <summary>
        /// 入力されたテキストと挙動を代入する
        /// </summary>
        /// <param name="tp">代入先のテキストパラメータ(フォント等はそのまま)</param>
        public void GetData(VETextParameter tp)
        {
            tp.DispText = textBoxText.Text;
            // The designer preselects index 0 and DropDownList allows no free text, so before any
            // SetupData this writes the first behaviour.
            tp.TextBehavior = (VETextParameter.TextBehaviors)comboBoxBehavior.SelectedIndex;
        }

        /// <summary>
        /// コンポーネントの Dispose()
        /// </summary>
        /// <param name="disposing">管理リソースを破棄する場合は true、破棄しない場合は false。</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so only base.Dispose frees the child
            // controls.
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
            textBoxText = new TextBox();
            label2 = new Label();
            comboBoxBehavior = new ComboBox();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(16, 16);
            label1.Name = "label1";
            label1.TabIndex = 0;
            label1.Text = "テキスト";
            // 
            // textBoxText
            // 
            textBoxText.AcceptsReturn = true;
            textBoxText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBoxText.Location = new Point(16, 40);
            textBoxText.Multiline = true;
            textBoxText.Name = "textBoxText";
            textBoxText.ScrollBars = ScrollBars.Vertical;
            textBoxText.Size = new Size(400, 160);
            textBoxText.TabIndex = 1;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(16, 216);
            label2.Name = "label2";
            label2.TabIndex = 2;
            label2.Text = "テキストの挙動";
            // 
            // comboBoxBehavior
            // 
            comboBoxBehavior.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxBehavior.Items.AddRange(new object[] { "編集可能", "ラベル(編集不可)", "動的" });
            comboBoxBehavior.Location = new Point(144, 212);
            comboBoxBehavior.Name = "comboBoxBehavior";
            comboBoxBehavior.Size = new Size(180, 26);
            comboBoxBehavior.TabIndex = 3;
            comboBoxBehavior.SelectedIndex = 0;
            // 
            // TextParamControl
            // 
            AutoScaleDimensions = new SizeF(10F, 18F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(comboBoxBehavior);
            Controls.Add(label2);
            Controls.Add(textBoxText);
            Controls.Add(label1);
            Name = "TextParamControl";
            Size = new Size(432, 256);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
