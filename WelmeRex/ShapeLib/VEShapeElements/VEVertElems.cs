/*
 * Computes a vertex's position from up to three optional rules and, in reverse, spreads a moved
 * point back over those rules. GetIndexedPos starts from a base position, adds an index offset and
 * rotates only that offset, while SetByIndexedPos undoes the same steps in the opposite order.
 * Static factories build the usual rule combinations. Write, Read and ReadCreate store each rule
 * behind a presence flag after a class id and a version. Copying clones every rule, and equality
 * compares the three rules one by one.
 */
using WelmeRex.ShapeLib.VEShapes;
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.StdLib.ExIOs;
using WelmeRex.StdLib.BaseUtil;
using System.IO;
using System;
using System.Collections.Generic;
using System.Drawing;
using WelmeRex.DrawUtil.DrawUtils;


namespace WelmeRex.ShapeLib.VEShapeElements
{
    /// <summary>
    /// Holds up to three optional rules for a vertex: a base position, an index offset and a
    /// rotation of that offset.
    /// </summary>
    public class VEVertElems : ICloneable, ICopyMember
    {
        //--------------------------------------------------------
        public VEVertElems()
        {
            // All three rules start null, which makes the object empty and leaves the vertex on
            // its stored position.
            ElmPos = null;
            ElmIdx = null;
            ElmRot = null;
        }
        /// <summary>
        /// Each factory sets only the rules it names; the rest stay null and are skipped by the
        /// position code.
        /// </summary>
        public static VEVertElems CreateVertP1Idx()
        {
            return new VEVertElems()
            {
                ElmPos = new VEElemPosP1(),
                ElmIdx = new VEElemIndexPos()
            };
        }
        public static VEVertElems CreateVertP2Center()
        {
            return new VEVertElems()
            {
                ElmPos = new VEElemPosP2Center()
            };
        }
        public static VEVertElems CreateVertP2CenterIdx()
        {
            return new VEVertElems()
            {
                ElmPos = new VEElemPosP2Center(),
                ElmIdx = new VEElemIndexPos()
            };
        }
        public static VEVertElems CreateVertP2Ratio()
        {
            return new VEVertElems()
            {
                ElmPos = new VEElemPosP2Ratio()
            };
        }
        public static VEVertElems CreateVertP2SceIdxRot()
        {
            return new VEVertElems()
            {
                ElmPos = new VEElemPosP2Sce(),
                ElmIdx = new VEElemIndexPos(),
                ElmRot = new VEElemRotP2()
            };
        }

