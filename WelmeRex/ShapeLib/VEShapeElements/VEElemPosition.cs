/*
 * Computes the base point of an indexed vertex from one or two vertices of the shape, which it
 * looks up by id through shp.Vertexes.GetByID and GetPos, and persists those references. Four
 * rules share the abstract class: one vertex, the midpoint of two, a start, centre or end choice
 * on two, and a point at a ratio along two. Only the ratio rule changes itself in SetBasePos; the
 * others ignore the given point and return their computed base. UpdateShapeVertID keeps the
 * references in step when a vertex id is renamed. Loading must go through ReadCreate, since each
 * Read starts after the class id.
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
    /// Base position rule: gives the point an indexed vertex is placed from, taken from vertices
    /// of the shape referenced by id.
    /// </summary>
    public abstract class VEElemPosition : ICloneable, ICopyMember
    {
        public abstract VEElementConst.ElementTypes ElementType { get; }

        public abstract Point GetBasePos(IVEShape shp, IVEVertex v);
        /// <summary>
        /// Takes in the point the vertex is moved to and returns the base actually used; the
        /// caller keeps the rest (pt - base) as the index offset.
        /// </summary>
        public abstract Point SetBasePos(IVEShape shp, IVEVertex v, Point pt);
        public abstract void UpdateShapeVertID(string uid_old, string uid_new);

        //----------------------------------------------------------------
        /// <summary>
        /// Layout: class id, version 1, then the fields of the rule.
        /// </summary>
        public abstract void Write(BinaryWriter w);
        /// <summary>
        /// The class id is not read here; ReadCreate consumes it first.
        /// </summary>
        public abstract void Read(BinaryReader r);
        /// <summary>
        /// The id selects one of the four rules, whose Read then takes the version and fields. An
        /// unknown id throws VerException before any object is created.
        /// </summary>
        public static VEElemPosition ReadCreate(BinaryReader r)
        {
            VEElemPosition ep;
            int clsID = r.ReadInt32();
            switch((VEElementConst.ElementTypes)clsID)
            {
            case VEElementConst.ElementTypes.PositionP1:
                ep = new VEElemPosP1();
                break;
            case VEElementConst.ElementTypes.PositionP2Center:
                ep = new VEElemPosP2Center();
                break;
            case VEElementConst.ElementTypes.PositionP2Sce:
                ep = new VEElemPosP2Sce();
                break;
            case VEElementConst.ElementTypes.PositionP2Ratio:
                ep = new VEElemPosP2Ratio();
                break;
            default:
                throw new VerException(typeof(VEElemPosition));
            }
            ep.Read(r);
            return ep;
        }
        //----------------------------------------------------------------
        public abstract bool CopyMember(object src);
        public abstract Object Clone();

        /// <summary>
        /// Differing runtime types are rejected here, so each equals_impl casts obj without
        /// checking.
        /// </summary>
        public override bool Equals(object obj)
        {
            if((obj == null) || this.GetType() != obj.GetType())
            {
                return false;
            }
            return equals_impl(obj);
        }
        /// <summary>
        /// Rules of one type all share a hash, which agrees with Equals because that also requires
        /// equal types.
        /// </summary>
        public override int GetHashCode()
        {
            return ElementType.GetHashCode();
        }
        protected abstract bool equals_impl(object obj);
    }

    /// <summary>
    /// Base is the position of one referenced vertex.
    /// </summary>
    public class VEElemPosP1 : VEElemPosition
    {
        public VEElemPosP1()
        {
        }
        public override VEElementConst.ElementTypes ElementType { get { return VEElementConst.ElementTypes.PositionP1; } }
        public string VertID { get; set; }

        /// <summary>
        /// The vertex is looked up and placed on every call, so the base follows the referenced
        /// vertex when it moves.
        /// </summary>
        public override Point GetBasePos(IVEShape shp, IVEVertex v)
        {
            return shp.Vertexes.GetByID(VertID).GetPos(shp);
        }
        /// <summary>
        /// pt is ignored because this base cannot move on its own, so the whole move ends up in the
        /// caller's index offset.
        /// </summary>
        public override Point SetBasePos(IVEShape shp, IVEVertex v, Point pt)
        {
            return GetBasePos(shp, v);
        }
        public override void UpdateShapeVertID(string uid_old, string uid_new)
        {
            // Only an exact match with the old id is replaced.
            if(VertID == uid_old)VertID = uid_new;
        }
        public override void Write(BinaryWriter w)
        {
            w.Write((int)ElementType);
            int ver = 1;
            w.Write(ver);
            // The id is written through NullSerialize, and Read reads it back with
            // NullSerialize.ReadString in the same order.
            NullSerialize.Write(w, VertID);
        }
        public override void Read(BinaryReader r)
        {
            int ver = r.ReadInt32();
            if(ver != 1)throw new VerException(typeof(VEElemPosP1));
            VertID = NullSerialize.ReadString(r);
        }
        public override bool CopyMember(object src)
        {
            if(!(src is VEElemPosP1))return false;
            VertID = ((VEElemPosP1)src).VertID;
            return true;
        }
        public override Object Clone()
        {
            VEElemPosP1 ep = new VEElemPosP1();
            ep.CopyMember(this);
            return ep;
        }
        protected override bool equals_impl(object obj)
        {
            VEElemPosP1 ep = (VEElemPosP1)obj;
            return VertID == ep.VertID;
        }
    }

    /// <summary>
    /// Base is the midpoint of two referenced vertices.
    /// </summary>
    public class VEElemPosP2Center : VEElemPosition
    {
        public VEElemPosP2Center()
        {
        }
        public override VEElementConst.ElementTypes ElementType { get { return VEElementConst.ElementTypes.PositionP2Center; } }
        public string VertID1 { get; set; }
        public string VertID2 { get; set; }

        /// <summary>
        /// Example: (0,0) and (11,20) give (5,10); halves are cut toward zero.
        /// </summary>
        public override Point GetBasePos(IVEShape shp, IVEVertex v)
        {
            Point p1 = shp.Vertexes.GetByID(VertID1).GetPos(shp);
            Point p2 = shp.Vertexes.GetByID(VertID2).GetPos(shp);
            return new Point((p1.X + p2.X) / 2, (p1.Y + p2.Y) / 2);
        }
        /// <summary>
        /// As with one vertex, the midpoint cannot be dragged, so pt is ignored.
        /// </summary>
        public override Point SetBasePos(IVEShape shp, IVEVertex v, Point pt)
        {
            return GetBasePos(shp, v);
        }
        public override void UpdateShapeVertID(string uid_old, string uid_new)
        {
            // Both ids are checked separately, so a rule that refers twice to the same vertex has
            // both references replaced.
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
            int ver = r.ReadInt32();
            if(ver != 1)throw new VerException(typeof(VEElemPosP2Center));
            VertID1 = NullSerialize.ReadString(r);
            VertID2 = NullSerialize.ReadString(r);
        }
        public override bool CopyMember(object src)
        {
            if(!(src is VEElemPosP2Center))return false;
            VEElemPosP2Center ep = (VEElemPosP2Center)src;
            VertID1 = ep.VertID1;
            VertID2 = ep.VertID2;
            return true;
        }
        public override Object Clone()
        {
            VEElemPosP2Center ep = new VEElemPosP2Center();
            ep.CopyMember(this);
            return ep;
        }
        protected override bool equals_impl(object obj)
        {
            VEElemPosP2Center ep = (VEElemPosP2Center)obj;
            return VertID1 == ep.VertID1 && VertID2 == ep.VertID2;
        }
    }

    /// <summary>
    /// Base is the start, the centre or the end of the line between two referenced vertices.
    /// </summary>
    public class VEElemPosP2Sce : VEElemPosition
    {
        /// <summary>
        /// Write stores these numeric values in the stream, so renumbering them changes the meaning
        /// of saved data.
        /// </summary>
        public enum Sces
        {
            Start = 0,
            Center = 1,
            End = 2
        }
        public VEElemPosP2Sce()
        {
        }
        public override VEElementConst.ElementTypes ElementType { get { return VEElementConst.ElementTypes.PositionP2Sce; } }
        public string VertID1 { get; set; }
        public string VertID2 { get; set; }
        public Sces Sce { get; set; }

        public override Point GetBasePos(IVEShape shp, IVEVertex v)
        {
            Point p1 = shp.Vertexes.GetByID(VertID1).GetPos(shp);
            Point p2 = shp.Vertexes.GetByID(VertID2).GetPos(shp);
            // Center gives the same result as VEElemPosP2Center. Start, and any value outside the
            // enum, fall through to the first vertex.
            switch(Sce)
            {
            case Sces.Center:
                return new Point((p1.X + p2.X) / 2, (p1.Y + p2.Y) / 2);
            case Sces.End:
                return p2;
            default:
                return p1;
            }
        }
        public override Point SetBasePos(IVEShape shp, IVEVertex v, Point pt)
        {
            return GetBasePos(shp, v);
        }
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
            w.Write((int)Sce);
        }
        public override void Read(BinaryReader r)
        {
            int ver = r.ReadInt32();
            if(ver != 1)throw new VerException(typeof(VEElemPosP2Sce));
            VertID1 = NullSerialize.ReadString(r);
            VertID2 = NullSerialize.ReadString(r);
            // The stored int is cast back without a range check; an unknown number behaves as
            // Start in GetBasePos.
            Sce = (Sces)r.ReadInt32();
        }
        public override bool CopyMember(object src)
        {
            if(!(src is VEElemPosP2Sce))return false;
            VEElemPosP2Sce ep = (VEElemPosP2Sce)src;
            VertID1 = ep.VertID1;
            VertID2 = ep.VertID2;
            Sce = ep.Sce;
            return true;
        }
        public override Object Clone()
        {
            VEElemPosP2Sce ep = new VEElemPosP2Sce();
            ep.CopyMember(this);
            return ep;
        }
        protected override bool equals_impl(object obj)
        {
            VEElemPosP2Sce ep = (VEElemPosP2Sce)obj;
            return VertID1 == ep.VertID1 && VertID2 == ep.VertID2 && Sce == ep.Sce;
        }
    }

    /// <summary>
    /// Base lies on the line between two referenced vertices at Ratio: 0 is the first vertex,
    /// 1 the second.
    /// </summary>
    public class VEElemPosP2Ratio : VEElemPosition
    {
        public VEElemPosP2Ratio()
        {
        }
        public override VEElementConst.ElementTypes ElementType { get { return VEElementConst.ElementTypes.PositionP2Ratio; } }
        public string VertID1 { get; set; }
        public string VertID2 { get; set; }
        public double Ratio { get; set; }

        /// <summary>
        /// Example: (0,0) and (100,60) at ratio 0.25 give (25,15); results are rounded to whole points.
        /// </summary>
        public override Point GetBasePos(IVEShape shp, IVEVertex v)
        {
            Point p1 = shp.Vertexes.GetByID(VertID1).GetPos(shp);
            Point p2 = shp.Vertexes.GetByID(VertID2).GetPos(shp);
            // Ratio is not clamped, so a value below 0 or above 1 puts the base on the line
            // extended past a vertex.
            return new Point(p1.X + (int)Math.Round((p2.X - p1.X) * Ratio),
                             p1.Y + (int)Math.Round((p2.Y - p1.Y) * Ratio));
        }
        /// <summary>
        /// The point is projected on the line and Ratio is set to the projection, so the vertex
        /// slides along the line; when both vertices coincide Ratio is kept.
        /// </summary>
        public override Point SetBasePos(IVEShape shp, IVEVertex v, Point pt)
        {
            Point p1 = shp.Vertexes.GetByID(VertID1).GetPos(shp);
            Point p2 = shp.Vertexes.GetByID(VertID2).GetPos(shp);
            double dx = p2.X - p1.X;
            double dy = p2.Y - p1.Y;
            // A squared length of zero means the two vertices coincide, so there is no direction
            // to project on.
            double len2 = dx * dx + dy * dy;
            if(len2 != 0)
            {
                // Example: p1 (0,0), p2 (100,0) and pt (30,40) give (30*100 + 40*0) / 10000 = 0.3.
                // The base becomes (30,0), and the caller keeps (0,40) as the offset.
                Ratio = ((pt.X - p1.X) * dx + (pt.Y - p1.Y) * dy) / len2;
            }
            // The base is recomputed from the new Ratio and rounded as in GetBasePos, so it can
            // differ from the exact projection by up to half a unit on each axis.
            return GetBasePos(shp, v);
        }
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
            // Ratio is stored as a double after the two ids, and Read expects that same order.
            w.Write(Ratio);
        }
        public override void Read(BinaryReader r)
        {
            int ver = r.ReadInt32();
            if(ver != 1)throw new VerException(typeof(VEElemPosP2Ratio));
            VertID1 = NullSerialize.ReadString(r);
            VertID2 = NullSerialize.ReadString(r);
            Ratio = r.ReadDouble();
        }
        public override bool CopyMember(object src)
        {
            if(!(src is VEElemPosP2Ratio))return false;
            VEElemPosP2Ratio ep = (VEElemPosP2Ratio)src;
            VertID1 = ep.VertID1;
            VertID2 = ep.VertID2;
            Ratio = ep.Ratio;
            return true;
        }
        public override Object Clone()
        {
            VEElemPosP2Ratio ep = new VEElemPosP2Ratio();
            ep.CopyMember(this);
            return ep;
        }
        protected override bool equals_impl(object obj)
        {
            VEElemPosP2Ratio ep = (VEElemPosP2Ratio)obj;
            // Ratio is compared exactly, with no tolerance.
            return VertID1 == ep.VertID1 && VertID2 == ep.VertID2 && Ratio == ep.Ratio;
        }
    }
}
