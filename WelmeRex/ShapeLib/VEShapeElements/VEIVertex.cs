/*
 * A vertex that can carry an optional VEVertElems. When the elements are set, reading and setting
 * the position goes through them against a shape. When they are null, raw_pos is used directly.
 * Binary writing stores the base data, a version and a presence flag, and Read consumes them in
 * the same order. Static helpers walk vertex collections to find references to a vertex id,
 * refresh referenced positions and rename ids. Only vertices that implement IVertElemsHolder are
 * touched.
 */
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.ShapeLib.VEShapes;
using WelmeRex.StdLib.ExIOs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing; 


namespace WelmeRex.ShapeLib.VEShapeElements
{
    public class VEIVertex : VEVertex, IVertElemsHolder
    {
        /// <summary>
        /// Null means the vertex acts like a plain VEVertex for positioning. After Read it is never
        /// null, because a false flag yields an empty VEVertElems.
        /// </summary>
        protected VEVertElems vert_elms;

        public VEIVertex()
        {
        }
        protected Point pos2 = new Point(0, 0);

        public VEIVertex( Point p, string str, IVEShape s) : base( p, str, s )
        {

        }
        /// <summary>
        /// Carries over only RawPos, Uid and Controllable, and leaves vert_elms null.
        /// </summary>
        public VEIVertex( VEVertex v ) : base( v.RawPos, v.Uid)
        {
            Controllable = v.Controllable;
        }

        public override int VertexType { get{ return (int)EnumVertexType.IElements; } } 

        public override Point RawPos 
        { 
            get{ return raw_pos; } 
            set{ raw_pos = value; }  
        }
        public VEVertElems VertElems { get { return vert_elms; } set { vert_elms = value; } }

        /// <summary>
        /// With no elements, the stored raw_pos is returned unchanged. Otherwise the elements
        /// compute the position from shp and this vertex.
        /// </summary>
        public override Point GetPos(IVEShape shp)
        {
            if(VertElems == null)return raw_pos;
            return VertElems.GetIndexedPos(shp, this);
        }

        /// <summary>
        /// Without elements, pt is stored as raw_pos and directUpdate has no effect.
        /// </summary>
        public override void SetPos( IVEShape shp, Point pt, bool directUpdate )
        {
            if(VertElems == null)
            {
                raw_pos = pt;
                return;
            }
            VertElems.SetByIndexedPos(shp, pt, this, directUpdate);
        }

        public virtual bool IsReferenceVertex(string vid)
        {
            if(VertElems == null)return false;
            return VertElems.IsReferenceVertex(vid);
        }
        /// <summary>
        /// Layout: the base data, then int version 1, then a bool flag, then the elements only when
        /// the flag is true.
        /// </summary>
        public override void Write( BinaryWriter w )
        {
            base.Write(w);

            int ver = 1;
            w.Write(ver);
            if( vert_elms == null )
            {
                w.Write(false);
                return;
            }
            w.Write(true);
            vert_elms.Write(w);
        }
        public override void Read( BinaryReader r )
        {
            base.Read(r);

            int ver;
            ver = r.ReadInt32();
            // Any version other than 1 throws VerException.
            if( ver != 1 )throw new VerException( typeof(VEIVertex) );

            bool b = r.ReadBoolean();
            // A false flag gives an empty VEVertElems rather than null, so a vertex written
            // without elements reads back with an empty set.
            if( b == false )
            {
                vert_elms = new VEVertElems();
                return;
            }
            // vert_elms is always VEVertElems
            vert_elms = VEVertElems.ReadCreate(r);
        }
        /// <summary>
        /// Reads an int type id first, builds the matching class and lets it read the rest. Normal
        /// yields a plain VEVertex, and any unknown id throws.
        /// </summary>
        public static VEVertex ReadCreate( BinaryReader r )
        {
            int clsID = r.ReadInt32();
            switch( (EnumVertexType)clsID )
            {
            case EnumVertexType.Normal:
                VEVertex v = new VEVertex();
                v.Read(r);
                return v;

            case EnumVertexType.IElements:
                VEIVertex ive = new VEIVertex();
                ive.Read(r);
                return ive;

            default:
                throw new VerException( typeof(VEIVertex) );
            }
        }
        /// <summary>
        /// Like ReadCreate, but it always returns a VEIVertex. A Normal vertex is wrapped through
        /// the copy constructor.
        /// </summary>
        public static VEIVertex ReadCreateEdit( BinaryReader r )
        {
            int clsID = r.ReadInt32();
            switch( (EnumVertexType)clsID )
            {
            case EnumVertexType.Normal:
                VEVertex v = new VEVertex();
                v.Read(r);
                return new VEIVertex(v);

            case EnumVertexType.IElements:
                VEIVertex ive = new VEIVertex();
                ive.Read(r);
                return ive;

            default:
                throw new VerException( typeof(VEIVertex) );
            }
        }

