/*
 * Stores values both in a keyed dictionary and in a list kept in insertion order, and Add, Remove
 * and Clear change the two together so they hold the same values.
 */
using System;
using System.Collections.Generic;

namespace WelmeRex.StdLib.ExCollections
{
    /// <summary>
    /// A dictionary plus a list of the same values in insertion order.
    /// </summary>
    public class TDicList<TKey, TValue>
    {
        public static readonly IEqualityComparer<string> StrEquals = StringComparer.Ordinal;

        protected Dictionary<TKey, TValue> dic;
        protected List<TValue> seq = new List<TValue>();

        public TDicList(IEqualityComparer<TKey> cmp)
        {
            dic = new Dictionary<TKey, TValue>(cmp);
        }

        public Dictionary<TKey, TValue> Dic { get { return dic; } }

        public List<TValue> Seq { get { return seq; } }

        public void Add(TKey k, TValue v)
        {
            // dic.Add throws on a duplicate key before the list is touched, so the two collections
            // stay matched.
            dic.Add(k, v);
            seq.Add(v);
        }

        public void Remove(TKey k)
        {
            // An absent key throws KeyNotFoundException here, before either collection changes.
            TValue v = dic[k];
            dic.Remove(k);
            // List.Remove deletes the first equal value, so if the same value sits under two keys,
            // the earlier list entry goes, which need not be the removed key's entry.
            seq.Remove(v);
        }

        public void Clear()
        {
            dic.Clear();
            seq.Clear();
        }
    }
}
