/*
 * Holds the text a shape shows, together with the font, brush, string format, margin, optional
 * enclosing frame and outline pen used to draw it, and supports cloning, value equality and
 * versioned binary storage. Write always emits version 2. Read accepts version 1 or 2, and version
 * 1 has the same fields minus the outline flag and pen, which are then filled with defaults.
 * CopyMember does the field-by-field copy that Clone relies on. The default constructor leaves the
 * parameter objects null, and Write and CopyMember use the font, brush, format and pen without
 * checks, so these must be set first, as CreateDefault and Read do.
 */
namespace WelmeRex.ShapeLib.VEShapes
{
    using System;
    using System.IO;
    using System.Drawing;
    using System.Drawing.Printing;
    using DrawUtil.GdiUtils;
    using StdLib.ExIOs;
    using StdLib.BaseUtil;

    /// <summary>
    /// テキストパラメータ
    /// </summary>
    public class VETextParameter : ICloneable, ICopyMember
    {
        /// <summary>
        /// The behavior is stored as its int value, so reordering these members changes how saved
        /// streams are read.
        /// </summary>
        public enum TextBehaviors
        {
            Editable,
            Label,  //エディタでは編集は出来ない
            Dynamic
        }

        /// <summary>
        /// Starts empty, and the DispText setter keeps it from ever becoming null.
        /// </summary>
        protected String disp_text = "";

        /// <summary>
        /// 初期化されていない状態で作成
        /// </summary>
        public VETextParameter()
        {
        }

        /// <summary>
        /// 文字列指定して初期化
        /// </summary>
        public VETextParameter(String txt)
        {
            this.DispText = txt;
            // Editable is also the enum's zero value; the parameter objects stay null with this
            // constructor.
            this.TextBehavior = TextBehaviors.Editable;
        }

        /// <summary>
        /// Produces a writable default: the text TEXT, a font from FontParameter.CreateDefaultMSM
        /// sized 500 in pixel units, a default brush, a format with IsSwapVerticalAlignment set,
        /// zero margins, no enclosure, and the outline off with a default pen.
        /// </summary>
        public static VETextParameter CreateDefault()
        {
            VETextParameter txt_param = new VETextParameter()
            {
                DispText = "TEXT",
            };

            FontParameter gdi_font_param = FontParameter.CreateDefaultMSM();
            gdi_font_param.Size = 500;
            gdi_font_param.Unit = GraphicsUnit.Pixel;
            txt_param.GdiFontParam = gdi_font_param;

            BrushParameter gdi_font_brush_param = new BrushParameter();
            txt_param.GdiFontBrushParam = gdi_font_brush_param;

            StringFormatParameter txt_fmt = new StringFormatParameter();
            txt_fmt.IsSwapVerticalAlignment = true;
            txt_param.TextFormat = txt_fmt;

            txt_param.Margin = new Margins(0, 0, 0, 0);

            txt_param.IsOutline = false;

            PenParameter gdi_font_pen_param = new PenParameter();
            txt_param.GdiPenParam = gdi_font_pen_param;

            return txt_param;
        }

        /// <summary>
        /// 表示用テキスト
        /// </summary>
        public String DispText
        {
            get { return this.disp_text; }
            set
            {
                // null is stored as an empty string, so DispText never returns null; any other
                // value is kept as a new instance made by String.Copy.
                if (value == null)
                {
                    this.disp_text = "";
                }
                else
                {
                    this.disp_text = String.Copy(value);
                }
            }
        }

        /// <summary>
        /// テキストの挙動
        /// </summary>
        public TextBehaviors TextBehavior
        {
            get;
            set;
        }

        /// <summary>
        /// 文字フォントパラメータリソース
        /// </summary>
        public FontParameter GdiFontParam
        {
            get;
            set;
        }

        /// <summary>
        /// 文字描画ブラシパラメータリソース
        /// </summary>
        public BrushParameter GdiFontBrushParam
        {
            get;
            set;
        }

        /// <summary>
        /// 文字描画パラメータリソース
        /// </summary>
        public StringFormatParameter TextFormat
        {
            get;
            set;
        }

