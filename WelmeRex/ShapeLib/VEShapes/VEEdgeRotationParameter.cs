/*
 * Holds an edge rotation angle in degrees, saved as a version-1 double block, copied member by
 * member and compared by exact value. GetRotationDegree is virtual and takes the shape, but this
 * base version ignores the shape and returns the stored angle.
 */
using System;
using System.IO;
using WelmeRex.StdLib.BaseUtil;
using WelmeRex.StdLib.ExIOs;
using WelmeRex.ShapeLib.VEShapeCommons;

namespace WelmeRex.ShapeLib.VEShapes {
    /// <summary>
    /// Rotation of an edge about its centre point, in degrees; defaults to 0.
    /// </summary>
    public class VEEdgeRotationParameter : ICopyMember, ICloneable {
        /// <summary>
        /// The constructor keeps this 0-degree default, and ReadCreate and Clone overwrite it after
        /// construction.
        /// </summary>
        protected double rotation_degree = 0.0;

        public VEEdgeRotationParameter() {}


        public double RotationDegree { get { return rotation_degree; } set { rotation_degree = value; } }

        /// <summary>
        /// Degrees to turn the edge drawn in the given shape.
        /// </summary>
        public virtual double GetRotationDegree ( IVEShape shp ) {
            // The shape argument is not used here.
            return rotation_degree;
                }


        /// <summary>
        /// Layout: version 1, then the degrees as a double, in the order Read expects.
        /// </summary>
        public virtual void Write ( BinaryWriter w ) {
            const int version = 1;
            w.Write ( version );

            w.Write ( rotation_degree );
                }

        public virtual void Read ( BinaryReader r ) {
            int version = r.ReadInt32 ( );
            // Any version other than 1 throws VerException before the angle is read.
            if ( version != 1 ) throw new VerException ( typeof ( VEEdgeRotationParameter ) );

            // Reads the eight-byte double that Write emits.
            rotation_degree = r.ReadDouble ( );
               }
        public static VEEdgeRotationParameter ReadCreate ( BinaryReader r ) {
            VEEdgeRotationParameter ret = new VEEdgeRotationParameter();
            ret.Read ( r );
            return ret;
                }


        public virtual bool CopyMember ( object src ) {
            if ( !( src is VEEdgeRotationParameter ) ) return false;
            VEEdgeRotationParameter s = (VEEdgeRotationParameter) src;

            rotation_degree = s.RotationDegree;
            return true;
                }
        public virtual object Clone ( ) {
            VEEdgeRotationParameter ret = new VEEdgeRotationParameter ();
            ret.CopyMember ( this );
            return ret;
                }


        public override int GetHashCode ( ) {
            // Hashes the same angle that equals_impl compares.
            return RotationDegree.GetHashCode ( );
                }
        public override bool Equals ( object obj ) {
            if ( obj == null || GetType() != obj.GetType() ) return false;
            return equals_impl( obj );
                }
        protected virtual bool equals_impl ( object obj ) {
            if ( ! ( obj is VEEdgeRotationParameter ) ) return false;
            VEEdgeRotationParameter t = (VEEdgeRotationParameter) obj;
            // Exact floating-point comparison: 15.5 equals only 15.5, not a value that differs
            // from it by rounding.
            if ( this.RotationDegree != t.RotationDegree ) return false;
            return true;
                }
        }
}
