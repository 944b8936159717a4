/*
 * A shape vertex that holds an id, a raw position, a flag word, a cursor kind and help text, and
 * saves them in a versioned binary layout. Write puts a type word first and then the version 3
 * fields. ReadCreate reads and checks that type word before calling Read, so Read alone must start
 * just after it. Clone builds an empty vertex and fills it through CopyMember. Equality compares
 * every stored field, while the hash uses only the uid. GetPos and SetPos ignore the shape and
 * work on the raw position.
 */
namespace WelmeRex.ShapeLib.VEShapes
{
    using System;
    using System.IO;
    using System.Drawing;
    using StdLib.ExIOs;
    using StdLib.BaseUtil;
    using StdLib.UniqueIDs;
    using ShapeLib.VEShapeCommons;

    /// <summary>
    /// 標準的な図形点
    /// </summary>
    public class VEVertex : IVEVertex, IUid<string>, ICloneable, ICopyMember
    {
        public const String DefaultName = "noname";

        /// <summary>
        /// May be null; VEVertexes.Add fills a null uid from its creator, while
        /// VEVertexes.SetVertexes and Read throw on it.
        /// </summary>
        protected String uid;
        /// <summary>
        /// Exposed as Controllable and stored as a plain Int32 word.
        /// </summary>
        protected Int32 vert_feat;
        protected String help_msg;
        /// <summary>
        /// Starts at the origin, so a vertex from the parameterless constructor sits at (0,0) until
        /// a position is set or read.
        /// </summary>
        protected Point raw_pos = new Point(0, 0);

        /// <summary>
        /// Uid and help text stay null here; ReadCreate, Read or CopyMember fill them later.
        /// </summary>
        public VEVertex()
        {
            this.CursorType = VEConst.CursorTypes.Cursor_Normal;
        }

        /// <summary>
        /// The shape argument is not used.
        /// </summary>
        public VEVertex(Point p, String str, IVEShape s)
        {
            this.Uid = str;
            raw_pos = p;
            this.CursorType = VEConst.CursorTypes.Cursor_Normal;
        }

        /// <summary>
        /// The flag word stays 0 and the help text null; only the id, position and cursor are set.
        /// </summary>
        public VEVertex(Point p, String str)
        {
            this.Uid = str;
            raw_pos = p;

            this.CursorType = VEConst.CursorTypes.Cursor_Normal;
        }

        /// <summary>
        /// ReadCreate and VEVertexes.Read accept only the Normal value, so an override returning
        /// another number writes data they reject.
        /// </summary>
        public virtual Int32 VertexType
        {
            get { return (int)EnumVertexType.Normal; }
        }

        public String Uid
        {
            get { return this.uid; }
            // Goes through String.Copy, so the stored uid is a separate string instance from the
            // one passed in.
            set
            {
                if (value == null)
                {
                    this.uid = null;
                }
                else
                {
                    this.uid = String.Copy(value);
                }
            }
        }

        /// <summary>
        /// 生の位置
        /// </summary>
        public virtual Point RawPos
        {
            get { return this.raw_pos; }
            set
            {
                this.raw_pos = value;
            }
        }

        /// <summary>
        /// 操作可能フラグ
        /// </summary>
        public int Controllable
        {
            get { return this.vert_feat; }
            set { this.vert_feat = value; }
        }

        /// <summary>
        /// 点の上ん時のカーソルのタイプ(マウスカーソルではないです)
        /// </summary>
        public VEConst.CursorTypes CursorType
        {
            get;
            set;
        }

        /// <summary>
        /// ヘルプ出力用文字列
        /// </summary>
        public String HelpMsg
        {
            get { return this.help_msg; }
            set
            {
                if (value == null)
                {
                    this.help_msg = null;
                }
                else
                {
                    this.help_msg = String.Copy(value);
                }
            }
        }

        /// <summary>
        /// VEVertexes.PointArray calls this once per requested id to build its point list.
        /// </summary>
        public virtual Point GetPos(IVEShape shp)
        {
            //生の位置を返す
            return this.RawPos;
        }

        /// <summary>
        /// Both the shape and directUpdate are ignored; the point is stored as the raw position.
        /// </summary>
        public virtual void SetPos(IVEShape shp, Point pt, bool directUpdate)
        {
            this.RawPos = pt;
        }

