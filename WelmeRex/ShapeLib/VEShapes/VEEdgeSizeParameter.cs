/*
 * Holds one width-and-height pair for an edge, 100 by 100 by default, and gives it versioned
 * binary storage, member-wise copy, cloning and value equality. Write emits version number 1 and
 * then the width and height as 32-bit integers, and Read expects exactly that layout. Clone builds
 * a default instance and fills it through CopyMember. Equals accepts only the same runtime type
 * before comparing sizes in equals_impl.
 */
using System;
using System.IO;
using WelmeRex.StdLib.BaseUtil;
using WelmeRex.StdLib.ExIOs;

namespace WelmeRex.ShapeLib.VEShapes {
    public class VEEdgeSizeParameter : ICopyMember, ICloneable {
        protected System.Drawing.Size edge_size = new System.Drawing.Size(100, 100);

        public VEEdgeSizeParameter() {}
        public VEEdgeSizeParameter ( int w, int h ) {
            edge_size.Width = w;
            edge_size.Height = h;
                }


        /// <summary>
        /// Size is a struct, so the getter hands out a copy: changing Width on the returned value
        /// leaves this object untouched, and a whole new Size must be assigned instead.
        /// </summary>
        public System.Drawing.Size EdgeSize { get { return edge_size; } set { edge_size = value; } }


        public virtual void Write ( BinaryWriter w ) {
            const int version = 1;
            w.Write ( version );

            w.Write ( EdgeSize.Width );
            w.Write ( EdgeSize.Height );
                }

        public virtual void Read ( BinaryReader r ) {
            int version = r.ReadInt32 ( );
            if ( version != 1 ) throw new VerException ( typeof ( VEEdgeSizeParameter ) );

            edge_size.Width  = r.ReadInt32 ( );
            edge_size.Height = r.ReadInt32 ( );
               }
        public static VEEdgeSizeParameter ReadCreate ( BinaryReader r ) {
            VEEdgeSizeParameter ret = new VEEdgeSizeParameter();
            ret.Read ( r );
            return ret;
                }


        /// <summary>
        /// Returns false and changes nothing when src is not this type or a subclass of it.
        /// </summary>
        public virtual bool CopyMember ( object src ) {
            if ( !( src is VEEdgeSizeParameter ) ) return false;
            VEEdgeSizeParameter s = (VEEdgeSizeParameter) src;

            edge_size.Width  = s.EdgeSize.Width;
            edge_size.Height = s.EdgeSize.Height;
            return true;
                }
        public virtual object Clone ( ) {
            VEEdgeSizeParameter ret = new VEEdgeSizeParameter ();
            ret.CopyMember ( this );
            return ret;
                }


        public override int GetHashCode ( ) {
            return EdgeSize.GetHashCode ( );
                }
        public override bool Equals ( object obj ) {
            if ( obj == null || GetType() != obj.GetType() ) return false;
            return equals_impl( obj );
                }
        protected virtual bool equals_impl ( object obj ) {
            if ( ! ( obj is VEEdgeSizeParameter ) ) return false;
            VEEdgeSizeParameter t = (VEEdgeSizeParameter) obj;
            if ( this.EdgeSize != t.EdgeSize ) return false;
            return true;
                }
        }
}
