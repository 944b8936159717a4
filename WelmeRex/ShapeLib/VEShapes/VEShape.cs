/*
 * Represents a shape as an id plus a vertex collection and an edge collection, whose members point
 * back to the shape through RefShape. Write stores type number 0, version 1, the nullable id, and
 * then the vertexes and edges. ReadCreate reads that record and calls UpdateRefShape so the new
 * members refer to the new shape. CopyMember does the same after cloning both collections.
 * GetShapeRange computes the bounding box of the vertex positions across a list of shapes.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using WelmeRex.StdLib.BaseUtil;
using WelmeRex.StdLib.ExIOs;
using WelmeRex.StdLib.UniqueIDs;
using WelmeRex.ShapeLib.VEShapeCommons;

namespace WelmeRex.ShapeLib.VEShapes {
    public class VEShape : IVEShape, IUid<string>, ICloneable, ICopyMember {
        protected string      uid;
        protected VEVertexes    verts;
        protected VEEdges    edges;

        public VEShape() {}
        public VEShape ( VEVertexes v, VEEdges p ) {
            verts = v;
            edges    = p;
                }


        public virtual int ShapeType { get { return 0; } }
        public string Uid { get { return uid; }
                                          // The setter stores a separate copy of the string and
                                          // accepts null.
                                          set { if ( value == null ) uid = null;  else uid = string.Copy ( value ); } }
        public IVEVertexes Vertexes { get { return verts; } }
        public IVEEdges    Edges    { get { return edges; } }


        public void Setup ( VEVertexes vs, VEEdges es ) { verts = vs; edges = es; }


        /// <summary>指定エッジに対応するすべての図形配置済み頂点の配置座標の配列を返す</summary>
        /// <remarks>頂点は配置座標に依存するが、図形配置座標は与えられない。図形配置座標 + 頂点 ＝ 頂点配置座標である。</remarks>
        public Point[] GetVertexPointByEdge(IVEEdge edge) {
            // The edge must implement IVEEdgeRefVertexIDs, and the points come back in the order
            // of its vertex ids.
            string[] vids = ((IVEEdgeRefVertexIDs)edge).VertexIDs.ToArray();
            Point[] pts = verts.PointArray(this, vids);
            return pts;
                }


        /// <summary>アタッチ図形のコンテナ情報を設定</summary>
        /// <remarks>コンストラクタでは設定できないので事後的に設定する</remarks>
        public void UpdateRefShape ( ) {
            verts.UpdateAllRefShape ( this );
               edges.UpdateAllRefShape ( this );
            }


        public virtual void Write ( BinaryWriter w ) {
            w.Write ( ShapeType );

            const int version = 1;
            w.Write ( version );

            NullSerialize.Write ( w, uid );

            verts.Write ( w );
            edges.Write ( w );
            }


        /// <summary>
        /// Starts at the version number, so the shape type must already have been read. Unlike
        /// ReadCreate, it does not call UpdateRefShape.
        /// </summary>
        public virtual void Read ( BinaryReader r ) {
            int version = r.ReadInt32 ( );
            if ( version != 1 ) throw new VerException ( typeof ( VEShape ) );

            Uid = NullSerialize.ReadString ( r );

            verts = VEVertexes.ReadCreate ( r );
            edges = VEEdges.ReadCreate    ( r );
            }
        public static VEShape ReadCreate ( BinaryReader r ) {
            int settype = r.ReadInt32 ( );
            if ( settype != 0 ) throw new VerException ( typeof ( VEShape ) );

            int version = r.ReadInt32 ( );
            if ( version != 1 ) throw new VerException ( typeof ( VEShape ) );

            string u = NullSerialize.ReadString ( r );

            VEVertexes v = VEVertexes.ReadCreate ( r );
            VEEdges    p = VEEdges.ReadCreate    ( r );

            VEShape s = new VEShape ( v, p ) { Uid = u };
            s.UpdateRefShape ( );

            return s;
                }


        public virtual bool CopyMember ( object src ) {
            if ( ! ( src is VEShape ) ) return false;
            VEShape s = (VEShape) src;

            VEVertexes v = (VEVertexes) s.Vertexes;
            VEEdges    w = (VEEdges) s.Edges;

            verts = (VEVertexes) v.Clone ( );
            edges = (VEEdges) w.Clone ( );
            Uid = s.Uid;
            // Sets the RefShape of every cloned vertex and edge to this shape rather than to src.
            Vertexes.UpdateAllRefShape ( this );
            Edges.UpdateAllRefShape ( this );

            verts.UidCreator = s.verts.UidCreator;
            edges.UidCreator = s.edges.UidCreator;

            return true;
                }
        public virtual object Clone ( ) {
            VEShape ret = new VEShape();
            ret.CopyMember ( this );
            return ret;
                   }


        public override int GetHashCode ( ) {
            // A null Uid hashes to 0.
            if ( Uid == null ) return 0;
            return Uid.GetHashCode ( );
                   }
        public override bool Equals ( object obj ) {
            if ( obj == null || GetType() != obj.GetType() ) return false;
            return equals_impl ( obj );
                }
        protected virtual bool equals_impl ( object obj ) {
            if ( !(obj is VEShape) ) return false;
            VEShape t = (VEShape) obj;

            // Uids are compared by string value, so two null ids count as equal.
            if ( this.Uid != t.Uid ) return false;
            if ( ! Object.Equals ( this.verts, t.verts ) ) return false;
            if ( ! Object.Equals ( this.edges, t.edges ) ) return false;

            return true;
                }


        /// <summary>
        /// Returns the smallest rectangle that contains every vertex position of every shape, with
        /// both sides counted inclusively.
        /// </summary>
        public static System.Drawing.Rectangle GetShapeRange<TShp> ( List<TShp> shps ) where TShp : IVEShape {
            Point ptMin;
            Point ptMax;

            // The lambda captures bfirst and shares it across all shapes, so the very first vertex
            // found in any shape seeds both corners.
            bool bfirst = true;
            ptMin = new Point ();
            ptMax = new Point ();
            foreach ( TShp shp in shps ) {
                shp.Vertexes.ForEach ((IVEVertex vert) => {
                    if ( bfirst ) {
                           var p = vert.GetPos(shp);
                        ptMin = p;
                        ptMax = p;
                        bfirst = false;
                        return;
                           }
                    Point v = vert.GetPos(shp);
                    if ( ptMin.X > v.X ) ptMin.X = v.X;
                    if ( ptMin.Y > v.Y ) ptMin.Y = v.Y;
                    if ( ptMax.X < v.X ) ptMax.X= v.X;
                    if ( ptMax.Y < v.Y ) ptMax.Y= v.Y;
                } );
                   }

                   Size sz = new Size ( ptMax.X-ptMin.X, ptMax.Y-ptMin.Y );
                // Adding one makes the extent inclusive: min (2,3) and max (10,7) give a Rectangle
                // at (2,3) of size 9 by 5. With no vertices at all, the result is at (0,0) with
                // size 1 by 1.
                sz.Width  ++;
                sz.Height ++;

                 Rectangle ret = new Rectangle( ptMin, sz );
            return ret;
                }
        }
}
