using System;
using System.Collections.Generic;
using System.Linq;

namespace WelmeRex.StdLib.UniqueIDs
{
    public class UidStringTool
    {
        /// <summary>
        /// Makes a unique ID by counting up from the length of the collection it is stored in
        /// (or from zero if the data is not a collection) until a number is found that is not
        /// already used in the data.
        /// </summary>
        public static string MakeUniqueID(IEnumerable<string> dats)
        {
            int index = 0;
            // When the data is a collection, starting at Count means a list holding "0" to "n-1"
            // gets "n" on the first try; for example, a 3-item list {"0","1","2"} returns "3".
            if(dats is ICollection<string>)
            {
                var colData = (ICollection<string>)dats;
                index = colData.Count;
                for (;;)
                {
                    string val = index.ToString();
                    // Contains uses the collection's own equality, which for a HashSet may be a
                    // custom comparer rather than ordinal ==.
                    if (!colData.Contains(val))
                    {
                        return val;
                    }
                    ++index;
                }
            }
            else
            {
                for (;;)
                {
                    string val = index.ToString();
                    bool unused = true;
                    // Each candidate enumerates the sequence again, so a lazy sequence is re-run
                    // per attempt and must yield the same items each time.
                    foreach(var elem in dats)
                    {
                        if(val == elem)
                        {
                            unused = false;
                            break;
                        }
                    }
                    if (unused)
                    {
                        return val;
                    }
                    ++index;
                }
            }
        }

        /// <summary>
        /// Makes a unique ID by counting up from the length of the collection it is stored in
        /// (or from zero if the data is not a collection) until a number is found that is not
        /// already used as the Uid of an element in the data.
        /// </summary>
        public static string MakeUniqueID(IEnumerable<IUid<string>> dats)
        {
            int index = 0;
            // Only the starting point depends on the collection type; matching always scans every
            // element's Uid.
            if (dats is ICollection<IUid<string>>)
            {
                index = ((ICollection<IUid<string>>)dats).Count;
            }
            for (;;)
            {
                string val = index.ToString();
                bool unused = true;
                foreach (var elem in dats)
                {
                    var uid = elem.Uid;
                    if (val == uid)
                    {
                        unused = false;
                        break;
                    }
                }
                if (unused)
                {
                    return val;
                }
                ++index;
            }
        }
    }
}
