/*
 * Shares pens, brushes, fonts and string formats built from parameter objects, so that equal
 * parameters yield one GDI object. Each Get method goes through GetPool. GetPool looks the
 * parameter up by value in its own dictionary, creates the object with CreateGdiObject on a miss,
 * and stores it under a clone of the parameter. The pool owns everything it returns. Dispose
 * disposes and clears all four dictionaries, and PathPool is the same pool kept as a separate
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using WelmeRex.DrawUtil.GdiUtils;

namespace WelmeRex.DrawUtil.DrawFW
{
    /// <summary>
    /// パラメータから作った GDI オブジェクトを共有する。返されたオブジェクトはプールが所有し、
    /// 呼び出し側は解放しない。
    /// </summary>
    public interface IPoolGdis
    {
        Pen GetPoolPen(PenParameter p);

        Brush GetPoolBrush(BrushParameter p);

        Font GetPoolFont(FontParameter p);

        StringFormat GetPoolStrFmt(StringFormatParameter p);
    }

    /// <summary>
    /// 一回の描画の間 GDI オブジェクトを保持するプール。パラメータの値が同じなら同じオブジェクトを返す。
    /// Dispose ですべて解放する。
    /// </summary>
    public class PoolGdis : IPoolGdis, IDisposable
    {
        /// <summary>
        /// One dictionary per object kind, keyed by parameter value; the constraint on GetPool
        /// requires each key type to create its object and to clone itself.
        /// </summary>
        private Dictionary<PenParameter, Pen> pens = new Dictionary<PenParameter, Pen>();
        private Dictionary<BrushParameter, Brush> brushes = new Dictionary<BrushParameter, Brush>();
        private Dictionary<FontParameter, Font> fonts = new Dictionary<FontParameter, Font>();
        private Dictionary<StringFormatParameter, StringFormat> str_fmts = new Dictionary<StringFormatParameter, StringFormat>();

        /// <summary>
        /// 値が同じパラメータのオブジェクトを返す。無ければ作る。
        /// キーは複製を保存するので、呼び出し側が後でパラメータを変えても影響しない。
        /// </summary>
        private static TObj GetPool<TParam, TObj>(Dictionary<TParam, TObj> dic, TParam p)
            where TParam : IGdiObjectCreator<TObj>, ICloneable
        {
            TObj o;
            // A null p makes the dictionary throw ArgumentNullException.
            if (!dic.TryGetValue(p, out o))
            {
                o = p.CreateGdiObject();
                dic.Add((TParam)p.Clone(), o);
            }
            return o;
        }

        public Pen GetPoolPen(PenParameter p)
        {
            return GetPool(pens, p);
        }

        public Brush GetPoolBrush(BrushParameter p)
        {
            return GetPool(brushes, p);
        }

        public Font GetPoolFont(FontParameter p)
        {
            return GetPool(fonts, p);
        }

        public StringFormat GetPoolStrFmt(StringFormatParameter p)
        {
            return GetPool(str_fmts, p);
        }

        private static void Release<TParam, TObj>(Dictionary<TParam, TObj> dic) where TObj : IDisposable
        {
            foreach (var o in dic.Values)
            {
                o.Dispose();
            }
            // Clearing makes a second Dispose do nothing and lets the pool fill again if it is
            // used afterwards.
            dic.Clear();
        }

        /// <summary>
        /// 保持しているすべての GDI オブジェクトを解放する。
        /// </summary>
        public void Dispose()
        {
            Release(pens);
            Release(brushes);
            Release(fonts);
            Release(str_fmts);
        }
    }

    /// <summary>
    /// 図形の型（GraphicsPath）を作る間のプール。描画用のプールとは別のインスタンスにする
    /// （型の作成ではプールのペンを書き換えることがある）。
    /// </summary>
    public class PathPool : PoolGdis
    {
    }
}
