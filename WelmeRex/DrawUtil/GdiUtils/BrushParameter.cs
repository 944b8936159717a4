/*
 * Describes a GDI+ brush as plain values: a kind (solid or hatch), a fore color, a back color and
 * a hatch style. CreateGdiObject turns these into a new SolidBrush or HatchBrush on each call.
 * Write and ReadCreate store the same four values as Int32s in a fixed order. Both consult the
 * static UseOldFileFormat flag, which every instance shares, so a stream must be read with the
 * flag set as it was when written.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.IO;
using System.ComponentModel;

namespace WelmeRex.DrawUtil.GdiUtils
{
    /// <summary>
    /// Brush Parameters
    /// </summary>
    [Serializable]
    public class BrushParameter : IGdiObjectCreator<Brush>, ICloneable
    {
        /// <summary>
        /// Use Old Serialize File Foramt
        /// </summary>
        public static bool UseOldFileFormat = false;

        /// <summary>
        /// Kinds of brush
        /// </summary>
        public enum BrushKind { Solid, Hatch };

        /// <summary>
        /// Decides which brush CreateGdiObject builds. The other three fields are kept even when
        /// they do not apply, so switching Kind back restores the earlier look.
        /// </summary>
        private BrushKind brush_kind;
        private Color fore_col;
        private Color back_col;
        private HatchStyle hatch_style;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public BrushParameter()
        {
            brush_kind = BrushKind.Solid;
            fore_col = Color.FromArgb(255, 0, 0, 0);
            back_col = Color.FromArgb(255, 255, 255, 255);
            hatch_style = HatchStyle.BackwardDiagonal;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="col">solid brush color</param>
        public BrushParameter(Color col)
        {
            brush_kind = BrushKind.Solid;
            fore_col = col;
            // Only the foreground comes from the argument. The back color and hatch style get the
            // parameterless defaults, so setting Kind to Hatch later draws over white.
            back_col = Color.FromArgb(255, 255, 255, 255);
            hatch_style = HatchStyle.BackwardDiagonal;
        }

        /// <summary>
        /// Kind of Brush property (Category:ブラシ)
        /// </summary>
        [Category("ブラシ")]
        [DefaultValue(BrushKind.Solid)]
        [Description("ソリッドブラシかハッチブラシかを指定する。")]
        public BrushKind Kind
        {
            get { return brush_kind; }
            set { brush_kind = value; }
        }

        /// <summary>
        /// Solid Brush Color or Hatch fore color (Category:ブラシ)
        /// </summary>
        [Category("ブラシ")]
        [Description("色、ソリッドブラシの場合は前景色。")]
        public Color ForeColor
        {
            get { return fore_col; }
            set { fore_col = value; }
        }

        /// <summary>
        /// Hatch Brush Background Color (Category:ブラシ)
        /// </summary>
        [Category("ブラシ")]
        [Description("ハッチブラシの背景色。")]
        public Color BackColor
        {
            get { return back_col; }
            set { back_col = value; }
        }

        /// <summary>
        /// HatchStyle (Category:ブラシ)
        /// </summary>
        [Category("ブラシ")]
        [Description("ハッチスタイル。")]
        public HatchStyle HatchStyle
        {
            get { return hatch_style; }
            set { hatch_style = value; }
        }

        /// <summary>
        /// Create Solid Brush class
        /// </summary>
        /// <returns>created SolidBrush class</returns>
        protected SolidBrush CreateSolidBrush()
        {
            return new SolidBrush(this.ForeColor);
        }

        /// <summary>
        /// Create Hatch Brush class
        /// </summary>
        /// <returns>created HatchBrush class</returns>
        protected HatchBrush CreateHatchBrush()
        {
            // A hatch brush draws the pattern lines in ForeColor and fills the gaps with
            // BackColor.
            return new HatchBrush(this.HatchStyle, this.ForeColor, this.BackColor);
        }

        /// <summary> 
        /// Create Default Brush Attribute
        /// </summary>
        /// <returns>Created Default Brush Attribute</returns>
        public static BrushParameter CreateDefaultBrushAttribute()
        {
            var brs = new BrushParameter();
            brs.Kind = BrushKind.Solid;
            brs.ForeColor = Color.FromArgb(255, 0, 0, 0);
            brs.BackColor = Color.FromArgb(255, 255, 255, 255);
            brs.HatchStyle = HatchStyle.BackwardDiagonal;
            return brs;
        }

        /// <summary>
        /// Brush properties is Wrote to the BinaryWriter
        /// </summary>
        /// <param name="w">write binary stream</param>
        public void Write(BinaryWriter w)
        {
            // The leading version Int32 (always 1) is written only in the new format. ReadCreate
            // expects or skips it by the same flag, so a mismatch makes the reader treat a field
            // as the version, or the version as the kind.
            if (!UseOldFileFormat)
            {
                var version = 1;
                w.Write(version);
            }
            // Field order is kind, fore ARGB, back ARGB, hatch style, each a 4-byte Int32. A
            // record is therefore 16 bytes, or 20 with the version.
            w.Write((int)brush_kind);
            // ToArgb keeps only the alpha, red, green and blue bytes, so a named color comes back
            // from ReadCreate as an unnamed one.
            w.Write(fore_col.ToArgb());
            w.Write(back_col.ToArgb());
            w.Write((int)hatch_style);
        }

        /// <summary>
        /// Create BrushParameter from BinaryReader.
        /// </summary>
        /// <param name="r">Read binary stream</param>
        /// <returns>created BrushParameter</returns>
        public static BrushParameter ReadCreate(BinaryReader r)
        {
            if (!UseOldFileFormat)
            {
                // Only version 1 is accepted. Any other value throws, leaving the reader just past
                // the version field.
                if (r.ReadInt32() != 1)
                {
                    throw new Exception("バージョンの不一致 BrushParameter");
                }
            }
            var bk = r.ReadInt32();
            var fcol = Color.FromArgb(r.ReadInt32());
            var bcol = Color.FromArgb(r.ReadInt32());
            var hatch = r.ReadInt32();
            var b = new BrushParameter();
            // The casts do not check range. An unknown kind value is stored as is and later builds
            // a solid brush through the default branch of CreateGdiObject.
            b.Kind = (BrushKind)bk;
            b.ForeColor = fcol;
            b.BackColor = bcol;
            b.HatchStyle = (HatchStyle)hatch;
            return b;
        }

        /// <summary>
        /// Set brush properties
        /// </summary>
        public void SetAll(BrushKind bk, Color fcol, Color bcol, HatchStyle s)
        {
            this.brush_kind = bk;
            this.fore_col = fcol;
            this.back_col = bcol;
            this.hatch_style = s;
        }

        /// <summary>
        /// Copy properties from BrushParameter
        /// </summary>
        public void SetAll(BrushParameter a)
        {
            // Copies the four values out of a. Every field is a value type, so later changes to a
            // do not reach this instance.
            this.SetAll(a.Kind, a.ForeColor, a.BackColor, a.HatchStyle);
        }

        /// <summary>
        /// クローンを作成する。
        /// </summary>
        /// <returns>作成されたクローン</returns>
        public object Clone()
        {
            // All four fields are value types, so the clone shares nothing with this instance and
            // Equals it.
            var p = new BrushParameter();
            p.Kind = this.Kind;
            p.ForeColor = this.ForeColor;
            p.BackColor = this.BackColor;
            p.HatchStyle = this.HatchStyle;
            return p;
        }

        /// <summary>
        /// GetHashCode
        /// </summary>
        /// <returns>HashCode</returns>
        public override int GetHashCode()
        {
            // Kind fills the low bits and the hatch style is shifted left by 4 above it; then both
            // color hashes are XORed in. For example, Hatch (1) with a hatch style of value 3
            // gives 3 << 4 = 48, and 48 | 1 = 49.
            var k = this.Kind;
            var hs = (int)this.HatchStyle << 4;
            var k_hs = (int)k | hs;
            return this.ForeColor.GetHashCode() ^ this.BackColor.GetHashCode() ^ k_hs;
        }

        /// <summary>
        /// 同一性を比較する。
        /// </summary>
        /// <param name="obj">比較対象</param>
        /// <returns>True:同じ　False:違う</returns>
        public override bool Equals(object obj)
        {
            // A null or a different type returns false. Colors compare with Color equality, which
            // also checks whether a color is named, so Color.Black and FromArgb(255, 0, 0, 0) are
            // not equal here.
            if (obj is BrushParameter)
            {
                var b = (BrushParameter)obj;
                if (this.Kind == b.Kind)
                {
                    if (this.ForeColor == b.ForeColor)
                    {
                        if (this.BackColor == b.BackColor)
                        {
                            if (this.HatchStyle == b.HatchStyle)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// オブジェクト作成
        /// </summary>
        public Brush CreateGdiObject()
        {
            // The default label sits with Solid, so every Kind other than Hatch yields a
            // SolidBrush. Each call creates a new brush that the caller must dispose.
            switch (this.Kind)
            {
                default:
                case BrushKind.Solid:
                    return CreateSolidBrush();
                case BrushKind.Hatch:
                    return CreateHatchBrush();
            }
        }
    }
}
