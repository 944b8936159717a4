/*
 * Defines rotation rules that turn a vertex's index offset by an angle taken from the shape. The
 * abstract base fixes the saved layout and picks the subclass to read by its class id. VEElemRotP2
 * is the one concrete rule: it takes its angle from the positions of two vertices it names by id.
 * Equality first requires the same runtime type and then compares the fields.
 */
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.StdLib.ExIOs;
using WelmeRex.StdLib.BaseUtil;
using System.IO;
using System;
using System.Drawing;


namespace WelmeRex.ShapeLib.VEShapeElements
{
    /// <summary>
    /// Rotation rule: turns the index offset of a vertex; the base position is never rotated.
    /// </summary>
    public abstract class VEElemRotation : ICloneable, ICopyMember
    {
        public abstract VEElementConst.ElementTypes ElementType { get; }

        public abstract Point RotatePos(Point pt, IVEShape shp);
        /// <summary>
        /// Inverse of RotatePos, used when a moved vertex gives back its offset.
        /// </summary>
        public abstract Point ReverseRotatePos(Point pt, IVEShape shp);
        public abstract void UpdateShapeVertID(string uid_old, string uid_new);

        //----------------------------------------------------------------
        /// <summary>
        /// Layout: class id, version 1, then the fields of the rule.
        /// </summary>
        public abstract void Write(BinaryWriter w);
        public abstract void Read(BinaryReader r);
        public static VEElemRotation ReadCreate(BinaryReader r)
        {
            // Write puts the class id first, so it is read here; the subclass Read then starts at
            // the version word.
            int clsID = r.ReadInt32();
            switch((VEElementConst.ElementTypes)clsID)
            {
            case VEElementConst.ElementTypes.RotationP2:
                VEElemRotP2 er = new VEElemRotP2();
                er.Read(r);
                return er;
            default:
                // Any class id other than RotationP2 throws VerException, so nothing after it in
                // the stream is read.
                throw new VerException(typeof(VEElemRotation));
            }
        }
        //----------------------------------------------------------------
        public abstract bool CopyMember(object src);
        public abstract Object Clone();

        public override bool Equals(object obj)
        {
            // Because the runtime types already match, equals_impl can cast obj without checking
            // it again.
            if((obj == null) || this.GetType() != obj.GetType())
            {
                return false;
            }
            return equals_impl(obj);
        }
        public override int GetHashCode()
        {
            // Equal objects have the same runtime type and so the same ElementType, which keeps
            // this hash consistent with Equals.
            return ElementType.GetHashCode();
        }
        protected abstract bool equals_impl(object obj);
    }

    /// <summary>
    /// The angle is the direction from the first referenced vertex to the second, so an offset
    /// (x,0) points along that line.
    /// </summary>
    public class VEElemRotP2 : VEElemRotation
    {
        public VEElemRotP2()
        {
        }
        public override VEElementConst.ElementTypes ElementType { get { return VEElementConst.ElementTypes.RotationP2; } }
        public string VertID1 { get; set; }
        public string VertID2 { get; set; }

        /// <summary>
        /// Angle in radians; coinciding vertices give 0.
        /// </summary>
        private double angle(IVEShape shp)
        {
            Point p1 = shp.Vertexes.GetByID(VertID1).GetPos(shp);
            Point p2 = shp.Vertexes.GetByID(VertID2).GetPos(shp);
            // Example: the first vertex at (0,0) and the second at (10,10) give Atan2(10,10) =
            // π/4.
            return Math.Atan2(p2.Y - p1.Y, p2.X - p1.X);
        }
        /// <summary>
        /// Example: with the second vertex straight below the first (a quarter turn), (3,0) becomes (0,3).
        /// </summary>
        public override Point RotatePos(Point pt, IVEShape shp)
        {
            return rotate(pt, angle(shp));
        }
        public override Point ReverseRotatePos(Point pt, IVEShape shp)
        {
            return rotate(pt, -angle(shp));
        }
        /// <summary>
        /// This is the standard rotation formula with y pointing down, so a positive angle turns
        /// clockwise on screen. Example: π/4 turns (2,0) into (1.414,1.414), which rounds to (1,1);
        /// turning that back by -π/4 gives (1.414,0), which rounds to (1,0), so a round trip can
        /// lose the original offset.
        /// </summary>
        private static Point rotate(Point pt, double rad)
        {
            double c = Math.Cos(rad);
            double s = Math.Sin(rad);
            return new Point((int)Math.Round(pt.X * c - pt.Y * s), (int)Math.Round(pt.X * s + pt.Y * c));
        }
        /// <summary>
        /// Each id is checked on its own, so a rule that names the same vertex twice has both ids
        /// renamed.
        /// </summary>
        public override void UpdateShapeVertID(string uid_old, string uid_new)
        {
            if(VertID1 == uid_old)VertID1 = uid_new;
            if(VertID2 == uid_old)VertID2 = uid_new;
        }
        public override void Write(BinaryWriter w)
        {
            w.Write((int)ElementType);
            int ver = 1;
            w.Write(ver);
            NullSerialize.Write(w, VertID1);
            NullSerialize.Write(w, VertID2);
        }
        public override void Read(BinaryReader r)
        {
            // ReadCreate has already read the class id, so the stream is now positioned at the
            // version word.
            int ver = r.ReadInt32();
            if(ver != 1)throw new VerException(typeof(VEElemRotP2));
            VertID1 = NullSerialize.ReadString(r);
            VertID2 = NullSerialize.ReadString(r);
        }
        public override bool CopyMember(object src)
        {
            // A source of any other type returns false and leaves this object unchanged.
            if(!(src is VEElemRotP2))return false;
            VEElemRotP2 er = (VEElemRotP2)src;
            VertID1 = er.VertID1;
            VertID2 = er.VertID2;
            return true;
        }
        public override Object Clone()
        {
            VEElemRotP2 er = new VEElemRotP2();
            // Clone reuses CopyMember, so a new field needs adding only there to be cloned too.
            er.CopyMember(this);
            return er;
        }
        protected override bool equals_impl(object obj)
        {
            // Equals has already checked that the runtime types match, so this cast cannot fail
            // when it is reached through Equals.
            VEElemRotP2 er = (VEElemRotP2)obj;
            return VertID1 == er.VertID1 && VertID2 == er.VertID2;
        }
    }
}