        /// <summary>
        /// Writes the type word and then version 3; VEVertexes.Read and the serializer expect the
        /// type word ahead of the fields Read parses.
        /// </summary>
        public virtual void Write(BinaryWriter w)
        {
            Int32 ver;

            //共通 
            w.Write(this.VertexType);

            ver = 3;

            w.Write(ver);
            NullSerialize.Write(w, this.uid);
            w.Write(this.raw_pos.X);
            w.Write(this.raw_pos.Y);
            // The flag and the cursor kind are each written as an Int32, in the same order Read
            // expects.
            w.Write(this.vert_feat);
            w.Write((Int32)this.CursorType);
            NullSerialize.Write(w, this.help_msg);
        }

        /// <summary>
        /// Reads the fields after the type word. Versions 1 to 3 share the uid, position and flag;
        /// only version 3 carries the cursor and help text.
        /// </summary>
        public virtual void Read(BinaryReader r)
        {
            Int32 ver = r.ReadInt32();
            // Only the upper bound is checked here; zero and negative versions get past this test
            // and are rejected by the default case below.
            if (ver > 3)
            {
                throw new VerException(typeof(VEVertex));
            }
            // Read assigns the fields directly instead of through the Uid and HelpMsg setters.
            this.uid = NullSerialize.ReadString(r);

            Int32 lx, ly;
            lx = r.ReadInt32();
            ly = r.ReadInt32();
            this.raw_pos = new Point(lx, ly);

            this.vert_feat = r.ReadInt32();

            switch (ver)
            {
                case 1:
                    {
                        // Version 1 stored a flag that must be false; a true value is rejected as
                        // unsupported.
                        Boolean isAsciiCurs = r.ReadBoolean();
                        if (isAsciiCurs != false)
                        {
                            throw new VerException(typeof(VEVertex));
                        }
                    }
                    this.CursorType = VEConst.CursorTypes.Cursor_Normal;
                    break;
                case 2:
                    // Versions before 3 keep no help text, so help_msg keeps whatever value it
                    // already had.
                    this.CursorType = VEConst.CursorTypes.Cursor_Normal;
                    break;
                case 3:
                    // The cursor number is cast without a range check, so an unknown value loads
                    // as an undefined CursorTypes value.
                    this.CursorType = (VEConst.CursorTypes)r.ReadInt32();
                    this.help_msg = NullSerialize.ReadString(r);
                    break;
                default:
                    throw new VerException(typeof(VEVertex));
            }
        }

        public static VEVertex ReadCreate(BinaryReader r)
        {
            // VEVertexes.Read relies on this step to consume each vertex's type word before Read
            // parses the version.
            Int32 vt = r.ReadInt32();//共通
            if (vt != (int)EnumVertexType.Normal)
            {
                throw new VerException(typeof(VEVertex));
            }
            VEVertex v = new VEVertex();
            v.Read(r);
            return v;
        }

        public virtual bool CopyMember(object src)
        {
            if ((src is VEVertex) == false)
            {
                return false;
            }
            VEVertex sot = (VEVertex)src;

            // Copying through the setters duplicates the strings with String.Copy, and a null uid
            // or help text stays null.
            this.Uid = sot.Uid;

            this.RawPos = sot.RawPos;

            this.Controllable = sot.Controllable;

            this.CursorType = sot.CursorType;

            this.HelpMsg = sot.HelpMsg;

            return true;
        }

        public virtual Object Clone()
        {
            VEVertex clne = new VEVertex();
            clne.CopyMember(this);
            return clne;
        }

        /// <summary>
        /// Equal vertices share a uid, so they hash alike; a null uid hashes to 0.
        /// </summary>
        public override Int32 GetHashCode()
        {
            if (this.Uid == null)
            {
                return 0;
            }
            return this.Uid.GetHashCode();
        }

        public override Boolean Equals(Object obj)
        {
            // An exact type match is required, so a subclass instance never equals a plain
            // VEVertex.
            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }
            return this.equals_impl(obj);
        }

        protected virtual Boolean equals_impl(Object obj)
        {
            if (obj is VEVertex == false)
            {
                return false;
            }
            VEVertex tod = (VEVertex)obj;

            // String == compares by value, so this matches the uid content, not the reference.
            if ((this.Uid == tod.Uid) == false)
            {
                return false;
            }
            // Point inequality compares both X and Y, so moving either coordinate makes the
            // vertices unequal.
            if (this.raw_pos != tod.raw_pos)
            {
                return false;
            }

            if ((this.Controllable == tod.Controllable) == false)
            {
                return false;
            }

            if ((this.CursorType == tod.CursorType) == false)
            {
                return false;
            }

            if ((this.HelpMsg == tod.HelpMsg) == false)
            {
                return false;
            }
            return true;
        }
    }
}
