/*
 * Holds a month's holidays as a sorted set of day numbers, without month or year. The set drops
 * duplicates and always enumerates in ascending order, which the binary format, the content
 * comparison and the hash all rely on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace WelmeRex.CalendarLib.Data
{
    public class HolidayDataList : IEquatable<HolidayDataList>, ICloneable
    {
        private SortedSet<int> _list = new SortedSet<int>();
        /// <summary>
        /// List hands out the internal set itself, so callers can change it directly, bypassing Add
        /// and Remove; no range check is made on days either way.
        /// </summary>
        public SortedSet<int> List => _list;

        public bool Add(int day)
        {
            return _list.Add(day);
        }

        public bool Remove(int day)
        {
            return _list.Remove(day);
        }

        public bool IsHoliday(int day)
        {
            return _list.Contains(day);
        }

        public void Write(BinaryWriter w)
        {
            int version = 1;
            w.Write(version);

            // The layout is version, count, then each day in ascending order; CreateRead reads
            // back the same layout.
            int count = _list.Count;
            w.Write(count);
            foreach (var day in _list)
            {
                w.Write(day);
            }
        }

        public static HolidayDataList CreateRead(BinaryReader r)
        {
            if (r.ReadInt32() != 1)
            {
                throw new FormatException("バージョンの不一致 HolidayData");
            }

            var result = new HolidayDataList();

            int listCount = r.ReadInt32();
            for (int i = 0; i < listCount; ++i)
            {
                int day = r.ReadInt32();
                // Each day goes through Add, so a day repeated in the stream is kept once.
                result.Add(day);
            }
            return result;
        }

        private bool EqualsInner(HolidayDataList other)
        {
            if (other._list == null)
            {
                return false;
            }

            if (object.ReferenceEquals(_list, other._list))
            {
                return true;
            }

            if (_list.Count != other._list.Count)
            {
                return false;
            }

            // Both sets are sorted and their counts match, so pairing them in order with Zip finds
            // them equal exactly when every pair matches.
            return _list.Zip(other._list, (src, dst) => src.Equals(dst)).All(result => result);
        }


        public bool Equals(HolidayDataList other)
        {
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            if (other == null || this.GetType() != other.GetType())
            {
                return false;
            }

            return EqualsInner(other);
        }


        public override bool Equals(object obj)
        {
            if ((obj == null) || (this.GetType() != obj.GetType()))
            {
                return false;
            }

            return Equals((HolidayDataList)obj);
        }

        public override int GetHashCode()
        {
            int hash = 0;
            foreach (var day in _list)
            {
                // Folds the days in ascending order with multiplier 31; e.g. days 3 and 5 give 3,
                // then 3 × 31 + 5 = 98, so sets with equal content hash equally.
                hash = (hash * 31) + day;
            }
            return hash;
        }

        public object Clone()
        {
            var result = new HolidayDataList();
            foreach (var day in _list)
            {
                result.Add(day);
            }
            return result;
        }

    }
}
