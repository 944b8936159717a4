/*
 * Defines the base edge of a vector shape: an id plus an ordered list of vertex ids that the
 * owning shape turns into points. Serialization is layered. Write emits the edge type, the feature
 * value and a version marker before the id and the vertex list, and each subclass appends its own
 * marker and fields after the base data, reading them back in the same order. ReadCreate maps an
 * EEdge value to the matching subclass, optionally through a registered hook. CopyMember, Clone
 * and Equals follow the same base-then-derived pattern.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections.Generic;

using System.Diagnostics;

using WelmeRex.DrawUtil.GdiUtils;

using WelmeRex.StdLib.ExIOs;
using WelmeRex.StdLib.UniqueIDs;
using WelmeRex.StdLib.BaseUtil;

using WelmeRex.ShapeLib.VEShapeCommons;

namespace WelmeRex.ShapeLib.VEShapes
{
  public class VEEdge : IVEEdge, IVEEdgeRefVertexIDs, IUid<string>, ICopyMember, ICloneable
  {
    /// <summary>
    /// Optional hook consulted by ReadCreate before the built-in kinds; if it returns null, the
    /// switch still runs, so it can add new kinds or take over existing ones.
    /// </summary>
    public static ReadDelegate CreateReadEvt = null;
    public delegate VEEdge ReadDelegate(BinaryReader r, int edge_kind);

    protected string uid;
    /// <summary>
    /// Ordered vertex ids; stays null after the string and parameterless constructors until
    /// CreateVertex2, SetVertexIDs or Read creates the list.
    /// </summary>
    protected List<string> vert_ids;

    /// <summary>
    /// Shape that owns the vertices; GetPointArray resolves ids through it, and CopyMember shares
    /// this reference instead of copying the shape.
    /// </summary>
    protected IVEShape ref_shape = null;

    public VEEdge(IEnumerable<string> idx, string n, IVEShape s)
    { Uid = n; ref_shape = s; SetVertexIDs(idx); }
    public VEEdge(string n)
    { Uid = n; }
    public VEEdge()
    { }

    public virtual int EdgeType
    { get { return 0; } }
    public string Uid
    {
      get { return uid; }
      set
      {
        if (value == null)
        {
          uid = null;
          return;
        }
        // Stores a copy of the string; null stays null, which GetHashCode maps to 0.
        uid = String.Copy(value);
      }
    }
    public List<string> VertexIDs
    {
      get { return vert_ids; }
      set { vert_ids = value; }
    }
    public virtual int EdgeFeat
    { get { return 0; } }
    public IVEShape RefShape
    {
      get { return ref_shape; }
      set { ref_shape = value; }
    }

    /// <summary>
    /// Replaces any existing list with one holding exactly these two ids.
    /// </summary>
    public virtual void CreateVertex2(string vid1, string vid2)
    {
      vert_ids = new List<string>(2);
      vert_ids.Add(String.Copy(vid1));
      vert_ids.Add(String.Copy(vid2));
    }
    /// <summary>
    /// Appends to the current list, so the list must already exist.
    /// </summary>
    public virtual void AddVertex(string vid)
    {
      vert_ids.Add(String.Copy(vid));
    }
    /// <summary>
    /// A null argument empties the current list, or leaves it null if there is none. Otherwise a
    /// new list is built, sized up front when the input is a collection, so the caller's sequence
    /// never becomes the stored list.
    /// </summary>
    public virtual void SetVertexIDs(IEnumerable<string> vids)
    {
      if(vids == null)
      {
        if (vert_ids == null) return;
        vert_ids.Clear(); return;
      }
      if (vids is ICollection<string>)
      {
        ICollection<string> lidx = (ICollection<string>)vids;
        vert_ids = new List<string>(lidx.Count);
      }
      else
      { vert_ids = new List<string>(); }
      foreach (string lid in vids)
      { vert_ids.Add(String.Copy(lid)); }
    }

    /// <summary>
    /// Requires RefShape to be set; the shape maps this edge's vertex ids to points.
    /// </summary>
    public virtual Point[] GetPointArray()
    {
      //uses vertex ids of actual instance.
      return ref_shape.GetVertexPointByEdge(this);
    }

    public virtual void SetDefault()
    { }

    /// <summary>
    /// Layout: EdgeType, EdgeFeat, version 1, uid via NullSerialize, vertex count, then each id.
    /// Subclasses call this first and append their own data.
    /// </summary>
    public virtual void Write(BinaryWriter w)
    {
      w.Write(EdgeType);
      w.Write(EdgeFeat);

      int level = 1;
      w.Write(level);

      NullSerialize.Write(w, uid);

      w.Write(vert_ids.Count);
      foreach (string lid in vert_ids)
      { w.Write(lid); }
    }
    /// <summary>
    /// Starts at the version marker. The EdgeType and EdgeFeat ints written by Write are not read
    /// here, so the caller must consume them before Read or ReadCreate runs.
    /// </summary>
    public virtual void Read(BinaryReader r)
    {
      int level = r.ReadInt32();
      if (level != 1) throw new VerException(typeof(VEEdge));
      uid = NullSerialize.ReadString(r);

      int len = r.ReadInt32();
      if (len < 0) throw new ArgumentOutOfRangeException("len");
      // Capacity is clamped to the bytes left in a seekable stream, so a corrupt count of
      // 1,000,000 with 40 bytes remaining preallocates only 40 slots; the loop still tries to read
      // all len strings.
      int cap = 0;
      if (r.BaseStream.CanSeek)
      {
        long remain = r.BaseStream.Length - r.BaseStream.Position;
        cap = (int)Math.Max(0L, Math.Min((long)len, remain));
      }
      if (vert_ids == null) vert_ids= new List<string>(cap);
      else { vert_ids.Clear(); vert_ids.Capacity = cap; }
      for (int i = 0; i < len; i++)
      {
        string lid = r.ReadString();
        vert_ids.Add(lid);
      }
    }

    public static VEEdge ReadCreate(BinaryReader r, int edge_kind)
    {
      // The int-to-EEdge cast below relies on the enum being int-sized.
      Debug.Assert(sizeof(int) == sizeof(EEdge));

      if (CreateReadEvt != null)
      {
        VEEdge vne = CreateReadEvt(r, edge_kind);
        if (vne != null) return vne;
      }

      EEdge e_edge = (EEdge)edge_kind;
      switch (e_edge)
      {
        case EEdge.LINE: { return VEEdgeLine.ReadCreate(r); }
        case EEdge.LINES: { return VEEdgeLines.ReadCreate(r); }
        case EEdge.POLYGON: { return VEEdgePolygon.ReadCreate(r); }
        case EEdge.CURVE: { return VEEdgeCurve.ReadCreate(r); }
        case EEdge.CLOSEDCURVE: { return VEEdgeClosedCurve.ReadCreate(r); }
        case EEdge.RECTENGLE: { return VEEdgeRectangleRC.ReadCreate(r); }
        case EEdge.ELLIPSE: { return VEEdgeEllipseRC.ReadCreate(r); }
        case EEdge.TEXTBOX: { return VEEdgeTextRect.ReadCreate(r); }
        case EEdge.FONTDRAWING: { return VEEdgeTextP2.ReadCreate(r); }
        case EEdge.METAFILE: { return VEEdgeMetafile.ReadCreate(r); }
        case EEdge.BITMAP: { return VEEdgeBitmap.ReadCreate(r); }
        case EEdge.BITMAPCP: { return VEEdgeBitmapCP.ReadCreate(r); }
        case EEdge.RECTANGLEX: { return VEEdgeRectExtra.ReadCreate(r); }
        // Unknown kinds yield null rather than an exception.
        default: return null;
      }
    }

    /// <summary>
    /// A non-VEEdge source returns false with nothing changed; vertex ids are copied into a new
    /// list while RefShape is shared.
    /// </summary>
    public virtual bool CopyMember(Object src)
    {
      if (!(src is VEEdge)) return false;
      VEEdge ve = (VEEdge)src;
      Uid = ve.Uid;
      SetVertexIDs(ve.VertexIDs);
      RefShape = ve.RefShape;
      return true;
    }
    /// <summary>
    /// Always produces a plain VEEdge; subclasses override this to keep their own type.
    /// </summary>
    public virtual Object Clone()
    {
      VEEdge vne = new VEEdge();
      vne.CopyMember(this);
      return vne;
    }
    /// <summary>
    /// Uses Uid only, which Equals also requires to match, so equal edges hash alike.
    /// </summary>
    public override int GetHashCode()
    {
      if (Uid == null) return 0;
      else return Uid.GetHashCode();
    }
    public override bool Equals(Object obj)
    {
      if (obj == null) return false;
      // Requiring the exact runtime type keeps a base edge from equaling a subclass edge with the
      // same ids.
      if (GetType() != obj.GetType()) return false;
      return equals_impl(obj);
    }
    /// <summary>
    /// Compares Uid, then the vertex ids in order, so [A,B] and [B,A] differ.
    /// </summary>
    protected virtual bool equals_impl(Object obj)
    {
      if (!(obj is VEEdge)) return false;
      VEEdge ve = (VEEdge)obj;

      if (!Object.Equals(Uid, ve.Uid)) return false;

      if (VertexIDs.Count != ve.VertexIDs.Count) return false;
      for (int i = 0; i < VertexIDs.Count; i++)
      {
        string lid0 = VertexIDs[i];
        string lid1 = ve.VertexIDs[i];
        if (lid0 != lid1) return false;
      }

      return true;
    }
  }
}
