/*
 * Describes one calendar cell as returned by GetMonthDay. Month is the cell's actual month, which
 * differs from the calendar's month for out-of-month cells, and the four-argument constructor
 * leaves IsHoliday false.
 */
using System;

namespace WelmeRex.CalendarLib.Data
{
    public class MonthDayWeek
    {
        public int Month { get; }           // 異月
        public int Day { get; }             // 日
        public DayOfWeek Week { get; }      // 曜日
        public bool OutOfMonth { get; }     // 月外
        public bool IsHoliday { get; }      // 休日



        public MonthDayWeek(int month, int day, DayOfWeek week, bool outOfMonth)
            : this(month, day, week, outOfMonth, false)
        {
        }

        public MonthDayWeek(int month, int day, DayOfWeek week, bool outOfMonth, bool isHoliday)
        {
            Month = month;
            Day = day;
            Week = week;
            OutOfMonth = outOfMonth;
            IsHoliday = isHoliday;
        }



    }
}
