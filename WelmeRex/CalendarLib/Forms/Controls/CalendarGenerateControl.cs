/*
 * Edits a calendar's generation settings: year and month, first weekday, which headers show and in
 * what notation, and which days are holidays. Setup loads an existing CalendarGenerateData into
 * the controls. GetData builds a new one through CalendarGenerateData.CreateCalendarData. The
 * holiday list has one item per day of the selected month, and an item's index plus one is its day
 * number; changing the year or month rebuilds that list and keeps the checked days.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WelmeRex.CalendarLib.Data;

namespace WelmeRex.CalendarLib.Forms.Controls
{
    /// <summary>
    /// カレンダーの年月・週の始まり・表示項目・表記・祝日を編集する
    /// </summary>
    public class CalendarGenerateControl : UserControl
    {
        private Label label1;
        private NumericUpDown numericUpDownYear;
        private Label label2;
        private NumericUpDown numericUpDownMonth;
        private Label label3;
        private ComboBox comboBoxStartWeek;
        private CheckBox checkBoxYear;
        private CheckBox checkBoxMonth;
        private Label label4;
        private ComboBox comboBoxMonthFormat;
        private CheckBox checkBoxWeek;
        private Label label5;
        private ComboBox comboBoxWeekFormat;
        private Label label6;
        private CheckedListBox checkedListBoxHolidays;

        public CalendarGenerateControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// カレンダー作成パラメーターをコントロールに写す(祝日の一覧は読むだけ)
        /// </summary>
        public void Setup(CalendarGenerateData data)
        {
            // Changing the year or month here fires yearMonth_ValueChanged, which rebuilds the day
            // list from the old checks; the updateDays call at the end then replaces those checks
            // with the data's holidays.
            this.numericUpDownYear.Value = data.Year;
            this.numericUpDownMonth.Value = data.Month;
            // The combo lists Sunday first, so its index equals the DayOfWeek value, with Sunday
            // being 0.
            this.comboBoxStartWeek.SelectedIndex = (int)data.StartWeek;
            this.checkBoxYear.Checked = data.VisibleYear;
            this.checkBoxMonth.Checked = data.VisibleMonth;
            // The combo index is used directly as the enum value, here and in GetData, so the item
            // order has to follow the enum order.
            this.comboBoxMonthFormat.SelectedIndex = (int)data.MonthFormat;
            this.checkBoxWeek.Checked = data.VisibleWeek;
            this.comboBoxWeekFormat.SelectedIndex = (int)data.WeekFormat;
            updateDays(data.Holidays.List);
        }

        /// <summary>
        /// 入力内容から新しいカレンダー作成パラメーターを作って返す
        /// </summary>
        public CalendarGenerateData GetData()
        {
            // The day grid is computed by the factory; the shared holiday list of the data given
            // to Setup is never touched, the new object gets its own list.
            CalendarGenerateData ret = CalendarGenerateData.CreateCalendarData(
                new DateTime((int)this.numericUpDownYear.Value, (int)this.numericUpDownMonth.Value, 1),
                (DayOfWeek)this.comboBoxStartWeek.SelectedIndex);
            ret.VisibleYear = this.checkBoxYear.Checked;
            ret.VisibleMonth = this.checkBoxMonth.Checked;
            ret.MonthFormat = (CalendarGenerateData.MonthFormats)this.comboBoxMonthFormat.SelectedIndex;
            ret.VisibleWeek = this.checkBoxWeek.Checked;
            ret.WeekFormat = (CalendarGenerateData.WeekFormats)this.comboBoxWeekFormat.SelectedIndex;
            // CheckedIndices are zero-based, so index 0 becomes day 1. The items always run from
            // day 1 to the month's last day.
            foreach (int index in this.checkedListBoxHolidays.CheckedIndices)
            {
                ret.Holidays.Add(index + 1);
            }
            return ret;
        }

        /// <summary>
        /// 選ばれた年月の日数だけ日を並べ、祝日の日にチェックを付ける
        /// </summary>
        private void updateDays(IEnumerable<int> holidays)
        {
            // Rebuilding clears every check, so callers pass in the days to check again. A 30-day
            // month gives items 1日 to 30日 at indices 0 to 29.
            int days = DateTime.DaysInMonth((int)this.numericUpDownYear.Value, (int)this.numericUpDownMonth.Value);
            this.checkedListBoxHolidays.BeginUpdate();
            this.checkedListBoxHolidays.Items.Clear();
            for (int day = 1; day <= days; day++)
            {
                this.checkedListBoxHolidays.Items.Add(day.ToString() + "日");
            }
            foreach (int day in holidays)
            {
                // Days that do not exist in the month are dropped, e.g. a checked 31 after
                // switching to a 30-day month.
                if (1 <= day && day <= days)
                {
                    this.checkedListBoxHolidays.SetItemChecked(day - 1, true);
                }
            }
            this.checkedListBoxHolidays.EndUpdate();
        }

        /// <summary>
        /// 年月が変わったら日の一覧を作り直す(付けた祝日は残す)
        /// </summary>
        private void yearMonth_ValueChanged(object sender, EventArgs e)
        {
            // The checks are read before updateDays clears the items, because clearing the items
            // loses them.
            List<int> checkedDays = new List<int>();
            foreach (int index in this.checkedListBoxHolidays.CheckedIndices)
            {
                checkedDays.Add(index + 1);
            }
            updateDays(checkedDays);
        }

        private void checkBoxMonth_CheckedChanged(object sender, EventArgs e)
        {
            // The notation choice matters only while its header is shown. The check boxes start
            // checked, so the combos start enabled.
            this.comboBoxMonthFormat.Enabled = this.checkBoxMonth.Checked;
        }

        private void checkBoxWeek_CheckedChanged(object sender, EventArgs e)
        {
            this.comboBoxWeekFormat.Enabled = this.checkBoxWeek.Checked;
        }

        private static Label createLabel(string text, int x, int y, int tab)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Location = new Point(x, y);
            label.TabIndex = tab;
            label.Text = text;
            return label;
        }

        private static ComboBox createCombo(object[] items, int x, int y, int tab)
        {
            ComboBox combo = new ComboBox();
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.Items.AddRange(items);
            combo.Location = new Point(x, y);
            combo.Size = new Size(120, 26);
            combo.TabIndex = tab;
            // Starts on the first item, so GetData never reads index -1 from a combo the user has
            // not touched.
            combo.SelectedIndex = 0;
            return combo;
        }

        private static CheckBox createCheck(string text, int x, int y, int tab)
        {
            CheckBox check = new CheckBox();
            check.AutoSize = true;
            check.Checked = true;
            check.Location = new Point(x, y);
            check.TabIndex = tab;
            check.Text = text;
            check.UseVisualStyleBackColor = true;
            return check;
        }

        /// <summary>
        /// Year and month start at the current date. Their ValueChanged handlers are attached after
        /// those values are set, and the final updateDays call fills the day list once for that
        /// month with nothing checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = createLabel("年", 16, 20, 0);
            this.numericUpDownYear = new NumericUpDown();
            this.label2 = createLabel("月", 176, 20, 2);
            this.numericUpDownMonth = new NumericUpDown();
            this.label3 = createLabel("週の始まり", 16, 60, 4);
            this.comboBoxStartWeek = createCombo(new object[] { "日曜日", "月曜日", "火曜日", "水曜日", "木曜日", "金曜日", "土曜日" }, 128, 56, 5);
            this.checkBoxYear = createCheck("年を表示する", 16, 100, 6);
            this.checkBoxMonth = createCheck("月を表示する", 16, 136, 7);
            this.label4 = createLabel("月の表記", 176, 138, 8);
            this.comboBoxMonthFormat = createCombo(new object[] { "数字", "英語" }, 264, 134, 9);
            this.checkBoxWeek = createCheck("曜日を表示する", 16, 172, 10);
            this.label5 = createLabel("曜日の表記", 176, 174, 11);
            this.comboBoxWeekFormat = createCombo(new object[] { "日本語", "英語" }, 264, 170, 12);
            this.label6 = createLabel("祝日", 16, 212, 13);
            this.checkedListBoxHolidays = new CheckedListBox();
            this.numericUpDownYear.BeginInit();
            this.numericUpDownMonth.BeginInit();
            this.SuspendLayout();
            // 
            // numericUpDownYear
            // 
            this.numericUpDownYear.Location = new Point(48, 16);
            this.numericUpDownYear.Maximum = 9999;
            this.numericUpDownYear.Minimum = 1;
            this.numericUpDownYear.Name = "numericUpDownYear";
            this.numericUpDownYear.Size = new Size(96, 25);
            this.numericUpDownYear.TabIndex = 1;
            this.numericUpDownYear.TextAlign = HorizontalAlignment.Right;
            this.numericUpDownYear.Value = DateTime.Now.Year;
            this.numericUpDownYear.ValueChanged += new EventHandler(this.yearMonth_ValueChanged);
            // 
            // numericUpDownMonth
            // 
            this.numericUpDownMonth.Location = new Point(208, 16);
            this.numericUpDownMonth.Maximum = 12;
            this.numericUpDownMonth.Minimum = 1;
            this.numericUpDownMonth.Name = "numericUpDownMonth";
            this.numericUpDownMonth.Size = new Size(64, 25);
            this.numericUpDownMonth.TabIndex = 3;
            this.numericUpDownMonth.TextAlign = HorizontalAlignment.Right;
            this.numericUpDownMonth.Value = DateTime.Now.Month;
            this.numericUpDownMonth.ValueChanged += new EventHandler(this.yearMonth_ValueChanged);
            // 
            // checks
            // 
            this.checkBoxMonth.CheckedChanged += new EventHandler(this.checkBoxMonth_CheckedChanged);
            this.checkBoxWeek.CheckedChanged += new EventHandler(this.checkBoxWeek_CheckedChanged);
            // 
            // checkedListBoxHolidays
            // 
            this.checkedListBoxHolidays.CheckOnClick = true;
            this.checkedListBoxHolidays.ColumnWidth = 64;
            this.checkedListBoxHolidays.Location = new Point(16, 236);
            this.checkedListBoxHolidays.MultiColumn = true;
            this.checkedListBoxHolidays.Name = "checkedListBoxHolidays";
            this.checkedListBoxHolidays.Size = new Size(400, 180);
            this.checkedListBoxHolidays.TabIndex = 14;
            // 
            // CalendarGenerateControl
            // 
            this.AutoScaleDimensions = new SizeF(10F, 18F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.AddRange(new Control[] {
                this.label1, this.numericUpDownYear, this.label2, this.numericUpDownMonth,
                this.label3, this.comboBoxStartWeek, this.checkBoxYear, this.checkBoxMonth,
                this.label4, this.comboBoxMonthFormat, this.checkBoxWeek, this.label5,
                this.comboBoxWeekFormat, this.label6, this.checkedListBoxHolidays });
            this.Name = "CalendarGenerateControl";
            this.Size = new Size(432, 432);
            this.numericUpDownYear.EndInit();
            this.numericUpDownMonth.EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
            updateDays(new int[0]);
        }
    }
}
