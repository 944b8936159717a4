/*
 * A dialog that edits a color's alpha, red, green and blue, each through a track bar and a numeric
 * box kept in step. Channel index 0..3 follows ChannelNames and the argument order of
 * Color.FromArgb. EditColor is read from the numeric boxes. The sample panel repaints after each
 * change and draws the color over a checkerboard so transparency shows. The palette button picks
 * RGB with the standard color dialog and keeps alpha.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WelmeRex.GuiLib.DrawingUIs
{
    /// <summary>
    /// 不透明度（アルファ）を含めて色を選ぶダイアログ
    /// </summary>
    public class ColorArgbSelectForm : Form
    {
        private static readonly string[] ChannelNames = { "不透明度", "赤", "緑", "青" };

        private TrackBar[] trackBars = new TrackBar[4];
        private NumericUpDown[] numericUpDowns = new NumericUpDown[4];
        private Panel panelSample;
        private Button buttonPalette;
        private Button buttonOK;
        private Button buttonCancel;

        /// <summary>
        /// 値の連動中
        /// </summary>
        private bool updating;

        public ColorArgbSelectForm()
        {
            InitializeComponent();
            // This runs after InitializeComponent because SetChannels needs the control arrays
            // already filled.
            this.EditColor = Color.Black;
        }

        /// <summary>
        /// 編集中の色（ARGB）
        /// </summary>
        public Color EditColor
        {
            get
            {
                // The numeric boxes hold the color and are limited to 0..255, so each value fits a
                // channel.
                return Color.FromArgb(
                    (int)this.numericUpDowns[0].Value,
                    (int)this.numericUpDowns[1].Value,
                    (int)this.numericUpDowns[2].Value,
                    (int)this.numericUpDowns[3].Value);
            }
            set
            {
                this.SetChannels(value.A, value.R, value.G, value.B);
            }
        }

        /// <summary>
        /// Values are expected in the order A, R, G, B, with at least four of them.
        /// </summary>
        private void SetChannels(params int[] v)
        {
            // The flag keeps each assignment from running the other control's handler.
            this.updating = true;
            for (int i = 0; i < 4; i++)
            {
                this.numericUpDowns[i].Value = v[i];
                this.trackBars[i].Value = v[i];
            }
            this.updating = false;
            this.panelSample.Invalidate();
        }

        private void trackBar_ValueChanged(object sender, EventArgs e)
        {
            if (this.updating) return;
            // The two arrays are parallel, so the sender's index in one gives its partner in the
            // other.
            int i = Array.IndexOf(this.trackBars, sender);
            this.updating = true;
            this.numericUpDowns[i].Value = this.trackBars[i].Value;
            this.updating = false;
            this.panelSample.Invalidate();
        }

        private void numericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (this.updating) return;
            int i = Array.IndexOf(this.numericUpDowns, sender);
            this.updating = true;
            this.trackBars[i].Value = (int)this.numericUpDowns[i].Value;
            this.updating = false;
            this.panelSample.Invalidate();
        }

        /// <summary>
        /// 色の設定ダイアログでRGBを選ぶ：不透明度はそのまま
        /// </summary>
        private void buttonPalette_Click(object sender, EventArgs e)
        {
            using (var dlg = new ColorDialog())
            {
                Color c = this.EditColor;
                dlg.FullOpen = true;
                // The three-argument form makes the color opaque, because the color dialog works
                // only on RGB.
                dlg.Color = Color.FromArgb(c.R, c.G, c.B);
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    // Alpha comes from c, which was read before the dialog opened, so the dialog
                    // cannot change it.
                    this.SetChannels(c.A, dlg.Color.R, dlg.Color.G, dlg.Color.B);
                }
            }
        }

        /// <summary>
        /// 市松模様の上に色を重ねて透明度を見せる
        /// </summary>
        private void panelSample_Paint(object sender, PaintEventArgs e)
        {
            using (var check = new HatchBrush(HatchStyle.LargeCheckerBoard, Color.Silver, Color.White))
            {
                e.Graphics.FillRectangle(check, this.panelSample.ClientRectangle);
            }
            using (var b = new SolidBrush(this.EditColor))
            {
                // The checkerboard is painted first, so a partly transparent color lets it show
                // through.
                e.Graphics.FillRectangle(b, this.panelSample.ClientRectangle);
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();

            for (int i = 0; i < 4; i++)
            {
                int y = 8 + i * 40;
                var label = new Label
                {
                    AutoSize = true,
                    Location = new Point(8, y + 6),
                    Name = "label" + i,
                    Text = ChannelNames[i],
                };
                var tb = new TrackBar
                {
                    Location = new Point(72, y),
                    Maximum = 255,
                    Minimum = 0,
                    Name = "trackBar" + i,
                    Size = new Size(184, 40),
                    TabIndex = i * 2,
                    TickFrequency = 16,
                };
                tb.ValueChanged += new EventHandler(this.trackBar_ValueChanged);
                var nud = new NumericUpDown
                {
                    Location = new Point(264, y + 4),
                    Maximum = 255,
                    Minimum = 0,
                    Name = "numericUpDown" + i,
                    Size = new Size(56, 19),
                    TabIndex = i * 2 + 1,
                    TextAlign = HorizontalAlignment.Right,
                };
                nud.ValueChanged += new EventHandler(this.numericUpDown_ValueChanged);
                this.trackBars[i] = tb;
                this.numericUpDowns[i] = nud;
                this.Controls.Add(label);
                this.Controls.Add(tb);
                this.Controls.Add(nud);
            }

            this.panelSample = new Panel
            {
                BorderStyle = BorderStyle.Fixed3D,
                Location = new Point(336, 8),
                Name = "panelSample",
                Size = new Size(96, 96),
            };
            this.panelSample.Paint += new PaintEventHandler(this.panelSample_Paint);

            this.buttonPalette = new Button
            {
                Location = new Point(336, 112),
                Name = "buttonPalette",
                Size = new Size(96, 24),
                TabIndex = 8,
                Text = "色の選択...",
            };
            this.buttonPalette.Click += new EventHandler(this.buttonPalette_Click);

            this.buttonOK = new Button
            {
                DialogResult = DialogResult.OK,
                Location = new Point(264, 176),
                Name = "buttonOK",
                Size = new Size(80, 24),
                TabIndex = 9,
                Text = "OK",
            };
            this.buttonCancel = new Button
            {
                DialogResult = DialogResult.Cancel,
                Location = new Point(352, 176),
                Name = "buttonCancel",
                Size = new Size(80, 24),
                TabIndex = 10,
                Text = "キャンセル",
            };

            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(440, 208);
            this.Controls.Add(this.panelSample);
            this.Controls.Add(this.buttonPalette);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ColorArgbSelectForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "色の設定";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
