/*
 * Holds an integer edge radius, saved as a version-1 Int32 block, copied member by member and
 * compared by value.
 */
using System;
using System.IO;
using WelmeRex.StdLib.BaseUtil;
using WelmeRex.StdLib.ExIOs;

namespace WelmeRex.ShapeLib.VEShapes {
    /// <summary>
    /// Radius of an edge; defaults to 100.
    /// </summary>
    public class VEEdgeRadiusParameter : ICopyMember, ICloneable {
        /// <summary>
        /// The parameterless constructor keeps this default, and Clone and ReadCreate both
        /// overwrite it right after construction.
        /// </summary>
        protected int radius = 100;

        public VEEdgeRadiusParameter() {}


        public int Radius { get { return radius; } set { radius = value; } }


        /// <summary>
        /// Layout: version 1, then the radius as Int32, in the order Read expects.
        /// </summary>
        public virtual void Write ( BinaryWriter w ) {
            const int version = 1;
            w.Write ( version );

            w.Write ( Radius );
                }

        public virtual void Read ( BinaryReader r ) {
            int version = r.ReadInt32 ( );
            // Any version other than 1 throws before the radius is read, so the field keeps its
            // old value.
            if ( version != 1 ) throw new VerException ( typeof ( VEEdgeRadiusParameter ) );

            radius = r.ReadInt32 ( );
               }
        public static VEEdgeRadiusParameter ReadCreate ( BinaryReader r ) {
            VEEdgeRadiusParameter ret = new VEEdgeRadiusParameter();
            ret.Read ( r );
            return ret;
                }


        public virtual bool CopyMember ( object src ) {
            // A derived-type source also passes this check, but only its radius is copied here.
            if ( !( src is VEEdgeRadiusParameter ) ) return false;
            VEEdgeRadiusParameter s = (VEEdgeRadiusParameter) src;

            radius = s.Radius;
            return true;
                }
        public virtual object Clone ( ) {
            VEEdgeRadiusParameter ret = new VEEdgeRadiusParameter ();
            ret.CopyMember ( this );
            return ret;
                }


        public override int GetHashCode ( ) {
            // Hashes the same value that equals_impl compares, so equal instances hash alike.
            return Radius.GetHashCode ( );
                }
        public override bool Equals ( object obj ) {
            // Runtime types must match exactly, so a subclass instance never equals a base
            // instance.
            if ( obj == null || GetType() != obj.GetType() ) return false;
            return equals_impl( obj );
                }
        protected virtual bool equals_impl ( object obj ) {
            if ( ! ( obj is VEEdgeRadiusParameter ) ) return false;
            VEEdgeRadiusParameter t = (VEEdgeRadiusParameter) obj;
            if ( this.Radius != t.Radius ) return false;
            return true;
                }
        }
}
