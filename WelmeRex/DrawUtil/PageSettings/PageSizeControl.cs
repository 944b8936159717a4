/*
 * Edits a page setting through a paper list, width and height boxes in millimetres, orientation
 * buttons and a nested margin control. The list and the boxes keep each other in step: picking a
 * listed paper fills the boxes, and editing a box selects the matching paper or the last item. The
 * updating flag blocks the opposite handler, so one change does not bounce back. SetupUI loads a
 * PageSizeSetting and GetData builds a new one, converting between millimetres on screen and 0.01
 * mm in storage.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using WelmeRex.GuiLib.DrawParamUIs;

namespace WelmeRex.DrawUtil.PageSettings
{
    /// <summary>
    /// PageSizeSetting を編集する UserControl。用紙サイズ（mm）、向き、余白（mm）。
    /// </summary>
    public class PageSizeControl : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBoxPaper;
        private Label labelPaper;
        private ComboBox comboBoxPaper;
        private Label labelWidth;
        private NumericUpDown numericUD_Width;
        private Label labelHeight;
        private NumericUpDown numericUD_Height;
        private GroupBox groupBoxOrientation;
        private RadioButton radioPortrait;
        private RadioButton radioLandscape;
        private MarginsControl marginsControl1;

        /// <summary>
        /// 定形用紙の縦向きサイズ（HM）。comboBoxPaper の項目順。最後の項目「ユーザー定義」には無い。
        /// </summary>
        private static readonly Size[] paper_sizes =
        {
            new Size(29700, 42000),     // A3
            new Size(21000, 29700),     // A4
            new Size(14800, 21000),     // A5
            new Size(25700, 36400),     // B4 (JIS)
            new Size(18200, 25700),     // B5 (JIS)
            new Size(21590, 27940),     // レター
            new Size(21590, 35560),     // リーガル
        };

        /// <summary>
        /// 項目と数値を相互に更新している間、もう一方の更新を止める
        /// </summary>
        private bool updating = false;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PageSizeControl()
        {
            // 初期値の設定で項目の連動が走らないようにする。
            this.updating = true;
            InitializeComponent();
            this.updating = false;
            // The designer values 210 × 297 become 21000 × 29700, so A4 (index 1) is selected at
            // start.
            this.UpdatePaperCombo();
        }

        /// <summary>
        /// 設定を表示する。
        /// </summary>
        /// <param name="pss">ページ設定</param>
        public void SetupUI(PageSizeSetting pss)
        {
            // 用紙サイズは HM で持つので、mm の欄には 1/100 で表示する。
            this.numericUD_Width.Value = (decimal)pss.PaperSize.Width / 100;
            // Each assignment can already reselect the list through the ValueChanged handler, and
            // the call below settles it once both boxes hold the new values. A value outside the
            // boxes' range of 1 to 100000 makes the assignment throw.
            this.numericUD_Height.Value = (decimal)pss.PaperSize.Height / 100;
            this.UpdatePaperCombo();

            this.radioLandscape.Checked = pss.Landscape;
            this.radioPortrait.Checked = !pss.Landscape;

            this.marginsControl1.SetupData(pss.Margin);
        }

        /// <summary>
        /// 編集結果を新しい PageSizeSetting で返す。
        /// </summary>
        /// <returns>作成されたページ設定</returns>
        public PageSizeSetting GetData()
        {
            var pss = new PageSizeSetting();
            // The box values are multiplied by 100 and truncated. For example, 210.00 mm gives
            // 21000.
            var paper = new Size(
                  (int)(this.numericUD_Width.Value * 100)
                , (int)(this.numericUD_Height.Value * 100));
            // The boxes hold the size in portrait order; the orientation is passed separately, and
            // PageRect swaps the sides later.
            pss.SetPaper(paper, this.radioLandscape.Checked);
            pss.SetMargin(this.marginsControl1.GetData());
            return pss;
        }

        /// <summary>
        /// 幅と高さに合う定形用紙を選ぶ。無ければ「ユーザー定義」。
        /// </summary>
        private void UpdatePaperCombo()
        {
            var sz = new Size(
                  (int)(this.numericUD_Width.Value * 100)
                , (int)(this.numericUD_Height.Value * 100));
            // Only an exact Size match counts. For example, 210 × 297 gives index 1, but the
            // swapped 297 × 210 gives −1 and falls to user defined.
            int idx = Array.IndexOf(paper_sizes, sz);
            if (idx < 0)
            {
                // Index 7 is the user-defined item, one past the last entry in paper_sizes.
                idx = paper_sizes.Length;
            }
            this.updating = true;
            // Setting SelectedIndex raises SelectedIndexChanged, and the flag stops that handler
            // from rewriting the boxes.
            this.comboBoxPaper.SelectedIndex = idx;
            this.updating = false;
        }

        private void comboBoxPaper_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.updating)
            {
                return;
            }
            int idx = this.comboBoxPaper.SelectedIndex;
            // −1 means no selection.
            if (idx < 0 || idx >= paper_sizes.Length)
            {
                // ユーザー定義：今の幅と高さのまま
                return;
            }
            this.updating = true;
            this.numericUD_Width.Value = (decimal)paper_sizes[idx].Width / 100;
            this.numericUD_Height.Value = (decimal)paper_sizes[idx].Height / 100;
            // Without the flag, the width change would run UpdatePaperCombo with the new width and
            // the old height, and the list could jump to user defined partway through the update.
            this.updating = false;
        }

        private void numericUD_Size_ValueChanged(object sender, EventArgs e)
        {
            if (this.updating)
            {
                return;
            }
            this.UpdatePaperCombo();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBoxPaper = new GroupBox();
            this.labelPaper = new Label();
            this.comboBoxPaper = new ComboBox();
            this.labelWidth = new Label();
            this.numericUD_Width = new NumericUpDown();
            this.labelHeight = new Label();
            this.numericUD_Height = new NumericUpDown();
            this.groupBoxOrientation = new GroupBox();
            this.radioPortrait = new RadioButton();
            this.radioLandscape = new RadioButton();
            this.marginsControl1 = new MarginsControl();
            this.groupBoxPaper.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUD_Width)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUD_Height)).BeginInit();
            this.groupBoxOrientation.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxPaper
            // 
            this.groupBoxPaper.Controls.Add(this.labelPaper);
            this.groupBoxPaper.Controls.Add(this.comboBoxPaper);
            this.groupBoxPaper.Controls.Add(this.labelWidth);
            this.groupBoxPaper.Controls.Add(this.numericUD_Width);
            this.groupBoxPaper.Controls.Add(this.labelHeight);
            this.groupBoxPaper.Controls.Add(this.numericUD_Height);
            this.groupBoxPaper.Location = new Point(8, 8);
            this.groupBoxPaper.Name = "groupBoxPaper";
            this.groupBoxPaper.Size = new Size(250, 81);
            this.groupBoxPaper.TabIndex = 0;
            this.groupBoxPaper.TabStop = false;
            this.groupBoxPaper.Text = "用紙（mm）";
            // 
            // labelPaper
            // 
            this.labelPaper.AutoSize = true;
            this.labelPaper.Location = new Point(6, 20);
            this.labelPaper.Name = "labelPaper";
            this.labelPaper.Size = new Size(50, 12);
            this.labelPaper.TabIndex = 0;
            this.labelPaper.Text = "サイズ(&S)";
            // 
            // comboBoxPaper
            // 
            this.comboBoxPaper.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxPaper.FormattingEnabled = true;
            this.comboBoxPaper.Items.AddRange(new object[] {
                "A3",
                "A4",
                "A5",
                "B4 (JIS)",
                "B5 (JIS)",
                "レター",
                "リーガル",
                "ユーザー定義"});
            this.comboBoxPaper.Location = new Point(72, 16);
            this.comboBoxPaper.Name = "comboBoxPaper";
            this.comboBoxPaper.Size = new Size(167, 20);
            this.comboBoxPaper.TabIndex = 1;
            this.comboBoxPaper.SelectedIndexChanged += new EventHandler(this.comboBoxPaper_SelectedIndexChanged);
            // 
            // labelWidth
            // 
            this.labelWidth.AutoSize = true;
            this.labelWidth.Location = new Point(6, 53);
            this.labelWidth.Name = "labelWidth";
            this.labelWidth.Size = new Size(34, 12);
            this.labelWidth.TabIndex = 2;
            this.labelWidth.Text = "幅(&W)";
            // 
            // numericUD_Width
            // 
            this.numericUD_Width.DecimalPlaces = 2;
            this.numericUD_Width.Location = new Point(40, 51);
            this.numericUD_Width.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.numericUD_Width.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUD_Width.Name = "numericUD_Width";
            this.numericUD_Width.Size = new Size(74, 19);
            this.numericUD_Width.TabIndex = 3;
            this.numericUD_Width.TextAlign = HorizontalAlignment.Right;
            this.numericUD_Width.Value = new decimal(new int[] { 210, 0, 0, 0 });
            this.numericUD_Width.ValueChanged += new EventHandler(this.numericUD_Size_ValueChanged);
            // 
            // labelHeight
            // 
            this.labelHeight.AutoSize = true;
            this.labelHeight.Location = new Point(122, 53);
            this.labelHeight.Name = "labelHeight";
            this.labelHeight.Size = new Size(41, 12);
            this.labelHeight.TabIndex = 4;
            this.labelHeight.Text = "高さ(&H)";
            // 
            // numericUD_Height
            // 
            this.numericUD_Height.DecimalPlaces = 2;
            this.numericUD_Height.Location = new Point(165, 51);
            this.numericUD_Height.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.numericUD_Height.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUD_Height.Name = "numericUD_Height";
            this.numericUD_Height.Size = new Size(74, 19);
            this.numericUD_Height.TabIndex = 5;
            this.numericUD_Height.TextAlign = HorizontalAlignment.Right;
            this.numericUD_Height.Value = new decimal(new int[] { 297, 0, 0, 0 });
            this.numericUD_Height.ValueChanged += new EventHandler(this.numericUD_Size_ValueChanged);
            // 
            // groupBoxOrientation
            // 
            this.groupBoxOrientation.Controls.Add(this.radioPortrait);
            this.groupBoxOrientation.Controls.Add(this.radioLandscape);
            this.groupBoxOrientation.Location = new Point(8, 95);
            this.groupBoxOrientation.Name = "groupBoxOrientation";
            this.groupBoxOrientation.Size = new Size(250, 45);
            this.groupBoxOrientation.TabIndex = 1;
            this.groupBoxOrientation.TabStop = false;
            this.groupBoxOrientation.Text = "印刷の向き";
            // 
            // radioPortrait
            // 
            this.radioPortrait.AutoSize = true;
            this.radioPortrait.Location = new Point(12, 18);
            this.radioPortrait.Name = "radioPortrait";
            this.radioPortrait.Size = new Size(56, 16);
            this.radioPortrait.TabIndex = 0;
            this.radioPortrait.Text = "縦(&P)";
            // 
            // radioLandscape
            // 
            this.radioLandscape.AutoSize = true;
            this.radioLandscape.Checked = true;
            this.radioLandscape.Location = new Point(100, 18);
            this.radioLandscape.Name = "radioLandscape";
            this.radioLandscape.Size = new Size(56, 16);
            this.radioLandscape.TabIndex = 1;
            this.radioLandscape.TabStop = true;
            this.radioLandscape.Text = "横(&A)";
            // 
            // marginsControl1
            // 
            this.marginsControl1.Location = new Point(0, 140);
            this.marginsControl1.Name = "marginsControl1";
            this.marginsControl1.Size = new Size(271, 102);
            this.marginsControl1.TabIndex = 2;
            // 
            // PageSizeControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxPaper);
            this.Controls.Add(this.groupBoxOrientation);
            this.Controls.Add(this.marginsControl1);
            this.Name = "PageSizeControl";
            this.Size = new Size(271, 244);
            this.groupBoxPaper.ResumeLayout(false);
            this.groupBoxPaper.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUD_Width)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUD_Height)).EndInit();
            this.groupBoxOrientation.ResumeLayout(false);
            this.groupBoxOrientation.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
