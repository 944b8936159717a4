/*
 * Adds vertex extension and deletion to shapes whose subclass supplies one edge holding an
 * ordered, editable list of vertex IDs, along with tests for its start and end vertices. The
 * edge's IsFixed, IsExtendableAdd and IsExtendableRemove flags gate ExtendVertex and
 * IsDeletableVertex. ExtendVertex clones a vertex into the list. IsDeletableVertex picks which
 * vertex to drop when one lands on a neighbour's position, and DeleteVertex removes it from both
 * the edge and the vertex collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

using WelmeRex.Beldavia.BeldaviaCommons;
using WelmeRex.Beldavia.SolriTia;
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.ShapeLib.VEShapeElements;
using WelmeRex.ShapeLib.VEShapes;
using WelmeRex.StdLib.ExIOs;

namespace WelmeRex.Beldavia.BeldaviaShapes
{
    public abstract class ShapeBaseExtendable : ShapeBase
    {
        public ShapeBaseExtendable() : base()
        {
        }

        public virtual bool IsExtendableSPorEP(string vid)
        {
            return IsExtendableSP(vid) || IsExtendableEP(vid);
        }

        /// <summary>
        /// A fixed edge refuses additions regardless of IsExtendableAdd.
        /// </summary>
        public virtual bool IsExtendableVertex()
        {
            VEEdgeExtendableVertex edgeExtendable = GetEdgeExtendable();

            if (edgeExtendable.IsFixed)
            {
                return false;
            }

            return edgeExtendable.IsExtendableAdd;
        }

        public virtual bool IsExtendableVertex(string vid)
        {
            if (!IsExtendableVertex())
            {
                return false;
            }

            if (GetEdgeExtendable().VertexIDs.Contains(vid))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The vertex must be found among this shape's vertices and also have its Uid in the
        /// extendable edge.
        /// </summary>
        public virtual bool IsExtendableVertex(VEVertex v)
        {
            if (!IsExtendableVertex())
            {
                return false;
            }

            return ((System.Collections.Generic.IEnumerable<IVEVertex>)(verts.Dic.Values)).Contains(v) && IsExtendableVertex(v.Uid);
        }

        /// <summary>
        /// Inserting by position keeps the new ID between the same neighbours: after the start,
        /// before the end, or just before the original. For the start and end, the original is
        /// returned, so the endpoint stays the returned vertex. Example: [sp, a, ep] extended at ep
        /// becomes [sp, a, new, ep] and returns the ep vertex.
        /// </summary>
        public virtual VEVertex ExtendVertex(string near_vid)
        {
            if (!IsExtendableVertex(near_vid))  // 指定idが拡張可能か確認する
            {
                return null;
            }

            VEEdgeExtendableVertex edge = GetEdgeExtendable();   // 拡張可能辺を取得する

            VEVertex v_original = (VEVertex)verts.Dic[near_vid];
            VEVertex v_extend = (VEVertex)v_original.Clone();

            v_extend.Uid = CreateVertexUID(null);

            verts.Add(v_extend);

            // Edgeに拡張ポイント追加を依頼する
            if (IsExtendableSP(near_vid))
            {
                edge.VertexIDs.Insert(1, v_extend.Uid);

                return v_original;
            }

            if (IsExtendableEP(near_vid))
            {
                int ep_count = edge.VertexIDs.Count;

                edge.VertexIDs.Insert(ep_count - 1, v_extend.Uid); ;

                return v_original;
            }

            int inxOrg = edge.VertexIDs.IndexOf(v_original.Uid);

            edge.VertexIDs.Insert(inxOrg, v_extend.Uid); ;

            return v_extend;
        }

        public virtual bool IsDeletableVertex()
        {
            VEEdgeExtendableVertex edgeExtendable = GetEdgeExtendable();

            if (edgeExtendable.IsFixed)
            {
                return false;
            }

            return edgeExtendable.IsExtendableRemove;
        }

        /// <summary>
        /// Returns the ID to delete, or null. Nothing is chosen while the edge has two or fewer
        /// IDs, or when neither neighbour of vid sits exactly at pt. An inner vertex returns
        /// itself. A start or end vertex returns the coinciding neighbour instead, checking the
        /// previous one first, so the endpoint survives. Example: [sp, a, b, ep] with ep at b's
        /// position returns b; with sp at a's position returns a.
        /// </summary>
        public virtual string IsDeletableVertex(string vid, Point pt)
        {
            if (!IsDeletableVertex())
            {
                return null;
            }

            VEEdgeExtendableVertex edge = GetEdgeExtendable();   // 拡張可能辺を取得する

            if (edge.VertexIDs.Count <= 2)
            {
                return null;
            }

            if (!edge.VertexIDs.Contains(vid))  // 指定ideを含んでいるか確認する
            {
                return null;
            }

            string vid_pre = null;
            string vid_next = null;

            // IndexOf gives the first occurrence, so the neighbours checked are those of the first
            // matching ID.
            int ind = edge.VertexIDs.IndexOf(vid);

            int ind_pre = ind - 1;
            if (ind_pre >= 0)
            {
                string vidC = edge.VertexIDs[ind_pre];

                IVEVertex v = Vertexes.GetByID(vidC);

                if (v.GetPos(this) == pt)
                {
                    vid_pre = vidC;
                }
            }

            int ind_next = ind + 1;
            if (ind_next < edge.VertexIDs.Count)
            {
                string vidN = edge.VertexIDs[ind_next];

                IVEVertex v = Vertexes.GetByID(vidN);

                if (v.GetPos(this) == pt)
                {
                    vid_next = vidN;
                }
            }

            if (vid_pre == null && vid_next == null)
            {
                return null;
            }

            if (!IsExtendableSPorEP(vid))  // SP EPではない指定IDならそのＩＤが削除可能
            {
                return vid;
            }

            if (vid_pre != null && IsExtendableSPorEP(vid))  // SP EP指定IDならその前の可能があれば前のＩＤ
            {
                return vid_pre;
            }

            if (vid_next != null && IsExtendableSPorEP(vid))  // SP EP指定IDならその後の可能があれば後のＩＤ
            {
                return vid_next;
            }

            return null;

        }

        /// <summary>
        /// Removes the ID from the edge before removing the vertex from the collection, and checks
        /// no deletion flags; UpdateByVertex asks IsDeletableVertex first.
        /// </summary>
        public virtual void DeleteVertex(string vid)
        {
            VEEdgeExtendableVertex edge = GetEdgeExtendable();   // 拡張可能辺を取得する

            edge.VertexIDs.Remove(vid);

            Vertexes.RemoveByID(vid);
        }

        /// <summary>
        /// The subclass returns the edge that holds the editable ID list; vid may be ignored, as
        /// ShapeArrowLine does.
        /// </summary>
        public abstract VEEdgeExtendableVertex GetEdgeExtendable(string vid = null);

        /// <summary>
        /// Identify the start and end vertices, which ExtendVertex and IsDeletableVertex treat
        /// differently from inner ones.
        /// </summary>
        public abstract bool IsExtendableSP(string vid);

        public abstract bool IsExtendableEP(string vid);
    }
}
