/*
 * Holds the index rule of a vertex, the offset kept apart from its base, and lets it be saved,
 * loaded, copied and compared. The abstract class fixes the members every rule must give and picks
 * the concrete class from a leading class id. The only concrete rule, VEElemIndexPos, stores a
 * fixed point and returns or sets it as given, without using the vertex. Loading must go through
 * ReadCreate, because Read expects the class id already taken off the stream and begins at the
 * version number.
 */
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.StdLib.ExIOs;
using WelmeRex.StdLib.BaseUtil;
using System.IO;
using System;
using System.Drawing;


namespace WelmeRex.ShapeLib.VEShapeElements
{
    /// <summary>
    /// Index rule: the offset of an indexed vertex from its base position, before rotation.
    /// </summary>
    public abstract class VEElemIndex : ICloneable, ICopyMember
    {
        public abstract VEElementConst.ElementTypes ElementType { get; }

        public abstract Point GetIndexPos(IVEVertex v);
        public abstract void SetByIndexedPos(Point pt, IVEVertex v);
        public abstract void UpdateShapeVertID(string uid_old, string uid_new);

        //----------------------------------------------------------------
        /// <summary>
        /// Layout: class id, version 1, then the fields of the rule.
        /// </summary>
        public abstract void Write(BinaryWriter w);
        /// <summary>
        /// The class id is not read here; ReadCreate consumes it first.
        /// </summary>
        public abstract void Read(BinaryReader r);
        /// <summary>
        /// Reads the class id, creates the matching rule and lets it read its version and fields.
        /// Any id other than IndexPosition throws VerException after the id has been consumed.
        /// </summary>
        public static VEElemIndex ReadCreate(BinaryReader r)
        {
            int clsID = r.ReadInt32();
            switch((VEElementConst.ElementTypes)clsID)
            {
            case VEElementConst.ElementTypes.IndexPosition:
                VEElemIndexPos ei = new VEElemIndexPos();
                ei.Read(r);
                return ei;
            default:
                throw new VerException(typeof(VEElemIndex));
            }
        }
        //----------------------------------------------------------------
        public abstract bool CopyMember(object src);
        public abstract Object Clone();

        /// <summary>
        /// Objects of different runtime types are never equal, so equals_impl can cast obj to its
        /// own type without a further check.
        /// </summary>
        public override bool Equals(object obj)
        {
            if((obj == null) || this.GetType() != obj.GetType())
            {
                return false;
            }
            return equals_impl(obj);
        }
        /// <summary>
        /// The hash uses only the element type, so every rule of one type shares a hash. This stays
        /// consistent with Equals, which also needs equal types.
        /// </summary>
        public override int GetHashCode()
        {
            return ElementType.GetHashCode();
        }
        protected abstract bool equals_impl(object obj);
    }

    /// <summary>
    /// The offset is held here, not in the vertex's stored position, which stays the fallback
    /// for a vertex without a base rule.
    /// </summary>
    public class VEElemIndexPos : VEElemIndex
    {
        public VEElemIndexPos()
        {
        }
        public override VEElementConst.ElementTypes ElementType { get { return VEElementConst.ElementTypes.IndexPosition; } }
        public Point IndexPos { get; set; }

        /// <summary>
        /// The vertex argument is not used; the stored offset is returned unchanged.
        /// </summary>
        public override Point GetIndexPos(IVEVertex v)
        {
            return IndexPos;
        }
        public override void SetByIndexedPos(Point pt, IVEVertex v)
        {
            IndexPos = pt;
        }
        /// <summary>
        /// Nothing to update, since this rule refers to no vertex by id.
        /// </summary>
        public override void UpdateShapeVertID(string uid_old, string uid_new)
        {
        }
        public override void Write(BinaryWriter w)
        {
            w.Write((int)ElementType);
            int ver = 1;
            w.Write(ver);
            w.Write(IndexPos.X);
            w.Write(IndexPos.Y);
        }
        public override void Read(BinaryReader r)
        {
            int ver = r.ReadInt32();
            // Any version other than 1 throws before the coordinates are read.
            if(ver != 1)throw new VerException(typeof(VEElemIndexPos));
            int x = r.ReadInt32();
            int y = r.ReadInt32();
            IndexPos = new Point(x, y);
        }
        public override bool CopyMember(object src)
        {
            if(!(src is VEElemIndexPos))return false;
            IndexPos = ((VEElemIndexPos)src).IndexPos;
            return true;
        }
        /// <summary>
        /// The copy gets its value through CopyMember, so a field added to this rule must also be
        /// copied there, or clones will lose it.
        /// </summary>
        public override Object Clone()
        {
            VEElemIndexPos ei = new VEElemIndexPos();
            ei.CopyMember(this);
            return ei;
        }
        protected override bool equals_impl(object obj)
        {
            return IndexPos == ((VEElemIndexPos)obj).IndexPos;
        }
    }
}
