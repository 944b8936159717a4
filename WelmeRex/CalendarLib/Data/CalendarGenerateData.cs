/*
 * Builds the grid layout for one month's calendar, together with the display options used to label
 * it. CreateCalendarData takes a date and a first weekday and works out three values: the month's
 * length, the column of day 1 and the number of week rows. GetMonthDay turns a column and row back
 * into a date, spilling into the neighbouring months at the grid's edges. Write and CreateRead
 * save and restore every field, including the holiday list, in one fixed order. Equality, hashing
 * and cloning cover the same fields.
 */
using System;
using System.Globalization;
using System.IO;

namespace WelmeRex.CalendarLib.Data
{
    public class CalendarGenerateData : IEquatable<CalendarGenerateData>, ICloneable
    {
        public enum MonthFormats
        {
            Number,
            English
        }

        public enum WeekFormats
        {
            Japanese,
            English
        }

        /// <summary>
        /// Display options default to showing year, month and weekday headers; the format enums
        /// default to their first members, Number and Japanese.
        /// </summary>
        public bool VisibleYear { get; set; } = true;
        public bool VisibleMonth { get; set; } = true;
        public MonthFormats MonthFormat { get; set; }

        public bool VisibleWeek { get; set; } = true;
        public WeekFormats WeekFormat { get; set; }

        public int Year { get; }                    // 年度
        public int Month { get; }                   // 月度
        public int DaysInMonth { get; }             // 月度の日数
        public DayOfWeek StartWeek { get; }         // 最初の曜日(日～土)
        /// <summary>
        /// StartIndex ranges from 0 to 6 and counts columns from StartWeek, not from Sunday;
        /// GetMonthDay relies on it to place day 1.
        /// </summary>
        public int StartIndex { get; }              // 月度の初日の曜日
        public int NumLines { get; }                // 日にちの行数
        /// <summary>
        /// Holidays is keyed by day of month only, so it belongs to this single month; GetMonthDay
        /// consults it only for in-month cells.
        /// </summary>
        public HolidayDataList Holidays { get; }

        private CalendarGenerateData(int year, int month, int daysInMonth, DayOfWeek startWeek, int startIndex, int numLines, HolidayDataList holidays)
        {
            Year = year;
            Month = month;
            DaysInMonth = daysInMonth;
            StartWeek = startWeek;
            StartIndex = startIndex;
            NumLines = numLines;
            Holidays = holidays;
        }

        public static CalendarGenerateData CreateCalendarData(DateTime selectedDate, DayOfWeek startWeek)
        {
            // Normalises to the 1st so that the weekday computed below is that of day 1, whatever
            // day was selected.
            DateTime startDate = new DateTime(selectedDate.Year, selectedDate.Month, 1);
            int daysInMonth = (new GregorianCalendar()).GetDaysInMonth(startDate.Year, startDate.Month);

            //-- 現状 日(0) ～ 土(6)
            int wdIndex = (int)startDate.DayOfWeek - (int)startWeek;
            // DayOfWeek runs from Sunday 0 to Saturday 6, so the difference can be negative and
            // adding 7 wraps it into 0 to 6; e.g. day 1 on a Sunday with a Monday start gives -1,
            // then 6, the last column.
            if (wdIndex < 0)
            {
                wdIndex += 7;
            }
            // The first row holds firstNum days; the rest fill whole rows plus one partial row.
            // Example: 31 days with day 1 in column 3 gives firstNum 4, nextNum 27, 27/7 = 3 and a
            // remainder that adds 1, so lines = 3 + 1 + 1 = 5. A 28-day month starting in column 0
            // gives 21/7 + 1 + 0 = 4.
            int firstNum = 7 - wdIndex;
            int nextNum = daysInMonth - firstNum;
            int remainder = ((nextNum % 7) != 0) ? 1 : 0;
            int lines = (nextNum / 7) + 1 + remainder;

            return new CalendarGenerateData(startDate.Year, startDate.Month, daysInMonth, startWeek, wdIndex, lines, new HolidayDataList());
        }

