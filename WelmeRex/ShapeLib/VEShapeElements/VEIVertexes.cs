/*
 * Manages a keyed set of vertices in which each entry may carry position rules, and keeps those
 * rules in step when a vertex is renamed or moved. Saving writes the collection type id, a version
 * and a count, then each vertex; ReadCreate reads the type id and picks the collection class
 * before Read handles the rest. ReadCreateEdit and CreateFromVertexes turn any loaded collection
 * into this class with every plain vertex wrapped. ConvertVEVertexes goes the other way,
 * flattening rule-driven vertices back to plain ones and returning null when rules would be lost.
 */
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.ShapeLib.VEShapes;
using WelmeRex.StdLib.ExIOs;
using System;
using System.Collections.Generic;
using System.IO;

namespace WelmeRex.ShapeLib.VEShapeElements
{
    /// <summary>
    /// Collection of vertices saved under the indexed-element type id, which may hold both plain
    /// and rule-driven vertices.
    /// </summary>
    public class VEIVertexes : VEVertexes
    {
        public VEIVertexes()
        {
        }
        public VEIVertexes(IEnumerable<IVEVertex> sps) : base(sps)
        {
        }        
        /// <summary>
        /// This id is what Write puts first and what ReadCreate switches on to choose this class
        /// over the plain collection.
        /// </summary>
        public override int VertexesType { get{ return (int)EnumVertexField.IndexedElement; } } 

