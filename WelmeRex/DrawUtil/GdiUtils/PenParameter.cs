/*
 * Describes a GDI+ pen as values (dash style, width, color, start, end and dash caps, and
 * alignment) and builds a Pen from them on each CreateGdiObject call. Write and ReadCreate store
 * the seven values in a fixed binary order. A leading version Int32 is added only when the static
 * UseOldFileFormat flag, shared by every instance, is false, so both sides must use the same flag
 * setting. Equals compares all seven values, and GetHashCode packs the enums into bit ranges and
 * adds the width in hundredths.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.ComponentModel;

namespace WelmeRex.DrawUtil.GdiUtils
{
    /// <summary>
    /// ペンパラメータ。シリアライズ可能。デフォルト値：ブラック、実線、太さ１、両端直角
    /// </summary>
    [Serializable]
    public class PenParameter : IGdiObjectCreator<Pen>, ICloneable
    {
        /// <summary>
        /// Use Old Serialize File Foramt
        /// </summary>
        public static bool UseOldFileFormat = false;

        /// <summary>
        /// All seven fields are value types, set only through the constructors, properties or
        /// SetAll, with no range checks.
        /// </summary>
        private DashStyle style;
        private float width;
        private Color col;
        private LineCap start_cap;
        private LineCap end_cap;
        private DashCap dash_cap;
        private PenAlignment alignment;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="s">線のスタイル</param>
        /// <param name="w">幅</param>
        /// <param name="c">色</param>
        /// <param name="s_cap">始点キャップ</param>
        /// <param name="e_cap">終点キャップ</param>
        /// <param name="d_cap">破線・点線のキャップ。</param>
        /// <param name="al">線描画の基準</param>
        public PenParameter(DashStyle s, float w, Color c, LineCap s_cap, LineCap e_cap, DashCap d_cap, PenAlignment al)
        {
            // Values are stored as given, with no validation.
            this.style = s;
            this.width = w;
            this.col = c;
            this.start_cap = s_cap;
            this.end_cap = e_cap;
            this.dash_cap = d_cap;
            this.alignment = al;
        }

        /// <summary>
        /// デフォルトの初期化。
        /// 線のスタイル：実線、幅：１、色：ブラック、キャップスタイル：両端（始点・終点）フラット。
        /// </summary>
        public PenParameter()
            : this(DashStyle.Solid, 1f, Color.FromArgb(255, 0, 0, 0), LineCap.Flat, LineCap.Flat, DashCap.Flat, PenAlignment.Center)
        {
        }

        /// <summary>
        /// 閉じられた曲線および多角形の描画方法を決定する（Category:ペン）
        /// </summary>
        [Category("ペン")]
        [DefaultValue(PenAlignment.Center)]
        [Description("閉じられた曲線および多角形の描画方法を決定する。Center はペンの幅が曲線または多角形のアウトラインの中心に設定されるよう指定する。Inset は、ペンの幅が曲線または多角形のアウトラインの内側に設定されるよう指定する。それら以外は、Center と同様。")]
        public PenAlignment Alignment
        {
            get { return alignment; }
            set { alignment = value; }
        }

        /// <summary>
        /// 線の色（Category:ペン）
        /// </summary>
        [Category("ペン")]
        [Description("線の色。")]
        public Color Color
        {
            get { return col; }
            set { col = value; }
        }

        /// <summary>
        /// 描画される線のスタイル（Category:ペン）
        /// </summary>
        [Category("ペン")]
        [DefaultValue(DashStyle.Solid)]
        [Description("描画される線のスタイル。Solid 実線、Dot 点線、Dash 破線、DashDot 一点鎖線、DashDotDot 二点鎖線。")]
        public DashStyle Style
        {
            get { return style; }
            set { style = value; }
        }

        /// <summary>
        /// 描画する破線・点線で使用するキャップスタイル（Category:ペン）
        /// </summary>
        [Category("ペン")]
        [DefaultValue(DashCap.Flat)]
        [Description("描画する破線・点線で使用するキャップスタイル。Flat 直角、Round 丸、Triangle 三角形。Alignment プロパティが Inset に設定されている場合は Triangle に設定しないでください。")]
        public DashCap DashCap
        {
            get { return dash_cap; }
            set { dash_cap = value; }
        }

        /// <summary>
        /// 線の始点のキャップスタイル（Category:ペン）
        /// </summary>
        [Category("ペン")]
        [DefaultValue(LineCap.Flat)]
        [Description("線の始点のキャップスタイル。ArrowAnchor 矢印形のアンカ キャップ、DiamondAnchor 菱形のアンカ キャップ、Flat 平坦なライン キャップ、NoAnchor アンカなし、Round 丸いライン キャップ、RoundAnchor 丸いアンカ キャップ、Square 四角形のライン キャップ、SquareAnchor 四角形のアンカ ライン キャップ、Triangle 三角形のライン キャップ。")]
        public LineCap StartCap
        {
            get { return start_cap; }
            set { start_cap = value; }
        }

        /// <summary>
        /// 線の終点のキャップスタイル（Category:ペン）
        /// </summary>
        [Category("ペン")]
        [DefaultValue(LineCap.Flat)]
        [Description("線の終点のキャップスタイル。ArrowAnchor 矢印形のアンカ キャップ、DiamondAnchor 菱形のアンカ キャップ、Flat 平坦なライン キャップ、NoAnchor アンカなし、Round 丸いライン キャップ、RoundAnchor 丸いアンカ キャップ、Square 四角形のライン キャップ、SquareAnchor 四角形のアンカ ライン キャップ、Triangle 三角形のライン キャップ。")]
        public LineCap EndCap
        {
            get { return end_cap; }
            set { end_cap = value; }
        }

        /// <summary>
        /// 線幅（Category:ペン）
        /// </summary>
        [Category("ペン")]
        [DefaultValue(1)]
        [Description("線幅。")]
        public float Width
        {
            get { return width; }
            set { width = value; }
        }

        /// <summary>
        /// Create Default Pen Attribute
        /// </summary>
        /// <returns>Created Default Pen Attribute</returns>
        public static PenParameter CreateDefaultPenAttribute()
        {
            // These assignments repeat the parameterless constructor's defaults.
            var pen = new PenParameter();
            pen.Alignment = PenAlignment.Center;
            pen.Color = Color.FromArgb(255, 0, 0, 0);
            pen.Style = DashStyle.Solid;
            pen.DashCap = DashCap.Flat;
            pen.StartCap = LineCap.Flat;
            pen.EndCap = LineCap.Flat;
            pen.Width = 1f;
            return pen;
        }

        /// <summary>
        /// Pen properties is Wrote to the BinaryWriter
        /// </summary>
        /// <param name="w">write binary stream</param>
        public void Write(BinaryWriter w) 
        {
            // The version Int32 (always 1) is written only in the new format. ReadCreate reads it
            // under the same flag, so a mismatch shifts every field by four bytes.
            if (!UseOldFileFormat)
            {
                var version = 1;
                w.Write(version);
            }
            // Order is style, width as Single, color as ARGB Int32, start cap, end cap, dash cap,
            // alignment. Seven 4-byte values make 28 bytes, or 32 with the version.
            w.Write((int)style);
            w.Write(width);
            // ToArgb drops the color's name, so a named color reloads as an unnamed one, which
            // Equals treats as different.
            w.Write(col.ToArgb());
            w.Write((int)start_cap);
            w.Write((int)end_cap);
            w.Write((int)dash_cap);
            w.Write((int)alignment);
        }

        /// <summary>
        /// Create PenParameter from BinaryReader.
        /// </summary>
        /// <param name="r">Read binary stream</param>
        /// <returns>created PenParameter</returns>
        public static PenParameter ReadCreate(BinaryReader r)
        {
            if (!UseOldFileFormat)
            {
                // Only version 1 is accepted. Any other value throws after the version has been
                // consumed.
                if (r.ReadInt32() != 1)
                {
                    throw new Exception("バージョンの不一致 PenParameter");
                }
            }
            // Reads in exactly the order Write uses. A short stream makes the BinaryReader throw
            // EndOfStreamException.
            var st = r.ReadInt32();
            var w = r.ReadSingle();
            var c = r.ReadInt32();
            var s = r.ReadInt32();
            var e = r.ReadInt32();
            var l = r.ReadInt32();
            var al = r.ReadInt32();
            // The enum casts are unchecked, so unknown values pass through to the new instance and
            // only matter when a Pen is built.
            return new PenParameter((DashStyle)st, w, Color.FromArgb(c),
                                    (LineCap)s, (LineCap)e,
                                    (DashCap)l, (PenAlignment)al);
        }

        /// <summary>
        /// 全プロパティを設定する。
        /// </summary>
        /// <param name="s">スタイル</param>
        /// <param name="w">線幅</param>
        /// <param name="c">色</param>
        /// <param name="s_cap">始点キャップ</param>
        /// <param name="e_cap">終点キャップ</param>
        /// <param name="d_cap">線のキャップ指定</param>
        /// <param name="al">アライメント指定</param>
        public void SetAll(DashStyle s, float w, Color c, LineCap s_cap, LineCap e_cap, DashCap d_cap, PenAlignment al)
        {
            // Assigns all seven fields at once with no checks, the same as calling each setter.
            this.style = s;
            this.width = w;
            this.col = c;
            this.start_cap = s_cap;
            this.end_cap = e_cap;
            this.dash_cap = d_cap;
            this.alignment = al;
        }

        /// <summary>
        /// Copy properties from PenParameter
        /// </summary>
        public void SetAll(PenParameter a)
        {
            // Copies the seven values out of a, so later changes to a do not affect this instance.
            this.SetAll(a.Style, a.Width, a.Color, a.StartCap, a.EndCap, a.DashCap, a.Alignment);
        }

        public Pen CreateGdiObject()
        {
            // The Pen(Color) constructor gives a width of 1. Every stored value, width included,
            // is then copied onto the pen, and the caller must dispose the returned Pen.
            var p = new Pen(this.Color);
            p.Alignment = this.Alignment;
            p.Color = this.Color;
            p.DashStyle = this.Style;
            p.DashCap = this.DashCap;
            p.StartCap = this.StartCap;
            p.EndCap = this.EndCap;
            p.Width = this.Width;
            return p;
        }

        /// <summary>
        ///  クローンを作成する。
        /// </summary>
        /// <returns>作成されたクローン</returns>
        public object Clone()
        {
            // All fields are value types, so the clone is independent and Equals this instance.
            var p = new PenParameter();
            p.Alignment = this.Alignment;
            p.Color = this.Color;
            p.Style = this.Style;
            p.DashCap = this.DashCap;
            p.StartCap = this.StartCap;
            p.EndCap = this.EndCap;
            p.Width = this.Width;
            return p;
        }

        /// <summary>
        /// GetHashCode
        /// </summary>
        /// <returns>HashCode</returns>
        public override int GetHashCode()
        {
            // Alignment occupies bits 0 to 3, style 4 to 7, dash cap 8 to 11, start cap 12 to 15
            // and end cap from 16. Larger enum values spill into the next range, which only
            // affects how well hashes spread.
            var alig = this.Alignment;
            var st = (int)this.Style << 4;
            var dk = (int)this.DashCap << 8;
            var sc = (int)this.StartCap << 12;
            var ec = (int)this.EndCap << 16;
            var isv = (int)alig | st | dk | sc | ec;
            // The width is taken in hundredths and truncated: 1.5 gives 150 and 0.004 gives 0.
            // Values that are not positive, or that reach 2e9, give 0; NaN fails both tests and
            // also gives 0. This keeps the int cast in range.
            var wc = this.Width * 100f;
            var iwc = 0;
            if ((wc < 2e9f) && (wc > 0f))
            {
                iwc = (int)wc;
            }
            // With the defaults, every enum is 0 and a width of 1 gives 100, so the hash is the
            // color's hash XOR 100.
            return this.Color.GetHashCode() ^ isv ^ iwc;
        }

        /// <summary>
        /// 同一性を比較する。
        /// </summary>
        /// <param name="obj">比較対象</param>
        /// <returns>True:同じ　False:違う</returns>
        public override bool Equals(object obj)
        {
            // A null or other type returns false. Width uses float ==, so a NaN width never equals
            // anything, not even its own clone.
            if (obj is PenParameter)
            {
                var b = (PenParameter)obj;
                if (this.Alignment == b.Alignment)
                {
                    if (this.Color == b.Color)
                    {
                        if (this.Style == b.Style)
                        {
                            if (this.DashCap == b.DashCap)
                            {
                                if (this.StartCap == b.StartCap)
                                {
                                    if (this.EndCap == b.EndCap)
                                    {
                                        if (this.Width == b.Width)
                                        {
                                            return true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }
    }
}
