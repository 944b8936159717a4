/*
 * Hosts three CalendarPartControl editors for the year, month and week-header text, stacked top to
 * bottom in auto-sized group boxes inside a scrolling panel. Setup copies the three part data
 * objects into the editors. UpdateData later assigns each editor's newly built copy back, so the
 * drawing data changes only when UpdateData is called.
 */
using System.Drawing;
using System.Windows.Forms;
using WelmeRex.CalendarLib.Forms.Data;

namespace WelmeRex.CalendarLib.Forms.Controls
{
    /// <summary>
    /// カレンダーの年・月・曜日ヘッダーの文字(書体・大きさ比率・余白)を編集する。
    /// 日のセルの文字はカレンダーセルのページ(CalendarPartControl)で編集する。
    /// </summary>
    public class CalendarFontControl : UserControl
    {
        private FlowLayoutPanel flowLayoutPanel1;
        private GroupBox groupBoxYear;
        private GroupBox groupBoxMonth;
        private GroupBox groupBoxWeek;
        private CalendarPartControl yearControl;
        private CalendarPartControl monthControl;
        private CalendarPartControl weekHeaderControl;

        public CalendarFontControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 年・月・曜日ヘッダーの描画情報を各エディタに写す
        /// </summary>
        public void Setup(CalendarDrawData drawData)
        {
            this.yearControl.Setup(drawData.YearPartData);
            this.monthControl.Setup(drawData.MonthPartData);
            this.weekHeaderControl.Setup(drawData.WeekHeaderPartData);
        }

        /// <summary>
        /// 年・月・曜日ヘッダーの描画情報を入力内容で置き換える。
        /// CellPartData はカレンダーセルのページが置き換えるので触らない。
        /// </summary>
        public void UpdateData(CalendarDrawData drawData)
        {
            // Each GetData returns a fresh object built from the editor's own clone, so the
            // previous part data objects are replaced rather than edited in place.
            drawData.YearPartData = this.yearControl.GetData();
            drawData.MonthPartData = this.monthControl.GetData();
            drawData.WeekHeaderPartData = this.weekHeaderControl.GetData();
        }

        /// <summary>
        /// Places the editor at a fixed offset inside a new group box. The tab argument gives the
        /// groups their order 0, 1, 2 in the flow panel.
        /// </summary>
        private static GroupBox createGroup(string text, CalendarPartControl part, int tab)
        {
            GroupBox group = new GroupBox();
            part.Location = new Point(6, 24);
            part.TabIndex = 0;
            group.Controls.Add(part);
            // Sized by its editor, so the editor is never clipped whatever the font scaling.
            group.AutoSize = true;
            group.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            group.TabIndex = tab;
            group.TabStop = false;
            group.Text = text;
            return group;
        }

        private void InitializeComponent()
        {
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.yearControl = new CalendarPartControl();
            this.monthControl = new CalendarPartControl();
            this.weekHeaderControl = new CalendarPartControl();
            this.groupBoxYear = createGroup("年", this.yearControl, 0);
            this.groupBoxMonth = createGroup("月", this.monthControl, 1);
            this.groupBoxWeek = createGroup("曜日ヘッダー", this.weekHeaderControl, 2);
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.groupBoxYear);
            this.flowLayoutPanel1.Controls.Add(this.groupBoxMonth);
            this.flowLayoutPanel1.Controls.Add(this.groupBoxWeek);
            this.flowLayoutPanel1.FlowDirection = FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.TabIndex = 0;
            this.flowLayoutPanel1.WrapContents = false;
            // 
            // CalendarFontControl
            // 
            this.AutoScaleDimensions = new SizeF(10F, 18F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "CalendarFontControl";
            this.Size = new Size(360, 480);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