        /// <summary>
        /// Returns true when any other vertex's rules point at the given id; a null id is never
        /// referenced.
        /// </summary>
        public bool IsReferenceVertex(string vid)
        {
            if(vid == null)return false;

            foreach(IVEVertex v in Verts)
            {
                // The asked vertex is skipped so its own rules never make it count as referenced.
                if(v.Uid == vid)continue;
                // Only vertices that carry rules can reference another; plain ones are passed
                // over.
                if(!(v is IVertElemsHolder))continue;

                IVertElemsHolder ivim = (IVertElemsHolder)v;
                if(ivim.IsReferenceVertex(vid))return true;
            }
            return false;
        }
        public void UpdateRefVertexID(string uid_old, string uid_new)
        {
            // Equal ids leave nothing to rename, so the scan is skipped.
            if(uid_old == uid_new)return;

            foreach(IVEVertex v in Verts)
            {
                // The renamed vertex itself is left alone; only the rules of other vertices are
                // pointed at the new id.
                if(v.Uid == uid_old)continue;
                if(!(v is IVertElemsHolder))continue;

                IVertElemsHolder ivim = (IVertElemsHolder)v;
                // A holder with no rules has no ids to rename.
                if(ivim.VertElems == null)continue;

                ivim.VertElems.UpdateShapeVertID(uid_old, uid_new);
            }
        }
        /// <summary>
        /// The cast throws when the collection is not this class.
        /// </summary>
        public static void UpdateRefVertexID(IVEVertexes vs, string uid_old, string uid_new)
        {
            VEIVertexes vim = (VEIVertexes)vs;

            vim.UpdateRefVertexID(uid_old, uid_new);
        }
        /// <summary>
        /// Hands the list of changed vertex ids to every vertex that has rules; how each set of
        /// rules reacts is up to VEVertElems.UpdateRefVertex.
        /// </summary>
        public void UpdateRefVertexPos(List<string> vids)
        {
            foreach(IVEVertex v in Verts)
            {
                if(!(v is IVertElemsHolder))continue;
                IVertElemsHolder ivim = (IVertElemsHolder)v;

                if(ivim.VertElems == null)continue;

                ivim.VertElems.UpdateRefVertex(vids);
            }            
        }
        public static void UpdateRefVertexPos(IVEVertexes vs, List<string> vids)
        {
            // The cast throws InvalidCastException when given a plain collection, so callers must
            // pass one of this class.
            VEIVertexes vim = (VEIVertexes)vs;

            vim.UpdateRefVertexPos(vids);
        }
        public static void UpdateRefVertexPos(IVEVertexes vs, string vid)
        {
            // A single id is wrapped in a one-item list so both overloads share the same loop.
            List<string> l = new List<string>(1);
            l.Add(vid);

            UpdateRefVertexPos(vs, l);
        }
        //-------------------------------------------------------------------
        public override void Write(BinaryWriter w )
        {
            w.Write(VertexesType);

            int ver = 1;
            w.Write(ver);

            // The count goes before the vertices so Read can size the dictionary and knows how
            // many entries follow.
            w.Write(verts.Values.Count);
            foreach(IVEVertex v in verts.Values)
            {
                
                ((VEVertex)v).Write(w);
            }
        }
        /// <summary>
        /// The type id is not read here; ReadCreate has already consumed it before calling this.
        /// </summary>
        public override void Read(BinaryReader r)
        {
            // The version follows the type id that ReadCreate has already consumed.
            int v = r.ReadInt32();
            if( v != 1 )throw new VerException( typeof(VEIVertexes) );

            int cnt = r.ReadInt32();

            // A duplicate Uid in the stream makes Add throw.
            verts = new Dictionary<String, IVEVertex>(cnt);
            for(int i = 0; i < cnt; ++i)
            {
                // Each vertex starts with its own type id, so plain and rule-driven vertices can
                // be mixed in one stream.
                VEVertex vep = VEIVertex.ReadCreate(r);
                verts.Add(vep.Uid, vep);
            }
        }  
        public static VEVertexes ReadCreate( BinaryReader r )
        {
            int clsID = r.ReadInt32();
            switch( (EnumVertexField)clsID )
            {
            case EnumVertexField.Normal:
                VEVertexes vsr = new VEVertexes();
                vsr.Read(r);
                return vsr;

            case EnumVertexField.IndexedElement:
                VEIVertexes vsri = new VEIVertexes();
                vsri.Read(r);
                return vsri;

            default:
                throw new VerException( typeof(VEIVertexes) );
            }
        }
        /// <summary>
        /// Loads either collection kind as this class; plain vertices are wrapped so all entries
        /// accept rules.
        /// </summary>
        public static VEIVertexes ReadCreateEdit( BinaryReader r )
        {
            int clsID = r.ReadInt32();
            switch( (EnumVertexField)clsID )
            {
            case EnumVertexField.Normal:
                VEVertexes vsr = new VEVertexes();
                vsr.Read(r);
                return CreateFromVertexes(vsr);

            case EnumVertexField.IndexedElement:
                VEIVertexes vim = new VEIVertexes();
                // This branch repeats Read inline so that each vertex goes through ReadCreateEdit,
                // which wraps plain vertices instead of keeping them plain.
                if( r.ReadInt32() != 1 )throw new VerException( typeof(VEIVertexes) );

                int cnt = r.ReadInt32();

                vim.verts = new Dictionary<String, IVEVertex>(cnt);
                for(int i = 0; i < cnt; ++i)
                {
                    VEVertex vep = VEIVertex.ReadCreateEdit(r);
                    // As in Read, a repeated Uid makes Add throw.
                    vim.verts.Add(vep.Uid, vep);
                }
                return vim;

            default:
                throw new VerException( typeof(VEIVertexes) );
            }
        }
        //------------------------------------------------------------
        public VEVertexes ConvertVEVertexes( bool forceConvert )
        {
            List<IVEVertex> array = new List<IVEVertex>(verts.Count);

            // The loop stops at the first vertex that cannot be flattened and returns null, so the
            // caller gets either a full plain collection or nothing.
            foreach(IVEVertex sp in Verts)
            {
                VEVertex vv = (VEVertex)sp;
                switch((EnumVertexType)vv.VertexType)
                {
                case EnumVertexType.Normal:
                    // Plain vertices are reused as they are, so the result shares these objects
                    // with this collection.
                    array.Add(vv);
                    break;

                case EnumVertexType.IElements:
                    // Without forceConvert, a vertex with non-empty rules yields null and aborts
                    // the whole conversion; with it, the rules are dropped and only the stored
                    // position stays.
                    VEVertex v = ((VEIVertex)sp).ConvertVertex(forceConvert);
                    if(v == null)return null;
                    array.Add(v);
                    break;

                default:
                    return null;
                }
            }

            VEVertexes vs = new VEVertexes(array);
            // The id generator is passed on as the same object, so both collections draw new ids
            // from one source.
            vs.UidCreator = this.UidCreator;

            return vs;
        }
        /// <summary>
        /// Plain vertices are wrapped in new objects while rule-driven ones are shared with the
        /// source, not copied. An unknown vertex type yields null.
        /// </summary>
        public static VEIVertexes CreateFromVertexes(VEVertexes vs)
        {
            List<IVEVertex> array = new List<IVEVertex>(vs.Count);

            foreach(VEVertex sp in vs.Verts)
            {
                switch((EnumVertexType)sp.VertexType)
                {
                case EnumVertexType.Normal:
                    VEIVertex v = new VEIVertex(sp);
                    array.Add(v);
                    break;

                case EnumVertexType.IElements:
                    array.Add(sp);
                    break;

                default:
                    return null;
                }
            }
            VEIVertexes vns = new VEIVertexes(array);
            vns.UidCreator = vs.UidCreator;

            return vns;
        }        
        public override bool CopyMember( object src )
        {
            if(!(src is VEIVertexes))return false;
            // All copied state lives in the base class; the type check only stops a plain
            // collection from being copied into this one.
            base.CopyMember(src);

            return true;
        }
        public override Object Clone()
        {
            VEIVertexes vs = new VEIVertexes();
            vs.CopyMember(this);
            return vs;
        }    
        /// <summary>
        /// Defers to the base so equal collections still hash alike; this class adds no compared
        /// state.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        public override bool Equals( object obj)
        {
            // The exact type must match, so a plain collection holding the same vertices never
            // compares equal to this class.
            if((obj == null) || this.GetType() != obj.GetType()) 
            {
                return false;
            }
            return equals_impl(obj);
        }                
        protected override bool equals_impl(object obj)
        {
            if(!base.equals_impl(obj))return false;

            return true;
        }
    } 
   

}
