using System;
using System.IO;
using System.Drawing.Imaging;

using WelmeRex.StdLib.ExIOs;
using WelmeRex.DrawUtil.MetafileTools;
using WelmeRex.ShapeLib.VEShapeCommons;

namespace WelmeRex.ShapeLib.VEShapes
{
  /// <summary>
  /// Rectangle edge carrying an enhanced metafile that this edge owns and disposes; the EMF bytes
  /// are kept beside the image and are what is saved.
  /// </summary>
  public class VEEdgeMetafile : VEEdgeRectangleRC, IDisposable
  {
    protected Metafile metafile_image;
    protected byte[] emf_bytes;

    public VEEdgeMetafile(System.Collections.Generic.IEnumerable<string> idx, string id, IVEShape s)
    : base(idx, id, s)
    { }
    public VEEdgeMetafile(string id)
    : base(id)
    { }
    public VEEdgeMetafile()
    { }

    public override int EdgeFeat
    { get { return (int)EEdge.METAFILE; } }

    /// <summary>
    /// Assigning disposes the previous image and takes the EMF bytes of the new one from a clone,
    /// because taking the handle leaves a Metafile unusable.
    /// </summary>
    public Metafile MetafileImage
    {
      get { return metafile_image; }
      set
      {
        byte[] lbytes = null;
        if (value != null)
        {
          using (Metafile lmf = (Metafile)value.Clone())
          { lbytes = MetafileTool.GetEMFByteArray(lmf); }
        }
        setImage(value, lbytes);
      }
    }

    protected void setImage(Metafile mf, byte[] bytes)
    {
      if (metafile_image != null) metafile_image.Dispose();
      metafile_image = mf;
      emf_bytes = bytes;
    }

    /// <summary>
    /// The stream is left open for the image's lifetime, as GDI+ requires.
    /// </summary>
    protected static Metafile createImage(byte[] bytes)
    {
      return new Metafile(new MemoryStream(bytes));
    }

    public override void Write(BinaryWriter w)
    {
      base.Write(w);

      int level = 1;
      w.Write(level);
      // A zero length marks no image; Read maps 0 back to null.
      if (emf_bytes == null)
      { w.Write(0); return; }
      w.Write(emf_bytes.Length);
      w.Write(emf_bytes);
    }
    public override void Read(BinaryReader r)
    {
      base.Read(r);

      int level = r.ReadInt32();
      if (level != 1) throw new VerException(typeof(VEEdgeMetafile));
      int lnum = r.ReadInt32();
      if (lnum == 0)
      {
        setImage(null, null); return;
      }
      byte[] lbytes = r.ReadBytes(lnum);
      setImage(createImage(lbytes), lbytes);
    }

    public static VEEdgeMetafile ReadCreate(BinaryReader r)
    {
      VEEdgeMetafile ve = new VEEdgeMetafile();
      ve.Read(r);
      return ve;
    }

    public override bool CopyMember(object src)
    {
      if (!(src is VEEdgeMetafile)) return false;
      VEEdgeMetafile iem = (VEEdgeMetafile)src;
      base.CopyMember(src);

      if (iem.emf_bytes != null)
      { setImage(createImage(iem.emf_bytes), iem.emf_bytes); }
      else { setImage(null, null); }
      return true;
    }
    public override object Clone()
    {
      VEEdgeMetafile ielc = new VEEdgeMetafile((string)null);
      ielc.CopyMember(this);
      return ielc;
    }

    public virtual void Dispose()
    {
      setImage(null, null);
    }

    /// <summary>
    /// Image content is not part of equality or hashing; only base state is compared.
    /// </summary>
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
      if (!(obj is VEEdgeMetafile)) return false;
      if (!base.equals_impl(obj)) return false;
      return true;
    }
  }
}
