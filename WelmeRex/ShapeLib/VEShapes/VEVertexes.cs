/*
 * Stores a shape's vertices in a dictionary keyed by each vertex's string Uid, so every vertex
 * must implement IUid<string> and ids must be unique and non-null. Vertices are looked up,
 * replaced and removed by id, and PointArray turns a list of ids into positions relative to a
 * shape. An optional UidCreator supplies ids for vertices added without one. Write stores a type
 * tag, version 1, the count and each vertex; ReadCreate checks the tag, and Read rebuilds the
 * dictionary. Clone goes through CopyMember, and equality compares ids and vertices without regard
 * to order.
 */
namespace WelmeRex.ShapeLib.VEShapes
{
    using System;
    using System.IO;
    using System.Drawing;
    using System.Collections.Generic;
    using StdLib.BaseUtil;
    using StdLib.ExIOs;
    using StdLib.UniqueIDs;
    using ShapeLib.VEShapeCommons;

    /// <summary>
    /// 頂点リソースクラス
    /// </summary>
    public class VEVertexes : IVEVertexes, ICloneable
    {
        /// <summary>
        /// Receives the ids already in use and returns the id for a new vertex.
        /// </summary>
        public delegate string/*new id*/ UidCreateFunc(IEnumerable<string>/*exist ids*/ exist_uids);

        /// <summary>
        /// Keyed by vertex Uid; the order in which Verts, ForEach and Write visit vertices follows
        /// this dictionary.
        /// </summary>
        protected Dictionary<string, IVEVertex> verts;
        protected UidCreateFunc uid_create_func;

        public VEVertexes()
        {
            verts = new Dictionary<string, IVEVertex>();
        }

        /// <summary>
        /// 頂点一覧をIEnumerableで初期化
        /// </summary>
        public VEVertexes(IEnumerable<IVEVertex> sps)
        {
            // Keys come from the vertices themselves, and UidCreator is left null, so later Add
            // calls need a Uid on each vertex unless a creator is assigned.
            this.SetVertexes(sps);
        }

        /// <summary>
        /// 頂点一覧辞書種別
        /// </summary>
        public virtual int VertexesType
        {
            // Written first by Write and checked by ReadCreate to choose the collection class to
            // build.
            get { return (int)EnumVertexField.Normal; }
        }

        /// <summary>
        /// start エディタ用インフラ
        /// </summary>
        public IEnumerable<IVEVertex> Verts
        {
            get { return this.verts.Values; }
        }

        public UidCreateFunc UidCreator
        {
            get { return uid_create_func; }
            set { uid_create_func = value; }
        }

        /// <summary>
        /// Exposes the live dictionary; changes made through it bypass Add and its id assignment.
        /// </summary>
        public Dictionary<string, IVEVertex> Dic
        {
            get { return this.verts; }
        }

        public int Count
        {
            get { return this.verts.Count; }
        }

        public void ForEach(Action<IVEVertex> act)
        {
            foreach (IVEVertex v in verts.Values)
            {
                act.Invoke(v);
            }
        }

        /// <summary>
        /// 頂点辞書を IEnumrable で初期化
        /// </summary>
        public void SetVertexes(IEnumerable<IVEVertex> sps)
        {
            // Replaces any previous contents. Each vertex is cast to IUid<string>, so a vertex
            // without that interface throws InvalidCastException, and a repeated or null Uid makes
            // Dictionary.Add throw.
            verts = new Dictionary<string, IVEVertex>();
            foreach (IVEVertex v in sps)
            {
                var vid = (IUid<string>)v;
                verts.Add(vid.Uid, v);
            }
        }

        public void Add(IVEVertex nsp)
        {
            var vid = (IUid<string>)nsp;

            // A vertex without an id gets one from uid_create_func, which is given the current
            // keys so it can avoid them; if no creator is set, the call throws
            // NullReferenceException.
            if (vid.Uid == null)
            {
                vid.Uid = uid_create_func(verts.Keys);
            }
            // A repeated id throws ArgumentException and leaves the collection unchanged.
            verts.Add(vid.Uid, nsp);
        }

        /// <summary>
        /// IDで頂点の存在チェック
        /// </summary>
        public bool IsExistByID(string id)
        {
            return verts.ContainsKey(id);
        }

        /// <summary>
        /// IDで頂点の取得
        /// </summary>
        public IVEVertex GetByID(string id)
        {
            // The indexer throws KeyNotFoundException for an unknown id, so check IsExistByID
            // first when unsure.
            return verts[id];
        }

        /// <summary>
        /// インデックスで頂点の存在チェック
        /// </summary>
        public bool IsExistByIdx(int idx)
        {
            throw new Exception();
        }

        /// <summary>
        /// インデックスで頂点の取得
        /// </summary>
        public IVEVertex GetByIdx(int idx)
        {
            throw new Exception();
        }

        /// <summary>
        /// IDで頂点の差し替え登録
        /// </summary>
        public void SetByID(string id, IVEVertex v)
        {
            // Adds or overwrites under id without checking that it matches the vertex's own Uid.
            verts[id] = v;
        }