        /// <summary>
        /// テキスト矩形内での表示余白指定
        /// (null:余白指定しない)
        /// </summary>
        public Margins Margin
        {
            get;
            set;
        }

        /// <summary>
        /// 囲いオブジェクト（null はオブジェクトなし）
        /// </summary>
        public VETpEnclose Enclose
        {
            get;
            set;
        }

        /// <summary>
        /// テキストのアウトライン表示
        /// </summary>
        public bool IsOutline
        {
            get;
            set;
        }

        /// <summary>
        /// アウトライン用ペンパラメータリソース
        /// </summary>
        public PenParameter GdiPenParam
        {
            get;
            set;
        }

        /// <summary>
        /// 縦書きの判定
        /// </summary>
        public bool IsTextVertical
        {
            get
            {
                // With no format there is no vertical flag to test, so the text counts as
                // horizontal.
                if (this.TextFormat == null)
                {
                    return false;
                }
                // Only the DirectionVertical bit is tested; the other format flags do not affect
                // the result.
                return ((this.TextFormat.FormatFlags & StringFormatFlags.DirectionVertical)
                            == StringFormatFlags.DirectionVertical);
            }
        }

        public virtual void Write(BinaryWriter w)
        {
            // After the version come the text, behavior, font, brush and format; then a presence
            // flag plus left, right, top and bottom margins; then a presence flag plus the
            // enclosure; then the outline flag and the pen. ReadVer1 and ReadVer2 read them back
            // in the same order.
            Int32 ver = 2;
            w.Write(ver);

            NullSerialize.Write(w, this.DispText);

            w.Write((Int32)this.TextBehavior);

            this.GdiFontParam.Write(w);
            this.GdiFontBrushParam.Write(w);
            this.TextFormat.Write(w);

            if (this.Margin != null)
            {
                w.Write(true);
                w.Write(this.Margin.Left);
                w.Write(this.Margin.Right);
                w.Write(this.Margin.Top);
                w.Write(this.Margin.Bottom);
            }
            else
            {
                w.Write(false);
            }

            if (this.Enclose != null)
            {
                w.Write(true);
                this.Enclose.Write(w);
            }
            else
            {
                w.Write(false);
            }

            // These two fields are what version 2 adds to version 1.
            w.Write(this.IsOutline);
            this.GdiPenParam.Write(w);
        }

        public virtual void Read(BinaryReader r)
        {
            Int32 iv = r.ReadInt32();
            switch (iv)
            {
                // Version 1 streams hold no outline data, so the outline is turned off and a
                // default pen is supplied, which leaves the object writable as version 2.
                case 1:
                    this.ReadVer1(r);
                    this.IsOutline = false;
                    this.GdiPenParam = new PenParameter();
                    break;
                case 2:
                    this.ReadVer2(r);
                    break;
                default:
                    throw new VerException(typeof(VETextParameter));
            }
        }

        public virtual void ReadVer1(BinaryReader r)
        {
            this.DispText = NullSerialize.ReadString(r);

            Int32 tb = r.ReadInt32();
            this.TextBehavior = (TextBehaviors)tb;

            this.GdiFontParam = FontParameter.ReadCreate(r);
            this.GdiFontBrushParam = BrushParameter.ReadCreate(r);
            this.TextFormat = StringFormatParameter.ReadCreate(r);

            Boolean re_margin = r.ReadBoolean();
            if (re_margin == true)
            {
                Int32 ml = r.ReadInt32();
                Int32 mr = r.ReadInt32();
                Int32 mt = r.ReadInt32();
                Int32 mb = r.ReadInt32();
                // Margins takes left, right, top and bottom, the same order in which Write stores
                // them.
                this.Margin = new Margins(ml, mr, mt, mb);
            }
            else
            {
                this.Margin = null;
            }

            Boolean re_enc = r.ReadBoolean();
            if (re_enc == true)
            {
                this.Enclose = VETpEnclose.ReadCreate(r);
            }
            else
            {
                this.Enclose = null;
            }
        }
        public virtual void ReadVer2(BinaryReader r)
        {
            // Version 2 is version 1 followed by the outline flag and the pen, so the shared part
            // is read by ReadVer1.
            this.ReadVer1(r);

            this.IsOutline = r.ReadBoolean();
            this.GdiPenParam = PenParameter.ReadCreate(r);
        }

