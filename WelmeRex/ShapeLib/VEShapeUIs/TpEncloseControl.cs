/*
 * A WinForms panel with one drop-down that picks the enclosure type of a text parameter. SetupData
 * selects the item matching the parameter's enum value, and GetData writes the selected index back
 * as that enum. Only the type is edited here; other settings on the parameter stay as they are.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WelmeRex.ShapeLib.VEShapes;

namespace WelmeRex.ShapeLib.VEShapeUIs
{
    /// <summary>
    /// 文字列囲みの種類を選ぶユーザコントロール(線・ブラシ・塗りは別ページ)
    /// </summary>
    public class TpEncloseControl : UserControl
    {
        /// <summary>
        /// コンポーネント
        /// </summary>
        private IContainer components;

        /// <summary>
        /// ラベル：囲みの種類
        /// </summary>
        private Label label1;

        /// <summary>
        /// 選択：囲みの種類
        /// </summary>
        private ComboBox comboBoxEnclose;

        /// <summary>
        /// 文字列囲みの種類を選ぶユーザコントロール
        /// </summary>
        public TpEncloseControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 文字列囲みパラメータをコントロールに反映する
        /// </summary>
        /// <param name="enc">文字列囲みパラメータ</param>
        public void SetupData(VETpEnclose enc)
        {
            // The list holds the types in enum order (Nothing, Rect).
            comboBoxEnclose.SelectedIndex = (int)enc.EncloseType;
        }

        /// <summary>
        /// 選ばれた囲みの種類を代入する
        /// </summary>
        /// <param name="enc">代入先の文字列囲みパラメータ</param>
        public void GetData(VETpEnclose enc)
        {
            // Before any SetupData call, the designer's preselected index 0 is what gets written.
            enc.EncloseType = (VETpEnclose.Encloses)comboBoxEnclose.SelectedIndex;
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
            comboBoxEnclose = new ComboBox();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(16, 20);
            label1.Name = "label1";
            label1.TabIndex = 0;
            label1.Text = "囲みの種類";
            // 
            // comboBoxEnclose
            // 
            comboBoxEnclose.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxEnclose.Items.AddRange(new object[] { "囲まない", "矩形で囲む" });
            comboBoxEnclose.Location = new Point(128, 16);
            comboBoxEnclose.Name = "comboBoxEnclose";
            comboBoxEnclose.Size = new Size(160, 26);
            comboBoxEnclose.TabIndex = 1;
            comboBoxEnclose.SelectedIndex = 0;
            // 
            // TpEncloseControl
            // 
            AutoScaleDimensions = new SizeF(10F, 18F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(comboBoxEnclose);
            Controls.Add(label1);
            Name = "TpEncloseControl";
            Size = new Size(320, 64);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
