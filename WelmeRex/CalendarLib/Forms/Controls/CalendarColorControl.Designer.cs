using System.Drawing;
using System.Windows.Forms;

namespace WelmeRex.CalendarLib.Forms.Controls
{
    partial class CalendarColorControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナ生成のコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.sunControl = new WelmeRex.CalendarLib.Forms.Controls.CalendarWeekDrawControl();
            this.monControl = new WelmeRex.CalendarLib.Forms.Controls.CalendarWeekDrawControl();
            this.tueControl = new WelmeRex.CalendarLib.Forms.Controls.CalendarWeekDrawControl();
            this.wedControl = new WelmeRex.CalendarLib.Forms.Controls.CalendarWeekDrawControl();
            this.thuControl = new WelmeRex.CalendarLib.Forms.Controls.CalendarWeekDrawControl();
            this.friControl = new WelmeRex.CalendarLib.Forms.Controls.CalendarWeekDrawControl();
            this.satControl = new WelmeRex.CalendarLib.Forms.Controls.CalendarWeekDrawControl();
            this.outControl = new WelmeRex.CalendarLib.Forms.Controls.CalendarWeekDrawControl();
            this.headerControl = new WelmeRex.CalendarLib.Forms.Controls.CalendarWeekDrawControl();
            this.holiControl = new WelmeRex.CalendarLib.Forms.Controls.CalendarWeekDrawControl();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.sunControl);
            this.flowLayoutPanel1.Controls.Add(this.monControl);
            this.flowLayoutPanel1.Controls.Add(this.tueControl);
            this.flowLayoutPanel1.Controls.Add(this.wedControl);
            this.flowLayoutPanel1.Controls.Add(this.thuControl);
            this.flowLayoutPanel1.Controls.Add(this.friControl);
            this.flowLayoutPanel1.Controls.Add(this.satControl);
            this.flowLayoutPanel1.Controls.Add(this.holiControl);
            this.flowLayoutPanel1.Controls.Add(this.outControl);
            this.flowLayoutPanel1.Controls.Add(this.headerControl);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(432, 912);
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // sunControl
            // 
            this.sunControl.AutoSize = true;
            this.sunControl.HeaderText = "日曜日";
            this.sunControl.Location = new System.Drawing.Point(3, 3);
            this.sunControl.Name = "sunControl";
            this.sunControl.Size = new System.Drawing.Size(427, 83);
            this.sunControl.TabIndex = 0;
            // 
            // monControl
            // 
            this.monControl.AutoSize = true;
            this.monControl.HeaderText = "月曜日";
            this.monControl.Location = new System.Drawing.Point(3, 92);
            this.monControl.Name = "monControl";
            this.monControl.Size = new System.Drawing.Size(427, 83);
            this.monControl.TabIndex = 1;
            // 
            // tueControl
            // 
            this.tueControl.AutoSize = true;
            this.tueControl.HeaderText = "火曜日";
            this.tueControl.Location = new System.Drawing.Point(3, 181);
            this.tueControl.Name = "tueControl";
            this.tueControl.Size = new System.Drawing.Size(427, 83);
            this.tueControl.TabIndex = 2;
            // 
            // wedControl
            // 
            this.wedControl.AutoSize = true;
            this.wedControl.HeaderText = "水曜日";
            this.wedControl.Location = new System.Drawing.Point(3, 270);
            this.wedControl.Name = "wedControl";
            this.wedControl.Size = new System.Drawing.Size(427, 83);
            this.wedControl.TabIndex = 3;
            // 
            // thuControl
            // 
            this.thuControl.AutoSize = true;
            this.thuControl.HeaderText = "木曜日";
            this.thuControl.Location = new System.Drawing.Point(3, 359);
            this.thuControl.Name = "thuControl";
            this.thuControl.Size = new System.Drawing.Size(427, 83);
            this.thuControl.TabIndex = 4;
            // 
            // friControl
            // 
            this.friControl.AutoSize = true;
            this.friControl.HeaderText = "金曜日";
            this.friControl.Location = new System.Drawing.Point(3, 448);
            this.friControl.Name = "friControl";
            this.friControl.Size = new System.Drawing.Size(427, 83);
            this.friControl.TabIndex = 5;
            // 
            // satControl
            // 
            this.satControl.AutoSize = true;
            this.satControl.HeaderText = "土曜日";
            this.satControl.Location = new System.Drawing.Point(3, 537);
            this.satControl.Name = "satControl";
            this.satControl.Size = new System.Drawing.Size(427, 83);
            this.satControl.TabIndex = 6;
            // 
            // outControl
            // 
            this.outControl.AutoSize = true;
            this.outControl.HeaderText = "月範囲外";
            this.outControl.Location = new System.Drawing.Point(3, 715);
            this.outControl.Name = "outControl";
            this.outControl.Size = new System.Drawing.Size(427, 83);
            this.outControl.TabIndex = 8;
            // 
            // headerControl
            // 
            this.headerControl.AutoSize = true;
            this.headerControl.HeaderText = "曜日ヘッダー";
            this.headerControl.Location = new System.Drawing.Point(3, 804);
            this.headerControl.Name = "headerControl";
            this.headerControl.Size = new System.Drawing.Size(427, 83);
            this.headerControl.TabIndex = 9;
            // 
            // holiControl
            // 
            this.holiControl.AutoSize = true;
            this.holiControl.HeaderText = "祝日";
            this.holiControl.Location = new System.Drawing.Point(3, 626);
            this.holiControl.Name = "holiControl";
            this.holiControl.Size = new System.Drawing.Size(427, 83);
            this.holiControl.TabIndex = 7;
            // 
            // CalendarColorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "CalendarColorControl";
            this.Size = new System.Drawing.Size(441, 978);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private FlowLayoutPanel flowLayoutPanel1;
        private CalendarWeekDrawControl sunControl;
        private CalendarWeekDrawControl monControl;
        private CalendarWeekDrawControl tueControl;
        private CalendarWeekDrawControl wedControl;
        private CalendarWeekDrawControl thuControl;
        private CalendarWeekDrawControl friControl;
        private CalendarWeekDrawControl satControl;
        private CalendarWeekDrawControl outControl;
        private CalendarWeekDrawControl headerControl;
        private CalendarWeekDrawControl holiControl;
    }
}
