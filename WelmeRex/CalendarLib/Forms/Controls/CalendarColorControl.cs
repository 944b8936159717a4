/*
 * Lets the user edit a calendar's cell drawing settings through ten child controls stacked
 * top-down: one for each of the seven weekdays, then holidays, out-of-month days and the weekday
 * header. Setup copies each cell setting from a CalendarDrawData into its child control, and
 * UpdateData reads every child back into a CalendarDrawData.
 */
using System.Windows.Forms;
using WelmeRex.CalendarLib.Forms.Data;

namespace WelmeRex.CalendarLib.Forms.Controls
{
    public partial class CalendarColorControl : UserControl
    {
        public CalendarColorControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each drawData cell property goes to the child control of the same role.
        /// </summary>
        public void Setup(CalendarDrawData drawData)
        {
            this.sunControl.Setup(drawData.SunCell);
            this.monControl.Setup(drawData.MonCell);
            this.tueControl.Setup(drawData.TueCell);
            this.wedControl.Setup(drawData.WedCell);
            this.thuControl.Setup(drawData.ThuCell);
            this.friControl.Setup(drawData.FriCell);
            this.satControl.Setup(drawData.SatCell);
            this.holiControl.Setup(drawData.HolidayCell);
            this.outControl.Setup(drawData.OutRangeCell);
            this.headerControl.Setup(drawData.WeekHeaderCell);
        }

        /// <summary>
        /// Changes the given object in place and returns nothing, replacing all ten cell properties
        /// with what each child's GetData returns.
        /// </summary>
        public void UpdateData(CalendarDrawData drawData)
        {
            drawData.SunCell = this.sunControl.GetData();
            drawData.MonCell = this.monControl.GetData();
            drawData.TueCell = this.tueControl.GetData();
            drawData.WedCell = this.wedControl.GetData();
            drawData.ThuCell = this.thuControl.GetData();
            drawData.FriCell = this.friControl.GetData();
            drawData.SatCell = this.satControl.GetData();
            drawData.HolidayCell = this.holiControl.GetData();
            drawData.OutRangeCell = this.outControl.GetData();
            drawData.WeekHeaderCell = this.headerControl.GetData();
        }
    }
}
