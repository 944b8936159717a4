/*
 * Represents a holiday as a month and day with no year, so the same value matches every year.
 * Writing and reading use a versioned binary form, and equality, hashing and ordering rest on
 * Month and Day alone.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace WelmeRex.CalendarLib.Data
{
    public class HolidayData : IEquatable<HolidayData>, ICloneable
    {
        public class HolidayDataComparer : IComparer<HolidayData>
        {
            public int Compare(HolidayData x, HolidayData y)
            {
                // A null on either side compares as equal to anything, so nulls are not sorted to
                // one end.
                if (x == null || y == null)
                {
                    return 0;
                }

                if (x.Month < y.Month)
                {
                    return -1;
                }
                else if (x.Month > y.Month)
                {
                    return 1;
                }
                else
                {
                    if (x.Day < y.Day)
                    {
                        return -1;
                    }
                    else if (x.Day > y.Day)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
        }

        public int Month { get; }
        public int Day { get; }

        public HolidayData(int month, int day)
        {
            Month = month;
            Day = day;
        }

        public void Write(BinaryWriter w)
        {
            // CreateRead accepts only version 1 and reads the two values back in this order.
            int version = 1;
            w.Write(version);

            w.Write(Month);
            w.Write(Day);
        }

        public static HolidayData CreateRead(BinaryReader r)
        {
            if (r.ReadInt32() != 1)
            {
                throw new FormatException("バージョンの不一致 HolidayData");
            }

            int month = r.ReadInt32();
            int day = r.ReadInt32();

            return new HolidayData(month, day);
        }


        public bool Equals(HolidayData other)
        {
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // Equality requires the same runtime type, so a subclass never equals a base instance.
            if (other == null || this.GetType() != other.GetType())
            {
                return false;
            }

            return (Month == other.Month) && (Day == other.Day);
        }

        public override bool Equals(object obj)
        {
            if ((obj == null) || (this.GetType() != obj.GetType()))
            {
                return false;
            }

            return Equals((HolidayData)obj);
        }

        /// <summary>
        /// Month 12, day 25 hashes to 1225; for days from 0 to 99, each month and day pair gives a
        /// distinct value.
        /// </summary>
        public override int GetHashCode()
        {
            // 通常年周期で利用するため月と日付を比較の対象とする。
            // 便宜的な値である。
            return Day + (Month * 100);
        }

        /// <summary>
        /// Both fields are plain integers, so the copy shares nothing with the original.
        /// </summary>
        public object Clone()
        {
            return new HolidayData(Month, Day);
        }

    }
}
