/*
 * Describes a font as values (name, size, unit and four style flags) and builds a GDI+ Font from
 * them on demand. Besides the display name, it caches a matching installed FontFamily and that
 * family's language-0 name in _name0. Assigning Name looks the family up by display name, while
 * version 3 data restores it by the stored language-0 name. Write and ReadCreate use a binary
 * layout governed by the static UseOldFileFormat flag, which every instance shares. ReadCreate
 * accepts versions 1 to 3; Write emits version 3, or the headerless version-1 layout when the flag
 * is set.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.ComponentModel;

namespace WelmeRex.DrawUtil.GdiUtils
{
    /// <summary>
    /// Font Parameters
    /// </summary>
    [Serializable]
    public class FontParameter : IGdiObjectCreator<Font>, ICloneable
    {
        /// <summary>
        /// Use Old Serialize File Foramt
        /// </summary>
        public static bool UseOldFileFormat = false;

        /// <summary>
        /// Null when no installed family matched. CreateGdiObject then builds the Font from name
        /// instead.
        /// </summary>
        private FontFamily _family;
        /// <summary>
        /// The language-0 name of _family, or empty when there is no family. Version 3 stores this
        /// value so the family can be found again on load.
        /// </summary>
        private string  _name0 = string.Empty;
        private string name;
        private float size;
        private GraphicsUnit unit;
        private bool bold;
        private bool italic;
        private bool under_line;
        private bool strike_out;

        /// <summary>
        /// Default Constructor.
        /// This value is same of "Serif" Font.
        /// </summary>
        public FontParameter()
        {
            // Assigned to the field, not through Name, so no family lookup runs. A new instance
            // has a null _family and an empty _name0 until Name, SetAll or SetFontFamily is used.
            name = "ＭＳ 明朝";
            size = 10f;
            unit = GraphicsUnit.Pixel;
            bold = false;
            italic = false;
            under_line = false;
            strike_out = false;
        }

        /// <summary>
        /// デフォルトパラメータ生成。ＭＳ明朝
        /// </summary>
        /// <returns>Created Param</returns>
        public static FontParameter CreateDefaultMSM()
        {
            var param = new FontParameter();
            // Unlike the constructor, this goes through the Name setter, so the family lookup
            // runs. The other assignments repeat the constructor defaults.
            param.Name = "ＭＳ 明朝";
            param.size = 10f;
            param.unit = GraphicsUnit.Pixel;
            param.bold = false;
            param.italic = false;
            param.under_line = false;
            param.strike_out = false;
            return param;
        }
        /// <summary>
        /// デフォルトパラメータ生成。ＭＳ ゴシック
        /// </summary>
        /// <returns>Created Param</returns>
        public static FontParameter CreateDefaultMSG()
        {
            var param = new FontParameter();
            // Same as CreateDefaultMSM except for the font name, which is looked up through the
            // Name setter.
            param.Name = "ＭＳ ゴシック";
            param.size = 10f;
            param.unit = GraphicsUnit.Pixel;
            param.bold = false;
            param.italic = false;
            param.under_line = false;
            param.strike_out = false;
            return param;
        }

        /// <summary>
        /// デフォルトパラメータ生成。ＭＳ Ｐ明朝
        /// </summary>
        /// <returns>Created Param</returns>
        public static FontParameter CreateDefaultMSPM()
        {
            var param = new FontParameter();
            param.Name = "ＭＳ Ｐ明朝";
            param.size = 10f;
            param.unit = GraphicsUnit.Pixel;
            param.bold = false;
            param.italic = false;
            param.under_line = false;
            param.strike_out = false;
            return param;
        }
        
        /// <summary>
        /// デフォルトパラメータ生成。ＭＳ Ｐゴシック
        /// </summary>
        /// <returns>Created Param</returns>
        public static FontParameter CreateDefaultMSPG()
        {
            var param = new FontParameter();
            param.Name = "ＭＳ Ｐゴシック";
            param.size = 10f;
            param.unit = GraphicsUnit.Pixel;
            param.bold = false;
            param.italic = false;
            param.under_line = false;
            param.strike_out = false;
            return param;
        }

        /// <summary>
        /// Font name (例：ＭＳ ゴシック). (Category:フォント)
        /// </summary>
        [Category("フォント")]
        [TypeConverter(typeof(FontNameConverter))]
        [Description("フォント名")]
        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                name = value;
                // The lookup compares FontFamily.Name with ordinal equality. A name differing in
                // case or spacing leaves _family null and _name0 empty, while name still keeps the
                // given text.
                this._family = ConvertToFontFamily(value);
                if (this._family == null)
                {
                    this._name0 = string.Empty;
                }
                else
                {
                    this._name0 = this._family.GetName(0);
                }
            }
        }

        /// <summary>
        /// Font size. (Category:フォント)
        /// </summary>
        [Category("フォント")]
        [Description("サイズ。実数値を指定。")]
        public float Size
        {
            get { return size; }

            // There is no range check here. A size the Font constructor rejects, such as 0 or a
            // negative value, only fails when CreateGdiObject runs.
            set
            {
                size = value;
            }
        }

        /// <summary>
        /// Font measuring unit.
        /// </summary>
        public GraphicsUnit Unit
        {
            get { return unit; }
            set { unit = value; }
        }

        /// <summary>
        /// Font Bold. (Category:フォント)
        /// </summary>
        [Category("フォント")]
        [DefaultValue(false)]
        [Description("太字")]
        public bool Bold
        {
            get
            {
                return bold;
            }

            set
            {
                bold = value;
            }
        }

        /// <summary>
        /// Font Italic. (Category:フォント)
        /// </summary>
        [Category("フォント")]
        [DefaultValue(false)]
        [Description("斜体")]
        public bool Italic
        {
            get
            {
                return italic;
            }

            set
            {
                italic = value;
            }
        }

        /// <summary>
        /// Font Under Line (Category:フォント)
        /// </summary>
        [Category("フォント")]
        [DefaultValue(false)]
        [Description("下線")]
        public bool UnderLine
        {
            get
            {
                return under_line;
            }

            set
            {
                under_line = value;
            }
        }

        /// <summary>
        /// Font StrikeOut (Category:フォント)
        /// </summary>
        [Category("フォント")]
        [DefaultValue(false)]
        [Description("打消し線")]
        public bool StrikeOut
        {
            get
            {
                return strike_out;
            }

            set
            {
                strike_out = value;
            }
        }

        /// <summary>
        /// フォント情報をBinaryWriterに書き込む
        /// </summary>
        /// <param name="w">書き込むBinaryWriter</param>
        public void Write(BinaryWriter w)
        {
            // The version Int32 (3) is written only in the new format, and ReadCreate reads it
            // only under the same flag setting.
            if (!FontParameter.UseOldFileFormat)
            {
                    var new_ver = 3;
                    w.Write(new_ver);
            }
            // Order is name, size as Single, unit as Int32, bold, italic. BinaryWriter prefixes
            // each string with its length and writes each bool as one byte.
            w.Write(name);
            w.Write(size);
            w.Write((int)unit);
            w.Write(bold);
            w.Write(italic);
            // The old format ends after italic, matching ReadCreate's version 1 case, so
            // underline, strikeout and the language-0 name are lost in it.
            if (!FontParameter.UseOldFileFormat)
            {
                w.Write(under_line);
                w.Write(strike_out);
                w.Write(this._name0);
            }
        }

        /// <summary>
        /// Create FontParameter from BinaryReader.
        /// </summary>
        /// <param name="r">Read binary stream</param>
        /// <returns>created FontParameter</returns>
        public static FontParameter ReadCreate(BinaryReader r)
        {
            // The old format has no header, so the stream is read as version 1.
            int ver = 1;
            if (!FontParameter.UseOldFileFormat)
            {
                ver = r.ReadInt32();
            }
            switch (ver)
            {
                // Version 1 carries no underline or strikeout, so both stay false from the
                // constructor.
                case 1:
                    {
                        var nm = r.ReadString();
                        var size = r.ReadSingle();
                        var u = r.ReadInt32();
                        var be = r.ReadBoolean();
                        var it = r.ReadBoolean();

                        var f = new FontParameter();
                        // Going through Name looks the family up by display name, as in version 2.
                        f.Name = nm;
                        f.Size = size;
                        f.Unit = (GraphicsUnit)u;
                        f.Bold = be;
                        f.Italic = it;
                        return f;
                    }
                // Version 2 adds underline and strikeout after italic. Write never produces this
                // version, but it is still read.
                case 2:
                    {
                        var nm = r.ReadString();
                        var size = r.ReadSingle();
                        var u = r.ReadInt32();
                        var be = r.ReadBoolean();
                        var it = r.ReadBoolean();

                        var f = new FontParameter();
                        f.Name = nm;
                        f.Size = size;
                        f.Unit = (GraphicsUnit)u;
                        f.Bold = be;
                        f.Italic = it;
                        f.UnderLine = r.ReadBoolean();
                        f.StrikeOut = r.ReadBoolean();
                        return f;
                    }
                case 3:
                    {
                        var nm = r.ReadString();
                        var size = r.ReadSingle();
                        var u = r.ReadInt32();
                        var be = r.ReadBoolean();
                        var it = r.ReadBoolean();

                        var f = new FontParameter();
                        f.Name = nm;
                        f.Size = size;
                        f.Unit = (GraphicsUnit)u;
                        f.Bold = be;
                        f.Italic = it;
                        f.UnderLine = r.ReadBoolean();
                        f.StrikeOut = r.ReadBoolean();
                        // The stored language-0 name replaces what the Name setter derived, and
                        // the family found by it replaces the one found by display name. If no
                        // installed family has that name, _family becomes null even if Name
                        // matched, yet _name0 keeps the stored text so a later Write saves it
                        // again.
                        f._name0 = r.ReadString();
                        f._family = FontParameter.ConvertToFontFamilyForSerialized(f._name0);
                        return f;
                    }
                default:
                    // Any other version throws after the version Int32 has been consumed.
                    throw new Exception("バージョンの不一致 FontParameter");
            }
        }

        /// <summary>
        /// Set font properties
        /// </summary>
        public void SetAll(string fnm, FontFamily family, float fsize, GraphicsUnit gu, bool b, bool i)
        {
            // This overload clears underline and strikeout.
            SetAll(fnm, family, fsize, gu, b, i, false, false);
        }

        /// <summary>
        /// Set font properties
        /// </summary>
        public void SetAll(string fnm, FontFamily family, float fsize, GraphicsUnit gu, bool b, bool i, bool u, bool s)
        {
            // The name and the family are stored as given, with no lookup, so they may refer to
            // different fonts. CreateGdiObject then uses family whenever it is not null.
            this.name = fnm;
            this._family = family;
            if (family != null)
            {
                this._name0 = family.GetName(0);
            }
            else
            {
                this._name0 = string.Empty;
            }
            this.size = fsize;
            this.unit = gu;
            this.bold = b;
            this.italic = i;
            this.under_line = u;
            this.strike_out = s;
        }

        /// <summary>
        /// Copy properties from FonrParameter
        /// </summary>
        public void SetAll(FontParameter a)
        {
            // Copies a's cached family reference as well. No lookup runs, and both instances share
            // one FontFamily object.
            this.SetAll(a.Name, a._family, a.Size, a.Unit, a.Bold, a.Italic, a.UnderLine, a.StrikeOut);
        }

        /// <summary>
        /// Takes name from the family's display name and refreshes _name0, keeping the three
        /// related fields in step.
        /// </summary>
        public void SetFontFamily(FontFamily ff)
        {
            this.name = ff.Name;
            this._family = ff;
            if (ff != null)
            {
                this._name0 = ff.GetName(0);
            }
            else
            {
                this._name0 = string.Empty;
            }
        }

        /// <summary>
        /// May return null when no installed family matched.
        /// </summary>
        public FontFamily GetFontFamily()
        {
            return this._family;
        }

        /// <summary>
        /// Returns the value Write stores last in version 3. It is empty when no family is cached,
        /// except after a version 3 load, which keeps the stored text.
        /// </summary>
        public string GetSerializeFontName()
        {
            return this._name0;
        }

        private static FontFamily ConvertToFontFamily(string fontName)
        {
            var lst = FontFamily.Families;
            try
            {
                // First throws InvalidOperationException when nothing matches, and the catch
                // returns null for that case.
                return lst.First(fm => { return fm.Name == fontName; });
            }
            catch
            {
                return null;
            }
        }
        private static FontFamily ConvertToFontFamilyForSerialized(string fontName)
        {
            var lst = FontFamily.Families;
            try
            {
                // Same search as ConvertToFontFamily, but against the language-0 name, matching
                // what Write stored as _name0.
                return lst.First(fm => { return fm.GetName(0) == fontName; });
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Create Font object
        /// </summary>
        /// <returns>created Font class</returns>
        public Font CreateGdiObject()
        {
            // FontStyle 初期化
            FontStyle fs = FontStyle.Regular;
            // Each set flag adds its bit, so bold with underline gives Bold | Underline.
            if (this.bold)
                fs |= FontStyle.Bold;
            if (this.italic)
                fs |= FontStyle.Italic;
            if (this.under_line)
                fs |= FontStyle.Underline;
            if (this.strike_out)
                fs |= FontStyle.Strikeout;

            // Font 初期化
            if (_family != null)
            {
                // The cached family takes precedence over name when present.
                return new Font(this._family, 
                            this.size, fs,
                            this.unit);
            }
            else
            {
                // Without a family, the Font constructor resolves name itself.
                return new Font(this.name,
                            this.size, fs,
                            this.unit);
            }
        }

        /// <summary>
        /// クローンを作成する。
        /// </summary>
        /// <returns>作成されたクローン</returns>
        public object Clone()
        {
            // Copies fields directly, so no lookup runs, and the clone shares the same FontFamily
            // object as this instance.
            var p = new FontParameter();
            p.name = String.Copy(this.name);
            p._family = this._family;
            p.size = this.size;
            p.unit = this.unit;
            p.bold = this.bold;
            p.italic = this.italic;
            p.under_line = this.under_line;
            p.strike_out = this.strike_out;
            p._name0 = this._name0;
            return p;
        }

        /// <summary>
        /// GetHashCode
        /// </summary>
        /// <returns>HashCode</returns>
        public override int GetHashCode()
        {
            // Bold, italic, underline and strikeout take bits 0 to 3, and the unit is shifted
            // above them. For example, bold and underline with Pixel (2) give 1 | 4 | 2 << 4 = 37,
            // which is then XORed with the hashes of name and size. _name0 is left out, and equal
            // instances still hash alike because Equals compares more fields, not fewer.
            var b = this.bold ? 1 : 0;
            var i = (this.italic ? 1 : 0) << 1;
            var u = (this.under_line ? 1 : 0) << 2;
            var st = (this.strike_out ? 1 : 0) << 3;
            var un = (int)this.unit << 4;
            var bis = b | i | u | st | un;
            return this.name.GetHashCode() ^ this.size.GetHashCode() ^ bis;
        }

        /// <summary>
        /// 同一性を比較する。
        /// </summary>
        /// <param name="obj">比較対象</param>
        /// <returns>True:同じ　False:違う</returns>
        public override bool Equals(object obj)
        {
            // Compares every stored value except the family object. Names and _name0 use ordinal
            // string equality, and size uses float Equals, which also treats two NaN sizes as
            // equal.
            if (obj is FontParameter)
            {
                var b = (FontParameter)obj;
                if (this.bold == b.bold)
                {
                    if (this.italic == b.italic)
                    {
                        if (this.under_line == b.under_line)
                        {
                            if (this.strike_out == b.strike_out)
                            {
                                if (this.unit == b.unit)
                                {
                                    if (this.name.Equals(b.name))
                                    {
                                        if (this._name0.Equals(b._name0))
                                        {
                                            if (this.size.Equals(b.size))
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
            }
            return false;
        }
        
    }
}
