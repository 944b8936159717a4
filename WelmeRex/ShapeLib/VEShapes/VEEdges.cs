/*
 * Keeps a shape's edges in a TDicList keyed by each edge's string Uid, so they can be walked in
 * insertion order through Seq or looked up by id through Dic. An edge added without a Uid gets one
 * from the UidCreator delegate, which is given the ids already in use. Write stores type number 0,
 * version 1, a count and each edge. ReadCreate checks the same numbers and rebuilds the list
 * through VEEdge.ReadCreate. CopyMember clones every edge, and equality compares the edges
 * position by position.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing.Drawing2D;
using WelmeRex.StdLib.ExCollections;
using WelmeRex.StdLib.BaseUtil;
using WelmeRex.StdLib.ExIOs;
using WelmeRex.StdLib.UniqueIDs;
using WelmeRex.ShapeLib.VEShapeCommons;

namespace WelmeRex.ShapeLib.VEShapes {
    public class VEEdges : IVEEdges, ICloneable {
        /// <summary>
        /// Receives the ids already present and is expected to return a fresh one, which Add then
        /// uses as the key for the new edge.
        /// </summary>
        public delegate string UidCreateFunc (IEnumerable<string> exist_uids);

        protected TDicList<string, IVEEdge> edges = new TDicList<string, IVEEdge>(TDicList<string, IVEEdge>.StrEquals);
        protected  UidCreateFunc     uid_create_func;

        public VEEdges() {}
        /// <summary>
        /// Every element must implement IUid&lt;string&gt;; its existing Uid becomes the key as it
        /// stands, and no id is generated for a null Uid here.
        /// </summary>
        public VEEdges(IEnumerable<IVEEdge> es) {
            foreach ( IVEEdge e in es ) {
                IUid<string> uid = (IUid <string> )e;
                edges.Add(uid.Uid, e);
                   }
               }
        public virtual int EdgesType { get { return 0; } }

        public IEnumerable<IVEEdge>          Members { get { foreach ( IVEEdge e in edges.Seq ) yield return e; } }
        public Dictionary<string, IVEEdge> Dic { get { return edges.Dic; } }
        public TDicList<string, IVEEdge> Container { get { return edges; } }
        public VEEdges.UidCreateFunc      UidCreator { get { return uid_create_func; }  set { uid_create_func = value; } }
        public int Count { get { return edges.Dic.Count; } }

        public void ForEach ( Action<IVEEdge> act ) {
            foreach ( IVEEdge e in edges.Seq ) act(e);
                }
        public void Add(IVEEdge e) {
            IUid<string> uid = (IUid <string> )e;
            // An edge without an id gets a generated one, written back into the edge before it is
            // stored; this requires UidCreator to be set.
            if ( uid.Uid == null ) {
                uid.Uid = uid_create_func( edges.Dic.Keys );
                   }
            edges.Add(uid.Uid, e);
                }

        public bool IsExistByID ( string nm ) {
            return edges.Dic.ContainsKey(nm);
                }

        public IVEEdge GetByID ( string nm )       {
            // Indexing the dictionary throws KeyNotFoundException for an unknown id; check with
            // IsExistByID first when the id may be missing.
            return edges.Dic[nm];
                }


        public void UpdateAllRefShape ( IVEShape shp ) {
            foreach ( IVEEdge member in Members ) {
                member.RefShape = shp;
                }
                }


        /// <summary>
        /// A null id never counts as referenced. Every member must implement IVEEdgeRefVertexIDs,
        /// or the cast throws.
        /// </summary>
        public bool IsReferenceVertex ( string vid ) {
            if ( vid == null ) return false;
            foreach ( IVEEdge member in Members ) {
                if ( ((IVEEdgeRefVertexIDs)member).VertexIDs.Contains ( vid ) ) return true;
                }
            return false;
                }


        public virtual void Write ( BinaryWriter w ) {
            w.Write ( EdgesType );
            const int version = 1;
            w.Write ( version );

            w.Write ( edges.Seq.Count );
            foreach ( IVEEdge e in edges.Seq ) {
                // Every member must be a VEEdge, because only that class's Write is called here.
                VEEdge edge = (VEEdge) e;
                edge.Write ( w );
                   }
                }


        public static VEEdges ReadCreate ( BinaryReader r ) {
            int edgtype = r.ReadInt32 ( );
            if ( edgtype != 0 ) throw new VerException ( typeof ( VEEdges ) );

            int version = r.ReadInt32 ( );
            if ( version != 1 ) throw new VerException ( typeof ( VEEdges ) );

            int cnt = r.ReadInt32 ( );
            List<IVEEdge> edges = new List<IVEEdge> (cnt);
            for ( int i = 0; i < cnt; ++i ) {
                // Each edge record must start with feature number 0 and then an edge type for
                // VEEdge.ReadCreate. Any other feature number, or a type for which that method
                // returns null, raises VerException.
                int feat = r.ReadInt32 ( );
                if ( feat == 0 ) {
                    int edgetype = r.ReadInt32 ( );
                    VEEdge e = VEEdge.ReadCreate ( r, edgetype );
                    if ( e == null ) throw new VerException ( typeof ( VEEdges ) );
                    edges.Add ( e );
                 } else {
                    throw new VerException(typeof(VEEdges));
                       }
                   }
            // The rebuilt collection has no UidCreator, so one must be set before edges without
            // ids are added.
            VEEdges ret = new VEEdges(edges);
            return ret;
                }


        public virtual bool CopyMember ( object src ) {
            if ( !( src is VEEdges ) ) return false;
            VEEdges s = (VEEdges) src;

            edges.Clear ( );
            edges.Seq.Capacity = s.Count;
            foreach ( IVEEdge e in s.Members ) {
                // Each edge is deep-copied through its own Clone and keeps its Uid as its key; the
                // id-generator delegate itself is shared with src.
                IVEEdge e2 = (IVEEdge) ((ICloneable) e).Clone ( );
                IUid<string> u = (IUid <string> ) e2;
                edges.Add ( u.Uid, e2 );
                   }

            uid_create_func = s.uid_create_func;
            return true;
                }

        public virtual object Clone ( ) {
            VEEdges ret = new VEEdges ( );
            ret.CopyMember(this);
            return ret;
                }


        public override int GetHashCode ( ) {
            // Only the first edge feeds the hash; an empty collection or a null first entry gives
            // 0.
            if ( edges.Seq.Count == 0 ) return 0;
            IVEEdge f = edges.Seq[0];
            if ( f == null ) return 0;
            return f.GetHashCode ( );
                }
        public override bool Equals ( object obj ) {
            if ( obj == null || GetType ( ) != obj.GetType ( ) ) return false;
            return equals_impl ( obj );
                }
        protected virtual bool equals_impl ( object obj ) {
            if ( !(obj is VEEdges) ) return false;
            VEEdges t = (VEEdges) obj;

            // Order matters: the same edges in a different sequence are not equal.
            if ( this.edges.Dic.Count != t.edges.Dic.Count ) return false;
            if ( this.edges.Seq.Count != t.edges.Seq.Count ) return false;
            for ( int i = 0; i < this.edges.Seq.Count; ++i ) {
                IVEEdge x = this.edges.Seq[i];
                IVEEdge y = t.edges.Seq[i];
                if ( ! Object.Equals ( x, y ) ) return false;
                   }

            return true;
                 }
    }
}