        /// <summary>
        /// IDで頂点の削除
        /// </summary>
        public void RemoveByID(string id)
        {
            // An unknown id is ignored.
            verts.Remove(id);
        }

        /// <summary>
        /// 点リストの取得
        /// </summary>
        public Point[] PointArray(IVEShape shp, String[] idx)
        {
            // The result follows the order of idx, not the dictionary. An unknown id throws
            // KeyNotFoundException, and an empty idx gives an empty array.
            Point[] ps = new Point[idx.Length];
            for (Int32 i = 0; i < idx.Length; i++)
            {
                IVEVertex v = verts[idx[i]];
                ps[i] = v.GetPos(shp);
            }
            return ps;
        }

        public void UpdateAllRefShape(IVEShape shp)
        {
            foreach (IVEVertex v in verts.Values)
            {
            }
        }

        // シリアライズ

        /// <summary>
        /// シリアライズ
        /// </summary>
        public virtual void Write(BinaryWriter w)
        {
            //共通記述
            w.Write(this.VertexesType);

            //バージョン管理
            Int32 ver = 1;
            // ReadCreate consumes the type tag written above, and Read then expects this version.
            w.Write(ver);

            //各クラス記述
            w.Write(verts.Values.Count);
            // Each vertex is cast to VEVertex, so the collection can be written only while it
            // holds VEVertex instances.
            foreach (IVEVertex v in verts.Values)
            {
                ((VEVertex)v).Write(w);
            }
        }

        public virtual void Read(BinaryReader r)
        {
            //バージョン確認
            Int32 ver = r.ReadInt32();
            if (ver != 1)
            {
                throw new VerException(typeof(VEVertexes));
            }

            //雛型読み込み
            Int32 num = r.ReadInt32();
            // Replaces the dictionary outright; each vertex is keyed by the Uid it carries in the
            // stream.
            verts = new Dictionary<string, IVEVertex>(num);

            for (Int32 i = 0; i < num; i++)
            {
                VEVertex v = VEVertex.ReadCreate(r);
                verts.Add(v.Uid, v);
            }
        }

        /// <summary>
        /// 雛型読み込み
        /// </summary>
        public static VEVertexes ReadCreate(BinaryReader r)
        {
            //共通部読み込み
            Int32 t = r.ReadInt32();

            // Only the Normal tag is recognized; any other tag throws VerException.
            switch (t)
            {
                case (int)EnumVertexField.Normal:
                    VEVertexes v = new VEVertexes();
                    v.Read(r);
                    return v;
                default:
                    throw new VerException(typeof(VEVertexes));
            }
        }

        public virtual bool CopyMember(object src)
        {
            if ((src is VEVertexes) == false)
            {
                return false;
            }
            VEVertexes sot = (VEVertexes)src;

            //点は全部取っていったん辞書は消す
            verts.Clear();

            //存在点のクローンを生成
            foreach (IVEVertex v in sot.Verts)
            {
                // Clones go through Add, so a clone with a null Uid gets one from this object's
                // current creator, not the source's, because the source's creator is copied only
                // after this loop.
                IVEVertex vc = (IVEVertex)((ICloneable)v).Clone();
                this.Add(vc);
            }

            this.uid_create_func = sot.uid_create_func;

            return true;
        }

        public virtual Object Clone()
        {
            // The new collection has no UidCreator while CopyMember adds the clones, so each
            // cloned vertex must already carry a Uid.
            VEVertexes clne = new VEVertexes();
            clne.CopyMember(this);
            return clne;
        }

        /// <summary>
        /// Every id and value feeds the hash through a sum, so equal collections hash alike
        /// whatever their enumeration order.
        /// </summary>
        public override Int32 GetHashCode()
        {
            if (this.Count == 0)
            {
                return 0;
            }
            Int32 h = 0;
            foreach (KeyValuePair<string, IVEVertex> kv in verts)
            {
                // Example: ids with hashes 3 and 5 and vertex hashes 6 and 1 give (3^6)+(5^1) =
                // 5+4 = 9 in either order; unchecked lets the sum wrap on overflow.
                h = unchecked(h + (kv.Key.GetHashCode() ^ (kv.Value == null ? 0 : kv.Value.GetHashCode())));
            }
            return h;
        }

        public override Boolean Equals(Object obj)
        {
            // Exact runtime types must match, so a subclass instance never equals a base
            // VEVertexes.
            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }
            return this.equals_impl(obj);
        }

        protected virtual Boolean equals_impl(Object obj)
        {
            if (obj is VEVertexes == false)
            {
                return false;
            }
            VEVertexes tod = (VEVertexes)obj;

            //点数チェック
            if (this.Count != tod.Count)
            {
                return false;
            }
            //頂点チェック
            foreach (String id in verts.Keys)
            {
                IVEVertex v = verts[id];
                // With equal counts, finding every key of this collection in the other means the
                // two key sets are identical.
                if (tod.verts.ContainsKey(id) == false)
                {
                    return false;
                }
                IVEVertex od = tod.verts[id];
                if (v.Equals(od) == false)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