        /// <summary>
        /// Builds an empty instance and fills it through the virtual Read, which accepts either
        /// version.
        /// </summary>
        public static VETextParameter ReadCreate(BinaryReader r)
        {
            VETextParameter v = new VETextParameter();
            v.Read(r);
            return v;
        }

        /// <summary>
        /// Returns false and changes nothing when src is not a VETextParameter. Otherwise the text
        /// goes through the DispText setter, and each parameter object is taken as the result of
        /// its Clone(); Margin and Enclose are cloned only when present and set to null otherwise.
        /// </summary>
        public virtual bool CopyMember(Object src)
        {
            if ((src is VETextParameter) == false)
            {
                return false;
            }
            VETextParameter sot = (VETextParameter)src;

            this.DispText = sot.DispText;

            this.TextBehavior = sot.TextBehavior;

            this.GdiFontParam = (FontParameter)sot.GdiFontParam.Clone();
            this.GdiFontBrushParam = (BrushParameter)sot.GdiFontBrushParam.Clone();
            this.TextFormat = (StringFormatParameter)sot.TextFormat.Clone();

            if (sot.Margin != null)
            {
                this.Margin = (Margins)sot.Margin.Clone();
            }
            else
            {
                this.Margin = null;
            }

            if (sot.Enclose != null)
            {
                this.Enclose = (VETpEnclose)sot.Enclose.Clone();
            }
            else
            {
                this.Enclose = null;
            }

            this.IsOutline = sot.IsOutline;
            this.GdiPenParam = (PenParameter)sot.GdiPenParam.Clone();

            return true;
        }

        public virtual Object Clone()
        {
            VETextParameter clne = new VETextParameter();
            clne.CopyMember(this);
            return clne;
        }

        /// <summary>
        /// Only DispText feeds the hash; objects that are equal have equal text, so this stays
        /// consistent with Equals, while texts with different styling may still collide.
        /// </summary>
        public override Int32 GetHashCode()
        {
            if (this.DispText == null)
            {
                return 0;
            }
            return this.DispText.GetHashCode();
        }

        /// <summary>
        /// Exact runtime types must match, so a subclass instance never equals a base
        /// VETextParameter, even when all fields agree.
        /// </summary>
        public override Boolean Equals(Object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (Object.ReferenceEquals(obj, this))
            {
                return true;
            }
            if (this.GetType() != obj.GetType())
            {
                return false;
            }
            return this.equals_impl(obj);
        }

        /// <summary>
        /// Compares every stored field with Object.Equals, so a pair of nulls counts as equal and
        /// each parameter type's own Equals decides the rest.
        /// </summary>
        protected virtual Boolean equals_impl(Object obj)
        {
            if (obj is VETextParameter == false)
            {
                return false;
            }
            VETextParameter tod = (VETextParameter)obj;

            if (Object.Equals(this.DispText, tod.DispText) == false)
            {
                return false;
            }

            if ((this.TextBehavior == tod.TextBehavior) == false)
            {
                return false;
            }

            if (Object.Equals(this.GdiFontParam, tod.GdiFontParam) == false)
            {
                return false;
            }
            if (Object.Equals(this.GdiFontBrushParam, tod.GdiFontBrushParam) == false)
            {
                return false;
            }
            if (Object.Equals(this.TextFormat, tod.TextFormat) == false)
            {
                return false;
            }
            if (Object.Equals(this.Margin, tod.Margin) == false)
            {
                return false;
            }
            if (Object.Equals(this.Enclose, tod.Enclose) == false)
            {
                return false;
            }
            if ((this.IsOutline == tod.IsOutline) == false)
            {
                return false;
            }
            if (Object.Equals(this.GdiPenParam, tod.GdiPenParam) == false)
            {
                return false;
            }
            return true;
        }
    }
}
