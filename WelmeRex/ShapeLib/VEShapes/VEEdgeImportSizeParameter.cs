/*
 * Extends the edge size parameter with the size the image had when imported. Each of
 * serialization, copying, cloning and equality handles the base first and then this extra field.
 * Write and Read must keep the same field order, because the stream carries no names. Equality
 * also requires the same runtime type, while hashing leaves the import size out.
 */
using System;
using System.IO;
using WelmeRex.StdLib.BaseUtil;
using WelmeRex.StdLib.ExIOs;

namespace WelmeRex.ShapeLib.VEShapes {
    /// <summary>
    /// Edge size of an imported image together with the image's own size; both default to
    /// 100 × 100.
    /// </summary>
    public class VEEdgeImportSizeParameter : VEEdgeSizeParameter {
        protected System.Drawing.Size import_size = new System.Drawing.Size(100, 100);

        public VEEdgeImportSizeParameter() {}
        /// <summary>
        /// Sets both the edge size and the import size.
        /// </summary>
        public VEEdgeImportSizeParameter ( int w, int h ) : base ( w, h ) {
            import_size.Width = w;
            import_size.Height = h;
                }


        public System.Drawing.Size ImportSize { get { return import_size; } set { import_size = value; } }


        /// <summary>
        /// Layout: the size record, then version 1 and the import width and height as Int32.
        /// </summary>
        public override void Write ( BinaryWriter w ) {
            base.Write ( w );

            const int version = 1;
            w.Write ( version );

            w.Write ( ImportSize.Width );
            w.Write ( ImportSize.Height );
                }

        public override void Read ( BinaryReader r ) {
            base.Read ( r );

            int version = r.ReadInt32 ( );
            // Any other version raises VerException after the base part has already been consumed
            // from the stream.
            if ( version != 1 ) throw new VerException ( typeof ( VEEdgeImportSizeParameter ) );

            import_size.Width  = r.ReadInt32 ( );
            import_size.Height = r.ReadInt32 ( );
               }
        /// <summary>
        /// new hides the base ReadCreate, so the static type used in the call decides which object
        /// is built.
        /// </summary>
        public static new VEEdgeImportSizeParameter ReadCreate ( BinaryReader r ) {
            VEEdgeImportSizeParameter ret = new VEEdgeImportSizeParameter();
            ret.Read ( r );
            return ret;
                }


        public override bool CopyMember ( object src ) {
            // A source of another type returns false before anything is copied, including the base
            // fields.
            if ( !( src is VEEdgeImportSizeParameter ) ) return false;
            VEEdgeImportSizeParameter s = (VEEdgeImportSizeParameter) src;

            base.CopyMember ( src );
            import_size.Width  = s.ImportSize.Width;
            import_size.Height = s.ImportSize.Height;
            return true;
                }
        public override object Clone ( ) {
            VEEdgeImportSizeParameter ret = new VEEdgeImportSizeParameter ();
            ret.CopyMember ( this );
            return ret;
                }


        public override int GetHashCode ( ) {
            // Objects that differ only in import size hash alike, which is allowed because equal
            // objects still get equal hashes.
            return base.GetHashCode ( );
                }
        public override bool Equals ( object obj ) {
            if ( obj == null || GetType() != obj.GetType() ) return false;
            return equals_impl( obj );
                }
        protected override bool equals_impl ( object obj ) {
            if ( ! ( obj is VEEdgeImportSizeParameter ) ) return false;
            if ( ! base.equals_impl ( obj ) ) return false;
            VEEdgeImportSizeParameter t = (VEEdgeImportSizeParameter) obj;
            if ( this.ImportSize != t.ImportSize ) return false;
            return true;
                }
        }
}
