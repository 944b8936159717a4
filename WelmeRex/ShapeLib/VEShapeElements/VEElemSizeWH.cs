/*
 * Holds one width and height pair and writes, reads, copies and compares it in the same pattern as
 * the element rules, but as a single concrete class. ReadCreate checks that the leading class id
 * is SizeWH before reading, so a stream positioned on another element fails with VerException.
 * Equality and the hash both depend on Size alone.
 */
using WelmeRex.StdLib.ExIOs;
using WelmeRex.StdLib.BaseUtil;
using System.IO;
using System;
using System.Drawing;


namespace WelmeRex.ShapeLib.VEShapeElements
{
    /// <summary>
    /// Width and height of an edge element.
    /// </summary>
    public class VEElemSizeWH : ICloneable, ICopyMember
    {
        public VEElemSizeWH()
        {
        }
        public VEElementConst.ElementTypes ElementType { get { return VEElementConst.ElementTypes.SizeWH; } }
        public Size Size { get; set; }

        //----------------------------------------------------------------
        /// <summary>
        /// Layout: class id, version 1, width, height.
        /// </summary>
        public virtual void Write(BinaryWriter w)
        {
            w.Write((int)ElementType);
            int ver = 1;
            w.Write(ver);
            w.Write(Size.Width);
            w.Write(Size.Height);
        }
        /// <summary>
        /// The class id is not read here; ReadCreate consumes it first.
        /// </summary>
        public virtual void Read(BinaryReader r)
        {
            int ver = r.ReadInt32();
            if(ver != 1)throw new VerException(typeof(VEElemSizeWH));
            int w = r.ReadInt32();
            int h = r.ReadInt32();
            Size = new Size(w, h);
        }
        public static VEElemSizeWH ReadCreate(BinaryReader r)
        {
            int clsID = r.ReadInt32();
            // With only one class to create, any other id is rejected rather than used to choose a
            // type.
            if(clsID != (int)VEElementConst.ElementTypes.SizeWH)throw new VerException(typeof(VEElemSizeWH));
            VEElemSizeWH es = new VEElemSizeWH();
            es.Read(r);
            return es;
        }
        //----------------------------------------------------------------
        public virtual bool CopyMember(object src)
        {
            if(!(src is VEElemSizeWH))return false;
            Size = ((VEElemSizeWH)src).Size;
            return true;
        }
        public virtual Object Clone()
        {
            VEElemSizeWH es = new VEElemSizeWH();
            es.CopyMember(this);
            return es;
        }
        /// <summary>
        /// The hash comes from Size alone, which matches Equals, since that compares only Size once
        /// the types agree.
        /// </summary>
        public override int GetHashCode()
        {
            return Size.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            // The type test is exact, so an instance of a subclass never equals a VEElemSizeWH,
            // even with the same size.
            if((obj == null) || this.GetType() != obj.GetType())
            {
                return false;
            }
            return Size == ((VEElemSizeWH)obj).Size;
        }
    }
}
