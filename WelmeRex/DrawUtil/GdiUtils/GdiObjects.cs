/*
 * Owns a set of created GDI+ Pens, Brushes, Fonts and StringFormats. When filled by
 * GdiParams.CreateGdiObjects, index i in each list matches index i in the corresponding parameter
 * list. The lists are handed out directly, so anything a caller adds to them is also disposed by
 * Dispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

namespace WelmeRex.DrawUtil.GdiUtils
{
    /// <summary>
    /// GDI リソース群。パラメータから作成される。
    /// </summary>
    public class GdiObjects : IDisposable
    {
        /// <summary>
        /// ペンGDIリソースリスト
        /// </summary>
        protected List<Pen> pen_lst;

        /// <summary>
        /// ブラシGDIリソースリスト
        /// </summary>
        protected List<Brush> brs_lst;

        /// <summary>
        /// フォントｇディリソースリスト
        /// </summary>
        protected List<Font> font_lst;

        /// <summary>
        /// 文字描画設定GDIリソースリスト
        /// </summary>
        protected List<StringFormat> sf_lst;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GdiObjects()
        {
            // The lists are created once and never replaced, so references obtained from the
            // properties stay valid after Dispose.
            pen_lst = new List<Pen>();
            brs_lst = new List<Brush>();
            font_lst = new List<Font>();
            sf_lst = new List<StringFormat>();
        }

        /// <summary>
        /// ペンGDIリソースリスト
        /// </summary>
        public List<Pen> Pens { get { return pen_lst; } }

        /// <summary>
        /// ブラシGDIリソースリスト
        /// </summary>
        public List<Brush> Brushes { get { return brs_lst; } }

        /// <summary>
        /// フォントｇディリソースリスト
        /// </summary>
        public List<Font> Fonts { get { return font_lst; } }

        /// <summary>
        /// 文字描画設定GDIリソースリスト
        /// </summary>
        public List<StringFormat> StringFormats { get { return sf_lst; } }

        /// <summary>
        /// リソースの解放。Dispose
        /// </summary>
        public void Dispose()
        {
            // Each object is disposed and its list emptied. A second Dispose finds nothing to
            // release, and the instance can be refilled.
            foreach (var p in pen_lst)
            {
                p.Dispose();
            }
            pen_lst.Clear();
            foreach (var b in brs_lst)
            {
                b.Dispose();
            }
            brs_lst.Clear();
            foreach (var f in font_lst)
            {
                f.Dispose();
            }
            font_lst.Clear();
            foreach (var f in sf_lst)
            {
                f.Dispose();
            }
            sf_lst.Clear();
        }
    }
}
