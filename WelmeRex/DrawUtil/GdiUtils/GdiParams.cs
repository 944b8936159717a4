/*
 * Holds four editable lists of pen, brush, font and string-format parameters and turns them into a
 * matching GdiObjects set. Each CreateGdiObjects call makes new GDI+ objects, which the caller
 * owns and must release through GdiObjects.Dispose.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;



namespace WelmeRex.DrawUtil.GdiUtils
{
    /// <summary>
    /// GDI リソース群のパラメータクラス
    /// </summary>
    public class GdiParams
    {
        /// <summary>
        /// ペンパラメータリスト
        /// </summary>
        protected List<PenParameter> pen_res_lst;

        /// <summary>
        /// ブラシパラメータリスト
        /// </summary>
        protected List<BrushParameter> brs_res_lst;

        /// <summary>
        /// フォントパラメータリスト
        /// </summary>
        protected List<FontParameter> font_res_lst;

        /// <summary>
        /// 文字描画設定パラメータリスト
        /// </summary>
        protected List<StringFormatParameter> strfmt_res_lst;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GdiParams()
        {
            // The lists start empty, and an empty list yields an empty list of objects.
            pen_res_lst = new List<PenParameter>();
            brs_res_lst = new List<BrushParameter>();
            font_res_lst = new List<FontParameter>();
            strfmt_res_lst = new List<StringFormatParameter>();
        }

        /// <summary>
        /// ペンパラメータリスト
        /// </summary>
        public List<PenParameter> PenParams { get { return pen_res_lst; } }

        /// <summary>
        /// ブラシパラメータリスト
        /// </summary>
        public List<BrushParameter> BrushParams { get { return brs_res_lst; } }

        /// <summary>
        /// フォントパラメータリスト
        /// </summary>
        public List<FontParameter> FontParams { get { return font_res_lst; } }

        /// <summary>
        /// 文字描画設定パラメータリスト
        /// </summary>
        public List<StringFormatParameter> StringFormatParams { get { return strfmt_res_lst; } }

        /// <summary>
        /// GDIリソースのインスタンスを作成する。
        /// </summary>
        /// <returns>作成されたインスタンス</returns>
        public GdiObjects CreateGdiObjects()
        {
            // Parameters are converted in list order, so a parameter's index equals its object's
            // index in the result. Editing the parameters afterwards does not change objects
            // already created.
            var objs = new GdiObjects();
            // Each element must be non-null; calling CreateGdiObject on a null entry throws.
            foreach (var p in pen_res_lst)
            {
                objs.Pens.Add(p.CreateGdiObject());
            }
            foreach (var b in brs_res_lst)
            {
                objs.Brushes.Add(b.CreateGdiObject());
            }
            foreach (var f in font_res_lst)
            {
                objs.Fonts.Add(f.CreateGdiObject());
            }
            foreach (var f in strfmt_res_lst)
            {
                objs.StringFormats.Add(f.CreateGdiObject());
            }
            return objs;
        }
    }
}
