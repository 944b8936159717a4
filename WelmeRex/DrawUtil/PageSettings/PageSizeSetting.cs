/*
 * Holds a page's paper size, orientation and margins in 0.01 mm. The paper size is stored in
 * portrait order, and orientation is a separate flag. PageRect builds the page rectangle and swaps
 * width and height for landscape. Write and ReadCreate store the fields in a fixed order behind a
 * version number. Clone, Equals and GetHashCode all work on the same three fields.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;

using WelmeRex.StdLib.ExIOs;

namespace WelmeRex.DrawUtil.PageSettings
{
    /// <summary>
    /// ドキュメントのページ設定。用紙サイズ・向き・余白。単位はすべて HM（0.01mm）。
    /// デフォルト値：A4横、余白0
    /// </summary>
    [Serializable]
    public class PageSizeSetting : ICloneable
    {
        /// <summary>
        /// 縦向きの用紙サイズ（HM）
        /// </summary>
        private Size paper_size = new Size(21000, 29700);
        private bool landscape = true;
        private Margins margin = new Margins(0, 0, 0, 0);

        /// <summary>
        /// 縦向きの用紙サイズ（HM）
        /// </summary>
        public Size PaperSize
        {
            get { return paper_size; }
        }

        /// <summary>
        /// 横向き
        /// </summary>
        public bool Landscape
        {
            get { return landscape; }
        }

        /// <summary>
        /// 余白（HM）
        /// </summary>
        public Margins Margin
        {
            // The stored Margins instance itself is returned, so a change made through it alters
            // this setting.
            get { return margin; }
        }

        /// <summary>
        /// ページ矩形（HM、原点 0,0）。横向きでは幅と高さが入れ替わる。
        /// </summary>
        public Rectangle PageRect
        {
            get
            {
                if (landscape)
                {
                    // For example, the default 21000 × 29700 in landscape gives a 29700 × 21000
                    // rectangle.
                    return new Rectangle(0, 0, paper_size.Height, paper_size.Width);
                }
                return new Rectangle(0, 0, paper_size.Width, paper_size.Height);
            }
        }

        /// <summary>
        /// 用紙サイズと向きを設定する。
        /// </summary>
        /// <param name="paperHM">縦向きの用紙サイズ（HM）</param>
        /// <param name="isLandscape">横向き</param>
        public void SetPaper(Size paperHM, bool isLandscape)
        {
            this.paper_size = paperHM;
            this.landscape = isLandscape;
        }

        /// <summary>
        /// 余白を設定する（複製を保持する）。
        /// </summary>
        /// <param name="m">余白（HM）</param>
        public void SetMargin(Margins m)
        {
            // Margins is a class, so a new one is built here. Keeping m itself would let the
            // caller's later edits change this setting.
            this.margin = new Margins(m.Left, m.Right, m.Top, m.Bottom);
        }

        /// <summary>
        /// BinaryWriter に書き込む。version, 用紙幅, 用紙高さ, 横向き, 余白（左, 右, 上, 下）の順。
        /// </summary>
        public void Write(BinaryWriter w)
        {
            int version = 1;
            // The version goes first, and ReadCreate rejects any value other than 1 before reading
            // further.
            w.Write(version);
            w.Write(paper_size.Width);
            w.Write(paper_size.Height);
            w.Write(landscape);
            w.Write(margin.Left);
            w.Write(margin.Right);
            w.Write(margin.Top);
            w.Write(margin.Bottom);
        }

        /// <summary>
        /// BinaryReader から作成する。
        /// </summary>
        public static PageSizeSetting ReadCreate(BinaryReader r)
        {
            if (r.ReadInt32() != 1)
            {
                throw new VerException(typeof(PageSizeSetting));
            }
            var p = new PageSizeSetting();
            int pw = r.ReadInt32();
            int ph = r.ReadInt32();
            // Fields are read in the same order Write puts them: two ints, then the bool.
            p.SetPaper(new Size(pw, ph), r.ReadBoolean());
            int left = r.ReadInt32();
            int right = r.ReadInt32();
            int top = r.ReadInt32();
            int bottom = r.ReadInt32();
            // The margin is assigned directly because this Margins is new and belongs only to p.
            p.margin = new Margins(left, right, top, bottom);
            return p;
        }

        /// <summary>
        /// クローンを作成する。
        /// </summary>
        public object Clone()
        {
            var p = new PageSizeSetting();
            p.SetPaper(this.paper_size, this.landscape);
            p.SetMargin(this.margin);
            return p;
        }

        /// <summary>
        /// GetHashCode
        /// </summary>
        public override int GetHashCode()
        {
            // The hash is an XOR of the same three fields that Equals compares.
            return paper_size.GetHashCode() ^ (landscape ? 1 : 0) ^ margin.GetHashCode();
        }

        /// <summary>
        /// 同一性を比較する。
        /// </summary>
        public override bool Equals(object obj)
        {
            var b = obj as PageSizeSetting;
            if (b == null)
            {
                return false;
            }
            // Size == compares width and height, and Margins.Equals compares the four edges.
            return paper_size == b.paper_size && landscape == b.landscape && margin.Equals(b.margin);
        }
    }
}
