/*
 * Describes how text is laid out, as alignments, trimming, StringFormatFlags bits and a swap
 * switch for vertical text, and builds a System.Drawing.StringFormat from them. Vertically,
 * IsNoClip and IsNoWrap are views onto single bits of FormatFlags, reached through GetFlag and
 * SetFlag. CreateGdiObject maps the class's own enums onto the GDI ones and, when asked, swaps the
 * two alignments for vertical text. Write and ReadCreate store all five fields after version 1.
 * Clone, Equals and GetHashCode let the object serve as a value key, as PoolGdis uses it.
 */
using System;
using System.Drawing;
using System.IO;

using WelmeRex.StdLib.ExIOs;

namespace WelmeRex.DrawUtil.GdiUtils
{
    /// <summary>
    /// 文字列描画設定パラメータ。デフォルト値：左上揃え、トリミングなし、フラグなし
    /// </summary>
    [Serializable]
    public class StringFormatParameter : IGdiObjectCreator<StringFormat>, ICloneable
    {
        /// <summary>
        /// 揃え位置。Justify は等間隔（一文字ずつ均等に配置）。
        /// </summary>
        public enum Alignments
        {
            /// <summary>
            /// Values are written as their numbers by Write and feed GetHashCode, so reordering the
            /// members changes what saved data reads back as.
            /// </summary>
            Near,
            Center,
            Far,
            Justify,
        }

        /// <summary>
        /// はみ出した文字列の扱い。AutoSize はフォントサイズを自動調整する。
        /// </summary>
        public enum Trimmings
        {
            /// <summary>
            /// Also stored by number; AutoSize has no GDI counterpart and yields a format that does
            /// not trim.
            /// </summary>
            None,
            Character,
            Word,
            EllipsisCharacter,
            EllipsisWord,
            EllipsisPath,
            AutoSize,
        }

        /// <summary>
        /// These five fields are the whole state; Write, ReadCreate, Equals and GetHashCode must
        /// all cover any field added here.
        /// </summary>
        private Alignments alignment = Alignments.Near;
        private Alignments line_alignment = Alignments.Near;
        private Trimmings trim = Trimmings.None;
        private StringFormatFlags format_flags = 0;
        private bool is_swap_vertical_alignment = false;

        /// <summary>
        /// 横方向の揃え位置
        /// </summary>
        public Alignments Alignment
        {
            get { return alignment; }
            set { alignment = value; }
        }

        /// <summary>
        /// 縦方向の揃え位置
        /// </summary>
        public Alignments LineAlignment
        {
            get { return line_alignment; }
            set { line_alignment = value; }
        }

        /// <summary>
        /// トリミング
        /// </summary>
        public Trimmings Trim
        {
            get { return trim; }
            set { trim = value; }
        }

        /// <summary>
        /// 書式フラグ。Vertically, IsNoClip, IsNoWrap はこのビットを読み書きする。
        /// </summary>
        public StringFormatFlags FormatFlags
        {
            // Setting this replaces every bit, including the three that Vertically, IsNoClip and
            // IsNoWrap show.
            get { return format_flags; }
            set { format_flags = value; }
        }

        /// <summary>
        /// 縦書き（DirectionVertical）
        /// </summary>
        public bool Vertically
        {
            get { return GetFlag(StringFormatFlags.DirectionVertical); }
            set { SetFlag(StringFormatFlags.DirectionVertical, value); }
        }

        /// <summary>
        /// はみ出した部分も描画する（NoClip）
        /// </summary>
        public bool IsNoClip
        {
            get { return GetFlag(StringFormatFlags.NoClip); }
            set { SetFlag(StringFormatFlags.NoClip, value); }
        }

        /// <summary>
        /// 折り返さない（NoWrap）
        /// </summary>
        public bool IsNoWrap
        {
            get { return GetFlag(StringFormatFlags.NoWrap); }
            set { SetFlag(StringFormatFlags.NoWrap, value); }
        }

        /// <summary>
        /// 縦書きの時、Alignment を縦方向・LineAlignment を横方向に入れ替えて StringFormat を作る。
        /// Alignment が常に横、LineAlignment が常に縦の揃えを表すようになる。
        /// </summary>
        public bool IsSwapVerticalAlignment
        {
            get { return is_swap_vertical_alignment; }
            set { is_swap_vertical_alignment = value; }
        }

        private bool GetFlag(StringFormatFlags f)
        {
            // True only if every bit of f is set; for the single-bit flags used here, that means
            // just that bit.
            return (format_flags & f) == f;
        }

        private void SetFlag(StringFormatFlags f, bool on)
        {
            if (on)
            {
                format_flags |= f;
            }
            else
            {
                // ~f clears only f's bits and leaves the rest of format_flags as it was.
                format_flags &= ~f;
            }
        }

        private static StringAlignment ToStringAlignment(Alignments a)
        {
            // Near and any value outside the enum fall to the default Near.
            switch (a)
            {
                case Alignments.Center:
                    return StringAlignment.Center;
                case Alignments.Far:
                    return StringAlignment.Far;
                case Alignments.Justify:
                    // 等間隔は描画側が一文字ずつの枠に分けて描くので、枠の中央に置く。
                    return StringAlignment.Center;
                default:
                    return StringAlignment.Near;
            }
        }