        /// <summary>
        /// 本日のデフォルトを生成
        /// </summary>
        public static CalendarGenerateData CreateDefault()
        {
            return CreateCalendarData(DateTime.Now, DayOfWeek.Sunday);
        }


        // 列行から月を取得
        public MonthDayWeek GetMonthDay(int col, int row)
        {
            // cday is the cell's day number relative to this month and can fall below 1 or above
            // DaysInMonth; with StartIndex 3, row 0 gives -2 at col 0 and 1 at col 3. Col and row
            // are not range-checked.
            int cday = col - StartIndex + (row * 7) + 1;
            if (1 <= cday && cday <= DaysInMonth)
            {
                DateTime cd = new DateTime(Year, Month, cday);
                return new MonthDayWeek(Month, cday, cd.DayOfWeek, false, Holidays.IsHoliday(cday));
            }
            else if (cday <= 0)
            {
                // Counts back from the 1st: cday 0 is the previous month's last day, and cday -2
                // becomes AddDays(-3), three days before the 1st.
                DateTime sd = new DateTime(Year, Month, 1);
                DateTime cd = sd.AddDays(cday - 1);
                return new MonthDayWeek(cd.Month, cd.Day, cd.DayOfWeek, true);
            }
            else
            {
                // dnum is how far past the last day the cell lies, so DaysInMonth + 1 becomes the
                // next month's 1st; these cells are marked out of month and never holidays.
                int dnum = cday - DaysInMonth;
                DateTime sd = new DateTime(Year, Month, DaysInMonth);
                DateTime cd = sd.AddDays(dnum);
                return new MonthDayWeek(cd.Month, cd.Day, cd.DayOfWeek, true);
            }
        }


        public string GetMonthLabel() => ConvertMonthLabel(Month, MonthFormat);
        public string GetWeekLabel(DayOfWeek week) => ConvertWeekLabel(week, WeekFormat);



        /// <summary>
        /// Only the English format with a month from 1 to 12 gives an abbreviation; the Number
        /// format and any out-of-range month fall through to the plain number, e.g. 13 gives "13".
        /// </summary>
        public static string ConvertMonthLabel(int month, MonthFormats lang)
        {
            if (lang == MonthFormats.English)
            {
                switch (month)
                {
                    case 1: return "Jan";
                    case 2: return "Feb";
                    case 3: return "Mar";
                    case 4: return "Apr";
                    case 5: return "May";
                    case 6: return "Jun";
                    case 7: return "Jul";
                    case 8: return "Aug";
                    case 9: return "Sep";
                    case 10: return "Oct";
                    case 11: return "Nov";
                    case 12: return "Dec";
                    default:
                        break;
                }
            }
            return month.ToString();
        }

        /// <summary>
        /// Any format other than English uses the Japanese single-character names; a DayOfWeek
        /// outside Sunday to Saturday returns an empty string in either format.
        /// </summary>
        public static string ConvertWeekLabel(DayOfWeek week, WeekFormats format)
        {
            if (format == WeekFormats.English)
            {
                switch (week)
                {
                    case DayOfWeek.Sunday: return "SUN";
                    case DayOfWeek.Monday: return "MON";
                    case DayOfWeek.Tuesday: return "TUE";
                    case DayOfWeek.Wednesday: return "WED";
                    case DayOfWeek.Thursday: return "THU";
                    case DayOfWeek.Friday: return "FRI";
                    case DayOfWeek.Saturday: return "SAT";
                    default:
                        break;
                }
            }
            else
            {
                switch (week)
                {
                    case DayOfWeek.Sunday: return "日";
                    case DayOfWeek.Monday: return "月";
                    case DayOfWeek.Tuesday: return "火";
                    case DayOfWeek.Wednesday: return "水";
                    case DayOfWeek.Thursday: return "木";
                    case DayOfWeek.Friday: return "金";
                    case DayOfWeek.Saturday: return "土";
                    default:
                        break;
                }
            }
            return "";
        }



