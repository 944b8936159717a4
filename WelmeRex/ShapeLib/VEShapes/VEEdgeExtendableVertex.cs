/*
 * Base for edges whose vertex list can grow and shrink within limits; it reports EEdge.LINES
 * unless a subclass overrides that. IsExtendableAdd and IsExtendableRemove check the list size
 * against MinVertexNum and MaxVertexNum, and the ExtendVertex methods consult them before editing
 * VertexIDs in place. The fixed flag and both limits are serialized after the base edge data and
 * take part in copying and equality.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.IO;

using WelmeRex.StdLib.ExIOs;

using WelmeRex.ShapeLib.VEShapeCommons;

namespace WelmeRex.ShapeLib.VEShapes
{
  public abstract class VEEdgeExtendableVertex : VEEdge, IVEExtendableVertex
  {
    /// <summary>
    /// Defaults: flag set, no upper limit (0), at least two vertices.
    /// </summary>
    protected bool is_fixed = true;
    protected int vert_num_max = 0;
    protected int vert_num_min = 2;

    public VEEdgeExtendableVertex(IEnumerable<string> idx, string id, IVEShape s)
    : base(idx, id, s)
    { }
    public VEEdgeExtendableVertex(string id)
    : base(id)
    { }
    public VEEdgeExtendableVertex()
    { }

    public override int EdgeFeat
    { get { return (int)EEdge.LINES; } }
    public bool IsFixed
    {
      get { return is_fixed; }
      set { is_fixed = value; }
    }
    public int MinVertexNum
    {
      get { return vert_num_min; }
      set { vert_num_min = value; }
    }
    public int MaxVertexNum
    {
      get { return vert_num_max; }
      set { vert_num_max = value; }
    }

    public virtual bool IsExtendableAdd
    {
      get
      {
        // A maximum of zero or less means there is no upper limit.
        if (MaxVertexNum <= 0) return true;
        if (VertexIDs.Count < MaxVertexNum) return true;
        return false;
      }
    }
    public virtual bool IsExtendableRemove
    {
      get
      {
        // With the default minimum of 2, a two-vertex edge cannot lose a vertex.
        if (VertexIDs.Count <= MinVertexNum) return false;
        return true;
      }
    }
    /// <summary>
    /// Inserts after idx and refuses a copy of either neighbor: with [A,B,C], ExtendVertexAdd(1, X)
    /// gives [A,B,X,C], while adding C at 1 returns false.
    /// </summary>
    public virtual bool ExtendVertexAdd(int idx, string add_vert_id)
    {
      if (!IsExtendableAdd) return false;
      if (idx >= VertexIDs.Count) return false;
      if (VertexIDs[idx] == add_vert_id) return false;
      if (idx < VertexIDs.Count - 1)
      {
        if (VertexIDs[idx + 1] == add_vert_id) return false;
      }
      VertexIDs.Insert(idx + 1, String.Copy(add_vert_id));
      return true;
    }
    /// <summary>
    /// Inserts before idx, refusing a copy of the vertex at idx or its predecessor: [A,B,C] with
    /// idx 1 and X gives [A,X,B,C].
    /// </summary>
    public virtual bool ExtendVertexInsert(int idx, string add_vert_id)
    {
      if (!IsExtendableAdd) return false;
      if (idx >= VertexIDs.Count) return false;
      if (VertexIDs[idx] == add_vert_id) return false;
      if (idx > 0)
      {
        if (VertexIDs[idx - 1] == add_vert_id) return false;
      }
      VertexIDs.Insert(idx, String.Copy(add_vert_id));
      return true;
    }
    /// <summary>
    /// Only the minimum count is checked here; idx must be a valid index.
    /// </summary>
    public virtual bool ExtendVertexRemove(int idx)
    {
      if (!IsExtendableRemove) return false;
      VertexIDs.RemoveAt(idx);
      return true;
    }

    /// <summary>
    /// Returns the two points of the segment from idx to idx+1, or null when idx is negative or the
    /// last index; with three vertices, only 0 and 1 yield a segment.
    /// </summary>
    public virtual Point[] ExtendVertexGetPoints(IVEShape shp, int idx)
    {
      if (idx >= VertexIDs.Count - 1) return null;
      if (idx < 0) return null;
      string[] lids = new string[2];
      lids[0] = VertexIDs[idx]; lids[1] = VertexIDs[idx + 1];

      return ((VEVertexes)RefShape.Vertexes).PointArray(shp, lids);
    }

    public override void Write(BinaryWriter w)
    {
      base.Write(w);

      int level = 1;
      w.Write(level);
      w.Write(IsFixed);
      w.Write(MinVertexNum);
      w.Write(MaxVertexNum);
    }
    public override void Read(BinaryReader r)
    {
      base.Read(r);

      int level = r.ReadInt32();
      if (level != 1) throw new VerException(typeof(VEEdgeExtendableVertex));
      IsFixed = r.ReadBoolean();
      MinVertexNum = r.ReadInt32();
      MaxVertexNum = r.ReadInt32();
    }

    public override bool CopyMember(object src)
    {
      if (!(src is VEEdgeExtendableVertex)) return false;
      VEEdgeExtendableVertex vege = (VEEdgeExtendableVertex)src;
      base.CopyMember(src);
      IsFixed = vege.IsFixed;
      MinVertexNum = vege.MinVertexNum;
      MaxVertexNum = vege.MaxVertexNum;
      return true;
    }

    public override int GetHashCode()
    {
      return base.GetHashCode();
    }
    public override bool Equals(object obj)
    {
      if (obj == null) return false;
      if (GetType() != obj.GetType()) return false;
      return equals_impl(obj);
    }
    protected override bool equals_impl(object obj)
    {
      if (!(obj is VEEdgeExtendableVertex)) return false;
      if (!base.equals_impl(obj)) return false;
      VEEdgeExtendableVertex vegv = (VEEdgeExtendableVertex)obj;
      if (IsFixed != vegv.IsFixed) return false;
      if (MinVertexNum != vegv.MinVertexNum) return false;
      if (MaxVertexNum != vegv.MaxVertexNum) return false;
      return true;
    }
  }
}
