/*
 * Holds an edge's optional size and alignment rules and carries them through a versioned binary
 * format, deep copies and value equality. Write emits EdgeIndexType as a class id, then version 1,
 * then for each rule a presence flag followed by the rule's own record. ReadCreate reads the class
 * id, builds the object and lets Read take the rest, so Read expects the stream to start at the
 * version. Copies clone each rule, so a copy shares no rule object with its source.
 */
using WelmeRex.StdLib.ExIOs;
using WelmeRex.StdLib.BaseUtil;
using System.IO;
using System;


namespace WelmeRex.ShapeLib.VEShapeElements
{
    /// <summary>
    /// Holds the optional rules of an edge: its size and its alignment against the anchor
    /// point. Edge-side counterpart of VEVertElems.
    /// </summary>
    public class VEEdgeElems : ICloneable, ICopyMember
    {
        //--------------------------------------------------------
        public VEEdgeElems()
        {
            // Both rules start absent, so a fresh instance writes two false flags.
            ElmSize = null;
            ElmAlign = null;
        }

        //----------------------------------------------------------------------
        public virtual int EdgeIndexType { get{ return 0; } }
        public VEElemSizeWH ElmSize { get; set; }
        public VEElemAlign ElmAlign { get; set; }

        //----------------------------------------------------------------
        /// <summary>
        /// Layout: class id, version 1, then per rule a presence flag and the rule when present.
        /// </summary>
        public virtual void Write( BinaryWriter w )
        {
            // EdgeIndexType is virtual, so a subclass may write another class id, but ReadCreate
            // accepts only 0.
            w.Write(EdgeIndexType);

            int ver = 1;
            w.Write(ver);

            if(ElmSize == null)
            {
                w.Write(false);
            } else
            {
                w.Write(true);
                ElmSize.Write(w);
            }

            if(ElmAlign == null)
            {
                w.Write(false);
            } else
            {
                w.Write(true);
                ElmAlign.Write(w);
            }
        }
        /// <summary>
        /// The class id is not read here; ReadCreate consumes it first.
        /// </summary>
        public virtual void Read( BinaryReader r )
        {
            int ver = r.ReadInt32();
            if( ver != 1 )throw new VerException( typeof(VEEdgeElems) );

            // A false flag sets the rule to null, so reading into an existing object also clears
            // rules the stream lacks.
            if(r.ReadBoolean())
            {
                this.ElmSize = VEElemSizeWH.ReadCreate(r);
            } else
            {
                this.ElmSize = null;
            }

            if(r.ReadBoolean())
            {
                this.ElmAlign = VEElemAlign.ReadCreate(r);
            } else
            {
                this.ElmAlign = null;
            }
        }
        /// <summary>
        /// Only class id 0 is known; any other id throws.
        /// </summary>
        public static VEEdgeElems ReadCreate( BinaryReader r )
        {
            int clsID = r.ReadInt32();
            switch( clsID )
            {
            case 0:
                VEEdgeElems es = new VEEdgeElems();
                es.Read(r);
                return es;

            default:
                throw new VerException( typeof(VEEdgeElems) );
            }
        }
        //---------------------------------------------------------------------------
        public virtual bool CopyMember( object src )
        {
            // A source that is not a VEEdgeElems is refused with false, and this object is left
            // unchanged.
            if(!(src is VEEdgeElems))return false;

            VEEdgeElems iee = (VEEdgeElems)src;
            if(iee.ElmSize != null)
            {
                this.ElmSize = (VEElemSizeWH)iee.ElmSize.Clone();
            } else
            {
                this.ElmSize = null;
            }
            if(iee.ElmAlign != null)
            {
                this.ElmAlign = (VEElemAlign)iee.ElmAlign.Clone();
            } else
            {
                this.ElmAlign = null;
            }
            return true;
        }
        public virtual Object Clone()
        {
            VEEdgeElems iee = new VEEdgeElems();
            iee.CopyMember(this);

            return iee;
        }
        //-------------------------------------------------------
        public override int GetHashCode()
        {
            // The hash uses only EdgeIndexType, so equal objects always share a hash, and every
            // base instance gets the same one.
            return EdgeIndexType.GetHashCode();
        }
        public override bool Equals( object obj)
        {
            // An exact type match is required, so a subclass instance never equals a base instance
            // even with equal rules.
            if((obj == null) || this.GetType() != obj.GetType())
            {
                return false;
            }
            return equals_impl(obj);
        }
        protected virtual bool equals_impl( object obj)
        {
            if(!(obj is VEEdgeElems))return false;

            VEEdgeElems iee = (VEEdgeElems)obj;

            // object.Equals counts two null rules as equal and otherwise defers to the rule's own
            // Equals.
            if(!object.Equals(ElmSize, iee.ElmSize))return false;
            if(!object.Equals(ElmAlign, iee.ElmAlign))return false;

            return true;
        }
    }
}