        public void Write(BinaryWriter w)
        {
            // CreateRead checks this version number and reads the fields in exactly this order, so
            // the two methods must change together; enums are stored as their int values.
            int version = 1;
            w.Write(version);

            w.Write(VisibleYear);
            w.Write(VisibleMonth);
            w.Write((int)MonthFormat);

            w.Write(VisibleWeek);
            w.Write((int)WeekFormat);

            w.Write(Year);
            w.Write(Month);
            w.Write(DaysInMonth);
            w.Write((int)StartWeek);
            w.Write(StartIndex);
            w.Write(NumLines);

            Holidays.Write(w);
        }

        public static CalendarGenerateData CreateRead(BinaryReader r)
        {
            if (r.ReadInt32() != 1)
            {
                throw new FormatException("バージョンの不一致 CalendarGenerateData");
            }

            bool visibleYear = r.ReadBoolean();
            bool visibleMonth = r.ReadBoolean();
            MonthFormats monthFormat = (MonthFormats)r.ReadInt32();

            bool visibleWeek = r.ReadBoolean();
            WeekFormats weekFormat = (WeekFormats)r.ReadInt32();

            // The derived layout values are read back as stored and are not recomputed from year
            // and month.
            int year = r.ReadInt32();
            int month = r.ReadInt32();
            int daysInMonth = r.ReadInt32();
            DayOfWeek startWeek = (DayOfWeek)r.ReadInt32();
            int startIndex = r.ReadInt32();
            int numLines = r.ReadInt32();
            var holidayList = HolidayDataList.CreateRead(r);


            return new CalendarGenerateData(year, month, daysInMonth, startWeek, startIndex, numLines, holidayList)
            {
                VisibleYear = visibleYear,
                VisibleMonth = visibleMonth,
                MonthFormat = monthFormat,
                VisibleWeek = visibleWeek,
                WeekFormat = weekFormat
            };
        }




        public override bool Equals(object obj)
        {
            // The runtime types must match, so a subclass instance never equals a base instance;
            // this test runs before the reference check.
            if ((obj == null) || (this.GetType() != obj.GetType()))
            {
                return false;
            }

            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }
            return EqualsInner((CalendarGenerateData)obj);
        }

        public bool Equals(CalendarGenerateData other)
        {
            if (other == null || this.GetType() != other.GetType())
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }
            return EqualsInner(other);
        }



        private bool EqualsInner(CalendarGenerateData other)
        {
            // Holidays is compared by content through HolidayDataList.Equals, so two objects with
            // separate but equal holiday lists are equal.
            return (VisibleYear == other.VisibleYear)
                && (VisibleMonth == other.VisibleMonth)
                && (MonthFormat == other.MonthFormat)
                && (VisibleWeek == other.VisibleWeek)
                && (WeekFormat == other.WeekFormat)
                && (Year == other.Year)
                && (Month == other.Month)
                && (DaysInMonth == other.DaysInMonth)
                && (StartWeek == other.StartWeek)
                && (StartIndex == other.StartIndex)
                && (NumLines == other.NumLines)
                && (object.Equals(Holidays, other.Holidays));
        }

        public override int GetHashCode()
        {
            // Combines the same fields as EqualsInner, so equal objects hash equally; because the
            // display properties are settable, the hash changes when they do.
            return VisibleYear.GetHashCode()
                ^ VisibleMonth.GetHashCode()
                ^ MonthFormat.GetHashCode()
                ^ VisibleWeek.GetHashCode()
                ^ WeekFormat.GetHashCode()
                ^ Year.GetHashCode()
                ^ Month.GetHashCode()
                ^ DaysInMonth.GetHashCode()
                ^ StartWeek.GetHashCode()
                ^ StartIndex.GetHashCode()
                ^ NumLines.GetHashCode()
                ^ Holidays.GetHashCode();
        }
        public object Clone()
        {
            // Holidays is passed by reference, so the clone shares the original's holiday list:
            // adding or removing a day through either one affects both.
            return new CalendarGenerateData(Year, Month, DaysInMonth, StartWeek, StartIndex, NumLines, Holidays)
            {
                VisibleYear = VisibleYear,
                VisibleMonth = VisibleMonth,
                MonthFormat = MonthFormat,
                VisibleWeek = VisibleWeek,
                WeekFormat = WeekFormat
            };
        }


    }
}