        //----------------------------------------------------------------------
        public virtual int VertIndexType { get{ return 0; } }
        /// <summary>
        /// Any rule may be null; the position code then falls back to the stored position, a zero
        /// offset or no rotation.
        /// </summary>
        public VEElemPosition ElmPos { get; set; }
        public VEElemIndex ElmIdx { get; set; }
        public VEElemRotation ElmRot { get; set; }
        /// <summary>
        /// True only when all three rules are null.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                if(ElmPos == null && ElmIdx == null && ElmRot == null)return true;
                return false;
            }
        }

        /// <summary>
        /// Result is base plus the rotated offset. Example: base (10,20), offset (3,0) rotated a
        /// quarter turn to (0,3) gives (10,23). With no rules at all it returns the stored
        /// position.
        /// </summary>
        public virtual Point GetIndexedPos(IVEShape shp, IVEVertex v)
        {
            // The stored position is the base unless a base rule replaces it, and the offset is
            // zero unless an index rule supplies one.
            Point ptPos = v.RawPos;
            Point ptIdx = new Point(0, 0);
            if(ElmPos != null)
            {
                ptPos = ElmPos.GetBasePos(shp, v);
            }
            if(ElmIdx != null)
            {
                ptIdx = ElmIdx.GetIndexPos(v);
            }
            if(ElmRot != null)
            {
                // Rotation runs after the index rule so that it turns the finished offset.
                ptIdx = ElmRot.RotatePos(ptIdx, shp);
            }
            // Rotation acts on the offset only, so the base position is never rotated.
            ptPos.Offset(ptIdx);

            // Point is a value type, so Offset changed only this local copy and the stored
            // position is untouched.
            return ptPos;
        }
        /// <summary>
        /// move indexed vert from pos
        /// </summary>
        public virtual void SetByIndexedPos(IVEShape shp, Point pt, IVEVertex v, bool directUpdate)
        {
            // Without a base rule the point is stored as it is, even when index or rotation rules
            // exist.
            if(ElmPos == null)
            {
                v.RawPos = pt;
                return;
            }
            // With a base rule and directUpdate false the move is ignored and nothing changes.
            if(!directUpdate)
            {
                return;
            }
            // The base rule takes in the point first and returns the base it now stands for, which
            // the remaining offset is measured from.
            Point pt_base = ElmPos.SetBasePos(shp, v, pt);
            // Example: target (10,23) with base (10,20) leaves (0,3) for the offset.
            Point pt_diff = PointUtil.Minus(pt, pt_base);
            // The steps run in the reverse of GetIndexedPos: subtract the base, undo the rotation,
            // then hand the unrotated offset to the index rule.
            if(ElmRot != null)
            {
                pt_diff = ElmRot.ReverseRotatePos(pt_diff, shp);
            }
            if(ElmIdx != null)
            {
                // Without an index rule the leftover offset is dropped.
                ElmIdx.SetByIndexedPos(pt_diff, v);
            }
        }
        public virtual bool IsReferenceVertex(string vid)
        {
            // At this level no rule is reported as referencing another vertex, so the collection
            // scans find nothing through this class.
            return false;
        }
        public virtual void UpdateShapeVertID(string uid_old, string uid_new)
        {
            if(ElmPos != null)
            { 
               // The rename is passed to each rule that is present, so every stored id follows the
               // renamed vertex.
               ElmPos.UpdateShapeVertID( uid_old, uid_new);
            }
            if(ElmIdx != null)
            { 
               ElmIdx.UpdateShapeVertID( uid_old, uid_new);
            }
            if(ElmRot != null)
            { 
               ElmRot.UpdateShapeVertID( uid_old, uid_new);
            }
        }
        /// <summary>
        /// Empty here: changed vertex ids have no effect on these rules.
        /// </summary>
        public virtual void UpdateRefVertex(List<string> vids)
        {
        }
        //----------------------------------------------------------------
        public virtual void Write( BinaryWriter w )
        {
            // Layout is the class id, version 1, then a flag for base, index and rotation in that
            // order, each followed by the rule's own data when true; Read must keep the same
            // order.
            w.Write(VertIndexType);

            int ver = 1;
            w.Write(ver);

            if(ElmPos == null)
            {
                w.Write(false);
            } else
            {
                w.Write(true);
                ElmPos.Write(w);
            }

            if(ElmIdx == null)
            {
                w.Write(false);
            } else
            {
                w.Write(true);
                ElmIdx.Write(w);
            }

            if(ElmRot == null)
            {
                w.Write(false);
            } else
            {
                w.Write(true);
                ElmRot.Write(w);
            }
        }
        /// <summary>
        /// The class id is not read here; ReadCreate consumes it first.
        /// </summary>
        public virtual void Read( BinaryReader r )
        {
            int ver = r.ReadInt32();
            if( ver != 1 )throw new VerException( typeof(VEVertElems) );

            // A false flag sets the rule to null, so reading into a used object clears any rule
            // absent from the stream.
            bool b_ElmPos = r.ReadBoolean();
            if(b_ElmPos)
            {
                this.ElmPos = VEElemPosition.ReadCreate(r);
            } else
            {
                this.ElmPos = null;
            }

            bool b_ElmIdx = r.ReadBoolean();
            if(b_ElmIdx)
            {
                this.ElmIdx = VEElemIndex.ReadCreate(r);
            } else
            {
                this.ElmIdx = null;
            }

            bool b_ElmRot = r.ReadBoolean();
            if(b_ElmRot)
            {
                this.ElmRot = VEElemRotation.ReadCreate(r);
            } else
            {
                this.ElmRot = null;
            }
        }   
        /// <summary>
        /// Only class id 0 is known; any other id throws.
        /// </summary>
        public static VEVertElems ReadCreate( BinaryReader r )
        {
            int clsID = r.ReadInt32();
            switch( clsID )
            {
            // 0 is the id that VertIndexType reports for this class.
            case 0:
                VEVertElems vs = new VEVertElems();
                vs.Read(r);
                return vs;

            default:
                throw new VerException( typeof(VEVertElems) );
            }
        }
        //---------------------------------------------------------------------------
        public virtual bool CopyMember( object src )
        {
            if(!(src is VEVertElems))return false;

            VEVertElems ive = (VEVertElems)src;
            // Each rule is cloned, so the copy and the source never share a rule object; a null
            // rule stays null.
            if(ive.ElmPos != null)
            {
                this.ElmPos = (VEElemPosition)ive.ElmPos.Clone();
            } else
            {
                this.ElmPos = null;
            }
            if(ive.ElmIdx != null)
            {
                this.ElmIdx = (VEElemIndex)ive.ElmIdx.Clone();
            } else
            {
                this.ElmIdx = null;
            }
            if(ive.ElmRot != null)
            {
                this.ElmRot = (VEElemRotation)ive.ElmRot.Clone();
            } else
            {
                this.ElmRot = null;
            }
            return true;
        }
        public virtual Object Clone()
        {
            VEVertElems ive = new VEVertElems();
            ive.CopyMember(this);

            return ive;
        }    
        //-------------------------------------------------------
        public override int GetHashCode()
        {
            // The hash depends only on VertIndexType, so every object of this class hashes alike;
            // that stays consistent with Equals, which also compares the rules.
            return VertIndexType.GetHashCode();
        }
        public override bool Equals( object obj)
        {
            if((obj == null) || this.GetType() != obj.GetType()) 
            {
                return false;
            }
            return equals_impl(obj);
        }                
        protected virtual bool equals_impl( object obj)
        {
            if(!(obj is VEVertElems))return false;

            VEVertElems ive = (VEVertElems)obj;

            // object.Equals treats two nulls as equal and a null against a rule as unequal before
            // it calls the rule's own Equals.
            if(!object.Equals(ElmPos, ive.ElmPos))return false;
            if(!object.Equals(ElmIdx, ive.ElmIdx))return false;            
            if(!object.Equals(ElmRot, ive.ElmRot))return false;

            return true;
        }
    }
    /// <summary>
    /// VEIVertex implements this; the collection helpers test vertices for it to reach their rules.
    /// </summary>
    public interface IVertElemsHolder
    {
        VEVertElems VertElems { get; set; }
        bool IsReferenceVertex(string vid);
    }
    public interface IEdgeElemsHolder
    {
        VEEdgeElems EdgeElems { get; set; }
    }
}