        /// <summary>
        /// Returns null when not forced and the elements are non-empty. Otherwise it returns a
        /// plain VEVertex with the same RawPos, Uid and Controllable, and the elements are dropped.
        /// For example, forceConvert false with null elements still converts.
        /// </summary>
        public VEVertex ConvertVertex( bool forceConvert )
        {
            if( !forceConvert && this.vert_elms != null && !this.vert_elms.IsEmpty)
                return null;
            
            VEVertex v = new VEVertex(RawPos, Uid);
            v.Controllable = Controllable;
            return v;
        }
        /// <summary>
        /// A null vid is never referenced. The vertex whose Uid equals vid is skipped, so it does
        /// not count as referring to itself.
        /// </summary>
        public static bool IsReferenceVertex(IEnumerable<IVEVertex> verts, string vid)
        {
            if(vid == null)return false;

            foreach(IVEVertex v in verts)
            {
                if(v.Uid == vid)continue;
                if(!(v is IVertElemsHolder))continue;

                IVertElemsHolder ivim = (IVertElemsHolder)v;
                if(ivim.IsReferenceVertex(vid))return true;
            }
            return false;
        }
        /// <summary>
        /// Each holder with non-null elements receives the whole id list. Other vertices are
        /// skipped.
        /// </summary>
        public static void UpdateRefVertexPos(IEnumerable<IVEVertex> vs, List<string> vids)
        {
            foreach(IVEVertex v in vs)
            {
                if(!(v is IVertElemsHolder))continue;
                IVertElemsHolder ivim = (IVertElemsHolder)v;

                if(ivim.VertElems == null)continue;

                ivim.VertElems.UpdateRefVertex(vids);
            }            
        }
        public static void UpdateRefVertexPos(IEnumerable<IVEVertex> vs, string vid)
        {
            List<string> l = new List<string>(1);
            l.Add(vid);

            UpdateRefVertexPos(vs, l);
        }
        /// <summary>
        /// Equal old and new ids do nothing. The vertex that owns uid_old is skipped, and only
        /// references held by the others are renamed.
        /// </summary>
        public static void UpdateRefVertexID(IEnumerable<IVEVertex> vs, string uid_old, string uid_new)
        {
            if(uid_old == uid_new)return;

            foreach(IVEVertex v in vs)
            {
                if(v.Uid == uid_old)continue;
                if(!(v is IVertElemsHolder))continue;

                IVertElemsHolder ivim = (IVertElemsHolder)v;
                if(ivim.VertElems == null)continue;

                ivim.VertElems.UpdateShapeVertID(uid_old, uid_new);
            }
        }
        public static void UpdateRefVertexID(IVEVertexes vs, string uid_old, string uid_new)
        {
            if(uid_old == uid_new)return;

            vs.ForEach(( v ) =>
            {
                // Inside the ForEach lambda, return skips only the current vertex, like continue
                // in the loop version.
                if(v.Uid == uid_old)return;
                if(!(v is IVertElemsHolder))return;

                IVertElemsHolder ivim = (IVertElemsHolder)v;
                if(ivim.VertElems == null)return;

                ivim.VertElems.UpdateShapeVertID(uid_old, uid_new);
            });
        }
        /// <summary>
        /// Returns false without copying when src is not a VEIVertex. The elements are cloned so
        /// that the two vertices do not share them, and null stays null.
        /// </summary>
        public override bool CopyMember( object src )
        {
            if(!(src is VEIVertex))return false;
            base.CopyMember(src);

            VEIVertex ive = (VEIVertex)src;
            if(ive.VertElems != null)
            {
                VertElems = (VEVertElems)ive.vert_elms.Clone();
            } else
            {
                VertElems = null;
            }
            return true;
        }
        public override Object Clone()
        {
            VEIVertex v = new VEIVertex();
            v.CopyMember(this);
            return v;
        }    
        /// <summary>
        /// The hash depends only on Uid, and a null Uid gives 0.
        /// </summary>
        public override int GetHashCode()
        {
            if(Uid == null)return 0;
            return Uid.GetHashCode();
        }
        public override bool Equals( object obj)
        {
            // Requires the exact same runtime type, so a derived instance never equals a
            // VEIVertex.
            if((obj == null) || this.GetType() != obj.GetType()) 
            {
                return false;
            }
            return equals_impl(obj);
        }                
        protected override bool equals_impl( object obj)
        {
            if(!(obj is VEIVertex))return false;
            if(!base.equals_impl(obj))return false;

            VEIVertex ive = (VEIVertex)obj;
            // object.Equals treats two null element sets as equal. Otherwise it defers to
            // VEVertElems.Equals.
            if(!object.Equals(this.VertElems, ive.VertElems))return false;

            return true;
        }
    }
}
