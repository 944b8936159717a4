using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

namespace WelmeRex.DrawUtil.GdiUtils
{
    /// <summary>
    /// Aid in drawing strings.
    /// </summary>
    public class DrawStringUtility
    {
        /// <summary>
        /// Font required for specified drawing area is calculated.
        /// </summary>
        public static float CalculateFontSize(Graphics g, string text, RectangleF drawArea, FontParameter srcFontParam, StringFormatParameter formatParam)
        {
            // With no text there is nothing to measure, so the source size is kept unchanged.
            if (string.IsNullOrEmpty(text))
            {
                return srcFontParam.Size;
            }

            // An empty area yields 0, which is not a valid size for a Font; callers must check for
            // it before creating a font.
            if (drawArea.IsEmpty)
            {
                return 0f;
            }

            using (var sf = formatParam.CreateGdiObject())
            {
                using (var f = srcFontParam.CreateGdiObject())
                {
                    // Measured at the origin with no layout box, so the text is not wrapped and
                    // the width is that of the longest line.
                    var sz = g.MeasureString(text, f, new PointF(0, 0), sf);
                    // A scale of -1 means no shrinking is needed; only positive values are
                    // applied.
                    var scale = -1f;
                    if (sz.Width > drawArea.Width)
                    {
                        scale = drawArea.Width / sz.Width;
                    }

                    // When both dimensions overflow, the smaller ratio wins so the text fits both
                    // ways. Example: 200x40 text into 100x10 gives 0.5 and 0.25, so 0.25 is used.
                    if (sz.Height > drawArea.Height)
                    {
                        var sc2 = drawArea.Height / sz.Height;
                        if (scale > 0f)
                        {
                            if (sc2 < scale)
                            {
                                scale = sc2;
                            }
                        }
                        else
                        {
                            scale = sc2;
                        }
                    }
                    if (scale > 0f)
                    {
                        // The result is scaled from the created font's size and never raised above
                        // the source size; text that already fits keeps its size rather than
                        // growing.
                        var sz2 = f.Size * scale;
                        // Clamped at 2 so a very small area still gives a usable font size, even
                        // if the text then overflows.
                        if (sz2 < 2f)
                        {
                            sz2 = 2f;
                        }

                        return sz2;
                    }

                    return srcFontParam.Size;
                }
            }
        }

        /// <summary>
        /// Depict to fit the string in a specified area at even intervals.
        /// </summary>
        public static void DrawHorizonAtEvenInterval(Graphics g, string text, RectangleF drawArea, Action<RectangleF, string> drawStringFunc)
        {
            // Each character gets an equal slice of the width, for example 100 wide with 4
            // characters gives 25 each. An empty string gives a zero length and a division
            // producing infinity, but the loop then draws nothing.
            var pw = drawArea.Width / text.Length;
            var px = drawArea.X;
            for (var i = 0; i < text.Length; i++)
            {
                // Characters are drawn one UTF-16 unit at a time, so a surrogate pair is split
                // into two cells.
                var str = new string(text[i], 1);
                var r2 = new RectangleF(px, drawArea.Y, pw, drawArea.Height);
                try
                {
                    // A GDI+ generic error on one character is ignored so the remaining characters
                    // still get drawn.
                    drawStringFunc(r2, str);
                }
                catch (ExternalException)
                {
                    //GDI+ で、汎用エラーが発生しました。 ---> A generic error occurred in GDI+. pin or path
                }
                px += pw;
            }
        }

        /// <summary>
        /// 文字列描画を行う。
        /// Graphics.DrawString と等価。
        /// </summary>
        /// <param name="g">描画対象</param>
        /// <param name="rectf">文字列領域（全角1文字で1）</param>
        /// <param name="dispText">文字列</param>
        /// <param name="f">フォント</param>
        /// <param name="fb">フォントブラシ</param>
        /// <param name="sf">フォント描画設定</param>
        public static void DrawString(Graphics g, RectangleF rectf, string dispText, Font f, Brush fb, StringFormat sf)
        {
            g.DrawString(dispText, f, fb, rectf, sf);
        }


        /// <summary>
        /// 文字列描画を行う。
        /// 文字列アウトラインペイン指定可能。
        /// </summary>
        /// <param name="g">描画対象</param>
        /// <param name="rectf">文字列領域（全角1文字で1）</param>
        /// <param name="dispText">文字列</param>
        /// <param name="f">フォント</param>
        /// <param name="fb">フォントブラシ</param>
        /// <param name="sf">フォント描画設定</param>
        /// <param name="pen">文字列アウトラインペン</param>
        public static void DrawStringOutline(Graphics g, RectangleF rectf, string dispText, Font f, Brush fb, StringFormat sf, Pen pen)
        {
            using (GraphicsPath gpath = new GraphicsPath()) 
            {
                // The path uses the font's em size in its own unit, so the outline can differ in
                // size from DrawString when the font unit is not the one the path expects.
                gpath.AddString(dispText, f.FontFamily, (int)f.Style, f.Size, rectf, sf);
                // Filled before outlining so the pen stroke lies on top of the fill and is not
                // covered by it.
                g.FillPath(fb, gpath);
                g.DrawPath(pen, gpath);
            }
        }

        /// <summary>
        /// 文字列描画を行う。
        /// Graphics.DrawString と等価。
        /// </summary>
        /// <param name="g">描画対象</param>
        /// <param name="pt">左上端・左下端の座標</param>
        /// <param name="dispText">文字列</param>
        /// <param name="f">フォント</param>
        /// <param name="fb">フォントブラシ</param>
        public static void DrawString(Graphics g, PointF pt, string dispText, Font f, Brush fb)
        {
            g.DrawString(dispText, f, fb, pt);
        }

        /// <summary>
        /// 文字列描画を行う。文字列アウトラインペン指定可能。
        /// </summary>
        /// <param name="g">描画対象</param>
        /// <param name="pt">左上端・左下端の座標</param>
        /// <param name="dispText">文字列</param>
        /// <param name="f">フォント</param>
        /// <param name="fb">フォントブラシ</param>
        /// <param name="pen">アウトラインペン</param>
        public static void DrawStringOutline(Graphics g, PointF pt, string dispText, Font f, Brush fb, Pen pen)
        {
            using (var sf = new StringFormat()) 
            {
                using (GraphicsPath gpath = new GraphicsPath()) 
                {
                    gpath.AddString(dispText, f.FontFamily, (int)f.Style, f.Size, pt, sf);
                    g.FillPath(fb, gpath);
                    g.DrawPath(pen, gpath);
                }
            }
        }

        /// <summary>
        /// Graphics.FillRectangle, DrawRectangle
        /// </summary>
        /// <param name="g">描画対象</param>
        /// <param name="rectf">四角形の範囲</param>
        /// <param name="drawFrame">枠線描画の有無</param>
        /// <param name="fill">塗りつぶしの有無</param>
        /// <param name="p">枠線の描画に使用する Pen</param>
        /// <param name="b">塗りつぶしに使用する Brush</param>
        public static void DrawEnclose(Graphics g, RectangleF rectf, bool drawFrame, bool fill, Pen p, Brush b)
        {
            // Rounded to whole pixels so fill and frame use the same rectangle.
            var rect = Rectangle.Round(rectf);
            // Fill first, then frame, so the frame is not painted over.
            if (fill)
            {
                g.FillRectangle(b, rect);
            }
            if (drawFrame)
            {
                g.DrawRectangle(p, rect);
            }
        }
    }

}
