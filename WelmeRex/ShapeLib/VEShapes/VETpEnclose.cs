/*
 * Describes an optional frame drawn around text: a kind plus pen, brush and fill parameters, with
 * versioned binary storage, cloning and value equality. VETextParameter writes it after a presence
 * flag and reads it back through ReadCreate. The default constructor sets only the kind to Nothing
 * and leaves the three parameter objects null. Write and CopyMember use those objects without
 * checks, so CreateNothing or Read should fill them first.
 */
namespace WelmeRex.ShapeLib.VEShapes
{
    using System;
    using System.IO;
    using DrawUtil.GdiUtils;
    using DrawUtil.DrawParameters;
    using StdLib.ExIOs;
    using StdLib.BaseUtil;

    /// <summary>
    /// テキスト囲みパラメータ
    /// </summary>
    public class VETpEnclose : ICloneable, ICopyMember
    {
        /// <summary>
        /// 囲みの種類
        /// </summary>
        public enum Encloses
        {
            /// <summary>
            /// The kind is stored as its int value, so Nothing is 0 and Rect is 1 in saved data;
            /// reordering these members changes how that data is read.
            /// </summary>
            Nothing,
            Rect
        }

        public VETpEnclose()
        {
            this.EncloseType = Encloses.Nothing;
        }

        /// <summary>
        /// Even with kind Nothing, the drawing parameters are filled in: a pen of width 10, an
        /// opaque white brush and FillParameter(true, true). The object can therefore be written or
        /// copied as it is.
        /// </summary>
        public static VETpEnclose CreateNothing()
        {
            VETpEnclose enc = new VETpEnclose();

            enc.EncloseType = Encloses.Nothing;

            PenParameter pen_prm = new PenParameter();
            pen_prm.Width = 10;
            enc.GdiPenParam = pen_prm;

            BrushParameter brs_prm = new BrushParameter(System.Drawing.Color.FromArgb(255, 255, 255, 255));
            enc.GdiBrushParam = brs_prm;

            FillParameter fill_prm = new FillParameter(true, true);
            enc.FillParam = fill_prm;

            return enc;
        }

        /// <summary>
        /// 囲いの種類
        /// </summary>
        public Encloses EncloseType
        {
            get;
            set;
        }

        /// <summary>
        /// 囲い描画用ペンパラメータリソース
        /// </summary>
        public PenParameter GdiPenParam
        {
            get;
            set;
        }

        /// <summary>
        /// 囲い描画用ブラシパラメータリソース
        /// </summary>
        public BrushParameter GdiBrushParam
        {
            get;
            set;
        }

        /// <summary>
        /// 図形タイプに対する塗りパラメータ
        /// </summary>
        public FillParameter FillParam
        {
            get;
            set;
        }

        public virtual void Write(BinaryWriter w)
        {
            // The format is the version, then the kind, then pen, brush and fill, which is the
            // order Read expects.
            Int32 ver = 1;
            w.Write(ver);
            w.Write((Int32)this.EncloseType);

            this.GdiPenParam.Write(w);
            this.GdiBrushParam.Write(w);
            this.FillParam.Write(w);
        }

        public virtual void Read(BinaryReader r)
        {
            Int32 ver = r.ReadInt32();
            // Only version 1 is understood; any other value throws before the kind is read.
            if (ver != 1)
            {
                throw new VerException(typeof(VETpEnclose));
            }

            // The int is cast without a range check, so an unknown number becomes an undeclared
            // Encloses value.
            this.EncloseType = (Encloses)r.ReadInt32();

            this.GdiPenParam = PenParameter.ReadCreate(r);
            this.GdiBrushParam = BrushParameter.ReadCreate(r);
            this.FillParam = FillParameter.ReadCreate(r);
        }

        public static VETpEnclose ReadCreate(BinaryReader r)
        {
            VETpEnclose v = new VETpEnclose();
            v.Read(r);
            return v;
        }

        /// <summary>
        /// Returns false and changes nothing for other types; otherwise it copies the kind and
        /// takes each parameter object as the result of its Clone().
        /// </summary>
        public virtual bool CopyMember(Object src)
        {
            if ((src is VETpEnclose) == false)
            {
                return false;
            }
            VETpEnclose sot = (VETpEnclose)src;

            this.EncloseType = sot.EncloseType;

            this.GdiPenParam = (PenParameter)sot.GdiPenParam.Clone();
            this.GdiBrushParam = (BrushParameter)sot.GdiBrushParam.Clone();
            this.FillParam = (FillParameter)sot.FillParam.Clone();

            return true;
        }

        public virtual Object Clone()
        {
            VETpEnclose clne = new VETpEnclose();
            clne.CopyMember(this);
            return clne;
        }

        /// <summary>
        /// Hashes only the kind; Equals compares the parameters as well, so equal objects still
        /// hash alike.
        /// </summary>
        public override Int32 GetHashCode()
        {
            return (Int32)this.EncloseType;
        }

        public override Boolean Equals(Object obj)
        {
            if (obj == null)
            {
                return false;
            }
            // Exact runtime types must match, so a subclass instance never equals a base
            // VETpEnclose.
            if (this.GetType() != obj.GetType())
            {
                return false;
            }
            return this.equals_impl(obj);
        }

        protected virtual Boolean equals_impl(Object obj)
        {
            if (obj is VETpEnclose == false)
            {
                return false;
            }
            VETpEnclose tod = (VETpEnclose)obj;

            if ((this.EncloseType == tod.EncloseType) == false)
            {
                return false;
            }

            if (Object.Equals(this.GdiPenParam, tod.GdiPenParam) == false)
            {
                return false;
            }
            if (Object.Equals(this.GdiBrushParam, tod.GdiBrushParam) == false)
            {
                return false;
            }

            if (Object.Equals(this.FillParam, tod.FillParam) == false)
            {
                return false;
            }
            return true;
        }
    }
}