        private static StringTrimming ToStringTrimming(Trimmings t)
        {
            // None, AutoSize and any unknown value all reach the default.
            switch (t)
            {
                case Trimmings.Character:
                    return StringTrimming.Character;
                case Trimmings.Word:
                    return StringTrimming.Word;
                case Trimmings.EllipsisCharacter:
                    return StringTrimming.EllipsisCharacter;
                case Trimmings.EllipsisWord:
                    return StringTrimming.EllipsisWord;
                case Trimmings.EllipsisPath:
                    return StringTrimming.EllipsisPath;
                default:
                    // AutoSize はフォントサイズを調整するので切り詰めない。
                    return StringTrimming.None;
            }
        }

        /// <summary>
        /// StringFormat を作成する。呼び出し側が解放する。
        /// </summary>
        /// <returns>作成された StringFormat</returns>
        public StringFormat CreateGdiObject()
        {
            // The flags are passed as they are, so DirectionVertical, NoClip and NoWrap reach the
            // GDI object directly.
            var sf = new StringFormat(this.FormatFlags);
            var h = ToStringAlignment(this.Alignment);
            var v = ToStringAlignment(this.LineAlignment);
            // Example: with vertical text, swap on, Alignment Far and LineAlignment Near, the
            // result has sf.Alignment Near and sf.LineAlignment Far; with swap off or horizontal
            // text, the values go across unchanged.
            if (this.Vertically && this.IsSwapVerticalAlignment)
            {
                sf.Alignment = v;
                sf.LineAlignment = h;
            }
            else
            {
                sf.Alignment = h;
                sf.LineAlignment = v;
            }
            sf.Trimming = ToStringTrimming(this.Trim);
            return sf;
        }

        /// <summary>
        /// BinaryWriter に書き込む。version, Alignment, LineAlignment, Trim, FormatFlags, IsSwapVerticalAlignment の順。
        /// </summary>
        /// <param name="w">書き込み先</param>
        public void Write(BinaryWriter w)
        {
            int version = 1;
            // The order and version must match ReadCreate; changing the layout needs a new version
            // number there too.
            w.Write(version);
            w.Write((int)alignment);
            w.Write((int)line_alignment);
            w.Write((int)trim);
            w.Write((int)format_flags);
            w.Write(is_swap_vertical_alignment);
        }

        /// <summary>
        /// BinaryReader から作成する。
        /// </summary>
        /// <param name="r">読み込み元</param>
        /// <returns>作成された StringFormatParameter</returns>
        public static StringFormatParameter ReadCreate(BinaryReader r)
        {
            // Any version but 1 throws VerException before any field is read.
            if (r.ReadInt32() != 1)
            {
                throw new VerException(typeof(StringFormatParameter));
            }
            var p = new StringFormatParameter();
            // The numbers are cast back to the enums as written, in Write's order.
            p.alignment = (Alignments)r.ReadInt32();
            p.line_alignment = (Alignments)r.ReadInt32();
            p.trim = (Trimmings)r.ReadInt32();
            p.format_flags = (StringFormatFlags)r.ReadInt32();
            p.is_swap_vertical_alignment = r.ReadBoolean();
            return p;
        }

        /// <summary>
        /// クローンを作成する。
        /// </summary>
        /// <returns>作成されたクローン</returns>
        public object Clone()
        {
            // All fields are value types, so the clone is independent of the original.
            return this.MemberwiseClone();
        }

        /// <summary>
        /// GetHashCode
        /// </summary>
        /// <returns>HashCode</returns>
        public override int GetHashCode()
        {
            // Alignment takes bits 0 to 3, LineAlignment bits 4 to 7, Trim bits 8 to 11 and the
            // swap switch bit 12; Center, Far, Word and swap on give 1 + 32 + 512 + 4096 = 4641.
            int e = (int)alignment | ((int)line_alignment << 4) | ((int)trim << 8)
                | (is_swap_vertical_alignment ? 1 << 12 : 0);
            // The flags are shifted above these bits and mixed in with XOR; flag bits pushed
            // beyond bit 31 are dropped, which only lets more values share a hash, since Equals
            // still compares the full flags.
            return e ^ ((int)format_flags << 13);
        }

        /// <summary>
        /// 同一性を比較する。
        /// </summary>
        /// <param name="obj">比較対象</param>
        /// <returns>True:同じ　False:違う</returns>
        public override bool Equals(object obj)
        {
            var b = obj as StringFormatParameter;
            if (b == null)
            {
                return false;
            }
            // Compares all five fields, the same ones the hash uses, so equal parameters share one
            // pooled StringFormat.
            return this.alignment == b.alignment
                && this.line_alignment == b.line_alignment
                && this.trim == b.trim
                && this.format_flags == b.format_flags
                && this.is_swap_vertical_alignment == b.is_swap_vertical_alignment;
        }
    }
}
