/*
 * Stores the horizontal and vertical alignment of an edge element and follows the same
 * serialization, copy and equality pattern as the other element rules. Write puts the Align
 * element type as a class id, version 1, then both axes as Int32. ReadCreate checks the class id
 * before Read takes the rest.
 */
using WelmeRex.StdLib.ExIOs;
using WelmeRex.StdLib.BaseUtil;
using System.IO;
using System;


namespace WelmeRex.ShapeLib.VEShapeElements
{
    /// <summary>
    /// Where an edge element sits against its anchor point, horizontally and vertically.
    /// </summary>
    public class VEElemAlign : ICloneable, ICopyMember
    {
        /// <summary>
        /// Each axis has three values from 0 to 2, which GetHashCode packs together.
        /// </summary>
        public enum AlignXs
        {
            Left = 0,
            Center = 1,
            Right = 2
        }
        public enum AlignYs
        {
            Top = 0,
            Center = 1,
            Bottom = 2
        }
        public VEElemAlign()
        {
        }
        public VEElementConst.ElementTypes ElementType { get { return VEElementConst.ElementTypes.Align; } }
        public AlignXs AlignX { get; set; }
        public AlignYs AlignY { get; set; }

        //----------------------------------------------------------------
        /// <summary>
        /// Layout: class id, version 1, AlignX, AlignY.
        /// </summary>
        public virtual void Write(BinaryWriter w)
        {
            w.Write((int)ElementType);
            int ver = 1;
            w.Write(ver);
            w.Write((int)AlignX);
            w.Write((int)AlignY);
        }
        /// <summary>
        /// The class id is not read here; ReadCreate consumes it first.
        /// </summary>
        public virtual void Read(BinaryReader r)
        {
            int ver = r.ReadInt32();
            if(ver != 1)throw new VerException(typeof(VEElemAlign));
            // The axis values are cast without a range check.
            AlignX = (AlignXs)r.ReadInt32();
            AlignY = (AlignYs)r.ReadInt32();
        }
        public static VEElemAlign ReadCreate(BinaryReader r)
        {
            int clsID = r.ReadInt32();
            // Any class id other than ElementTypes.Align throws VerException before anything else
            // is read.
            if(clsID != (int)VEElementConst.ElementTypes.Align)throw new VerException(typeof(VEElemAlign));
            VEElemAlign ea = new VEElemAlign();
            ea.Read(r);
            return ea;
        }
        //----------------------------------------------------------------
        public virtual bool CopyMember(object src)
        {
            if(!(src is VEElemAlign))return false;
            VEElemAlign ea = (VEElemAlign)src;
            AlignX = ea.AlignX;
            AlignY = ea.AlignY;
            return true;
        }
        public virtual Object Clone()
        {
            VEElemAlign ea = new VEElemAlign();
            ea.CopyMember(this);
            return ea;
        }
        public override int GetHashCode()
        {
            // X * 3 + Y maps the nine in-range pairs to 0..8 without collisions. Right with Bottom
            // gives 2*3 + 2 = 8.
            return ((int)AlignX * 3 + (int)AlignY).GetHashCode();
        }
        public override bool Equals(object obj)
        {
            // An exact type match is required, so a subclass instance never equals a base
            // instance.
            if((obj == null) || this.GetType() != obj.GetType())
            {
                return false;
            }
            VEElemAlign ea = (VEElemAlign)obj;
            return AlignX == ea.AlignX && AlignY == ea.AlignY;
        }
    }
}
