/*
 * Shows a PrintDocument in a preview window with print, printer-setup and zoom controls. The
 * constructor saves the document's own PrintController, attaches the document to the preview
 * control and, under Mono, subscribes a handler that turns landscape paper during preview.
 * Printing puts the saved controller back before calling Print. Dispose hands that controller back
 * and removes the handler, leaving the document with its own controller.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Linq;
namespace WelmeRex.DrawUtil.PrinterLib
{
    /// <summary>
    /// 印刷プレビュー用のフォーム
    /// </summary>
    public class PrintPreviewForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Panel panel1;
        private Button buttonPrinterSetting;
        private Button buttonPrint;
        private ComboBox comboBoxZoom;
        private PrintPreviewControl printPreviewControl1;
        // Mono's PrintPreviewControl leaves its preview controller on the document, so the
        // document's own controller is kept here for printing and given back on close.
        private PrintController print_controller;

        /// <summary>
        /// pd must not be null, since its PrintController is read before anything else.
        /// </summary>
        public PrintPreviewForm(PrintDocument pd)
        {
            InitializeComponent();

            // Selecting the first item fires the handler, which turns on automatic zoom before the
            // document is attached.
            comboBoxZoom.SelectedIndex = 0;

            print_controller = pd.PrintController;
            // Mono's preview controller makes each page image from the paper size alone and ignores
            // Landscape, so a landscape page is previewed on the same paper turned.
            if (Type.GetType("Mono.Runtime") != null) pd.QueryPageSettings += TurnLandscapePaper;
            printPreviewControl1.Document = pd;
            printPreviewControl1.UseAntiAlias = true;
        }

        private void TurnLandscapePaper(object sender, QueryPageSettingsEventArgs e)
        {
            // Only a controller reporting IsPreview is affected, so real printing keeps Landscape
            // as the user set it.
            if (!((PrintDocument)sender).PrintController.IsPreview || !e.PageSettings.Landscape) return;
            PaperSize paper = e.PageSettings.PaperSize;
            // Width and height are swapped, so a portrait 827 by 1169 paper becomes 1169 by 827
            // with Landscape cleared, drawing the same page turned.
            e.PageSettings.PaperSize = new PaperSize(paper.PaperName, paper.Height, paper.Width);
            e.PageSettings.Landscape = false;
        }

        private void buttonPrint_Click(object sender, EventArgs e)
        {
            // Without this, Print would run through the preview controller left on the document
            // instead of reaching the printer.
            printPreviewControl1.Document.PrintController = print_controller;
            printPreviewControl1.Document.Print();
        }

        private void buttonPrinterSetting_Click(object sender, EventArgs e)
        {
            //プリンタ設定画面を表示する
            var dlg = new PrintDialog()
            {
                UseEXDialog = false,
                Document = printPreviewControl1.Document,
            };
            // The dialog writes its choices into the document's settings, so the pages must be
            // regenerated to show them.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                //変更を反映する
                printPreviewControl1.InvalidatePreview();
            }
        }

        private void comboBoxZoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxZoom.SelectedIndex == 0)
            {
                //自動
                printPreviewControl1.AutoZoom = true;
                // Index 0 is the automatic entry and has no percentage to parse.
                return;
            }

            float zoomPercent;
            // Keep only the digits, so "125%" becomes "125" and a zoom of 1.25; setting Zoom also
            // turns AutoZoom off.
            string zoomtext = new string(comboBoxZoom.Text.Where(c => char.IsDigit(c)).ToArray());
            // TryParse fails only when no digits remain, and then the current zoom is kept.
            if (float.TryParse(zoomtext, out zoomPercent))
            {
                // "75%" gives 75, then 0.75.
                printPreviewControl1.Zoom = (zoomPercent / 100);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                // Removing the handler is harmless when it was never added, as off Mono.
                printPreviewControl1.Document.PrintController = print_controller;
                printPreviewControl1.Document.QueryPageSettings -= TurnLandscapePaper;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// printPreviewControl1 is added before panel1, so the top-docked panel is laid out first
        /// and the Fill control takes only the area below it.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.buttonPrinterSetting = new Button();
            this.buttonPrint = new Button();
            this.comboBoxZoom = new ComboBox();
            this.printPreviewControl1 = new PrintPreviewControl();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            //
            // panel1
            //
            this.panel1.Controls.Add(this.comboBoxZoom);
            this.panel1.Controls.Add(this.buttonPrinterSetting);
            this.panel1.Controls.Add(this.buttonPrint);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(690, 72);
            this.panel1.TabIndex = 0;
            //
            // buttonPrinterSetting
            //
            this.buttonPrinterSetting.Location = new Point(96, 16);
            this.buttonPrinterSetting.Name = "buttonPrinterSetting";
            this.buttonPrinterSetting.Size = new Size(152, 39);
            this.buttonPrinterSetting.TabIndex = 3;
            this.buttonPrinterSetting.Text = "プリンター設定...";
            this.buttonPrinterSetting.UseVisualStyleBackColor = true;
            this.buttonPrinterSetting.Click += new EventHandler(this.buttonPrinterSetting_Click);
            //
            // buttonPrint
            //
            this.buttonPrint.Location = new Point(16, 16);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new Size(72, 39);
            this.buttonPrint.TabIndex = 2;
            this.buttonPrint.Text = "印刷";
            this.buttonPrint.UseVisualStyleBackColor = true;
            this.buttonPrint.Click += new EventHandler(this.buttonPrint_Click);
            //
            // comboBoxZoom
            //
            this.comboBoxZoom.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxZoom.FormattingEnabled = true;
            this.comboBoxZoom.Items.AddRange(new object[] {
            "自動",
            "500%",
            "400%",
            "300%",
            "250%",
            "200%",
            "150%",
            "125%",
            "100%",
            "75%",
            "50%",
            "35%",
            "25%",
            "15%",
            "10%"});
            this.comboBoxZoom.Location = new Point(264, 24);
            this.comboBoxZoom.Name = "comboBoxZoom";
            this.comboBoxZoom.Size = new Size(80, 26);
            this.comboBoxZoom.TabIndex = 4;
            this.comboBoxZoom.SelectedIndexChanged += new EventHandler(this.comboBoxZoom_SelectedIndexChanged);
            //
            // printPreviewControl1
            //
            this.printPreviewControl1.Dock = DockStyle.Fill;
            this.printPreviewControl1.Location = new Point(0, 72);
            this.printPreviewControl1.Name = "printPreviewControl1";
            this.printPreviewControl1.Size = new Size(690, 515);
            this.printPreviewControl1.TabIndex = 1;
            //
            // PrintPreviewForm
            //
            this.AutoScaleDimensions = new SizeF(10F, 18F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(690, 587);
            this.Controls.Add(this.printPreviewControl1);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintPreviewForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "印刷プレビュー";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
