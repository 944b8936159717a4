using System;
using System.Collections.Generic;

namespace WelmeRex.StdLib.ExCollections
{
    /// <summary>
    /// A dictionary plus a linked list of the same values in sequence (drawing) order: the last
    /// in Seq is drawn last, on top.
    /// </summary>
    public class TDicLinkedList<TKey, TValue>
    {
        public static readonly IEqualityComparer<string> StrEquals = StringComparer.Ordinal;

        protected Dictionary<TKey, TValue> dic;
        protected Dictionary<TKey, LinkedListNode<TValue>> nodes;
        protected LinkedList<TValue> seq = new LinkedList<TValue>();

        public TDicLinkedList(IEqualityComparer<TKey> cmp)
        {
            dic = new Dictionary<TKey, TValue>(cmp);
            nodes = new Dictionary<TKey, LinkedListNode<TValue>>(cmp);
        }

        public Dictionary<TKey, TValue> Dic { get { return dic; } }

        public LinkedList<TValue> Seq { get { return seq; } }

        /// <summary>
        /// Adds at the end of the sequence.
        /// </summary>
        public void Add(TKey k, TValue v)
        {
            dic.Add(k, v);
            nodes.Add(k, seq.AddLast(v));
        }

        /// <summary>
        /// Removes the key from both and returns the value it held.
        /// </summary>
        public TValue Remove(TKey k)
        {
            TValue v = dic[k];
            seq.Remove(nodes[k]);
            nodes.Remove(k);
            dic.Remove(k);
            return v;
        }

        public void Clear()
        {
            dic.Clear();
            nodes.Clear();
            seq.Clear();
        }

        /// <summary>
        /// Puts v in place of the key's value, at the same position.
        /// </summary>
        public void Replace(TKey k, TValue v)
        {
            dic[k] = v;
            nodes[k].Value = v;
        }

        /// <summary>
        /// Puts v under newKey in place of oldKey's value, at the same position.
        /// </summary>
        public void Replace(TKey oldKey, TKey newKey, TValue v)
        {
            LinkedListNode<TValue> n = nodes[oldKey];
            dic.Remove(oldKey);
            nodes.Remove(oldKey);
            n.Value = v;
            dic.Add(newKey, v);
            nodes.Add(newKey, n);
        }

        /// <summary>
        /// The keys in sequence order.
        /// </summary>
        public List<TKey> SequenceKey()
        {
            var keys = new Dictionary<LinkedListNode<TValue>, TKey>(nodes.Count);
            foreach (var kv in nodes)
            {
                keys.Add(kv.Value, kv.Key);
            }
            var ret = new List<TKey>(seq.Count);
            for (LinkedListNode<TValue> n = seq.First; n != null; n = n.Next)
            {
                ret.Add(keys[n]);
            }
            return ret;
        }

        /// <summary>
        /// Puts the listed keys into the given order, after any keys the list leaves out.
        /// </summary>
        public void SetSequence(List<TKey> keys)
        {
            foreach (TKey k in keys)
            {
                ToBack(k);
            }
        }

        public void ForEach(Action<TValue> act)
        {
            foreach (TValue v in seq)
            {
                act(v);
            }
        }

        /// <summary>
        /// Moves the key to the end of the sequence (drawn last, on top).
        /// </summary>
        public void ToBack(TKey k)
        {
            LinkedListNode<TValue> n = nodes[k];
            seq.Remove(n);
            seq.AddLast(n);
        }

        /// <summary>
        /// Moves the key to the start of the sequence (drawn first, at the bottom).
        /// </summary>
        public void ToFront(TKey k)
        {
            LinkedListNode<TValue> n = nodes[k];
            seq.Remove(n);
            seq.AddFirst(n);
        }
    }
}
