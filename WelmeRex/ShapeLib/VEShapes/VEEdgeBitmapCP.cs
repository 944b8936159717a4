/*
 * Adds a bitmap image to the center-point import edge kind, whose base data also carries an import
 * size parameter. After that base data, Write appends a version marker, a byte count and the image
 * encoded as PNG, using a count of 0 for no image. Read consumes the same sequence and rebuilds
 * the Bitmap from a memory stream. The edge owns its image: setting a new one or calling Dispose
 * disposes the old Bitmap, and CopyMember gives the copy its own clone.
 */
#region Using Directives

using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

using WelmeRex.StdLib.ExIOs;
using WelmeRex.StdLib.BaseUtil;
#endregion Using Directives

namespace WelmeRex.ShapeLib.VEShapes
{
  public class VEEdgeBitmapCP : VEEdgeImportCP, IDisposable
  {
    #region Fields
    protected Bitmap bitmap_image;
    #endregion Fields

    #region Constructors
    public VEEdgeBitmapCP(System.Collections.Generic.IEnumerable<string> idx, string id, WelmeRex.ShapeLib.VEShapeCommons.IVEShape s)
    : base(idx, id, s)
    { }
    public VEEdgeBitmapCP(string id)
    : base(id)
    { }
    public VEEdgeBitmapCP()
    { }
    #endregion Constructors

    #region Public Members
    public override int EdgeFeat
    { get { return (int)WelmeRex.ShapeLib.VEShapeCommons.EEdge.BITMAPCP; } }
    /// <summary>
    /// Setting a value disposes the bitmap held before, so other references to that old object
    /// become unusable.
    /// </summary>
    public Bitmap BitmapImage
    {
      get { return bitmap_image; }
      set
      {
        if (bitmap_image != null) bitmap_image.Dispose();
        bitmap_image = value;
      }
    }

    /// <summary>
    /// Encodes as PNG regardless of the source format and returns null for a null bitmap.
    /// </summary>
    protected byte[] GetBmpByteArray(Bitmap bmp)
    {
      if (bmp == null) return null;
      byte[] ret_bmp_bytes = null;
      using (MemoryStream ms = new MemoryStream())
      {
        bmp.Save(ms, ImageFormat.Png);
        ret_bmp_bytes = ms.ToArray();
      }
      return ret_bmp_bytes;
    }

    public override void Write(BinaryWriter w)
    {
      base.Write(w);

      int level = 1;
      w.Write(level);
      if (BitmapImage == null)
      { w.Write(0); return; }
      byte[] lbytes = GetBmpByteArray(BitmapImage);
      if (lbytes != null)
      {
        w.Write(lbytes.Length);
        w.Write(lbytes);
      }
      else
      {
        w.Write(0);
      }
    }
    public override void Read(BinaryReader r)
    {
      base.Read(r);

      int level = r.ReadInt32();
      if (level != 1) throw new VerException(typeof(VEEdgeBitmapCP));
      // Zero means no image was written; the current image is cleared and disposed.
      int lnum = r.ReadInt32();
      if (lnum == 0)
      {
        BitmapImage = null; return;
      }
      byte[] lbytes = ReadByteBlock(r, lnum);
      MemoryStream ms = new MemoryStream(lbytes);
      {
        // The stream is left open, since GDI+ depends on it for the image's lifetime.
        BitmapImage = new Bitmap(ms);
      }
    }

    /// <summary>
    /// Reads in chunks of up to 81920 bytes; 100000 bytes arrive as 81920 then 18080. An early end
    /// of stream stops the loop and yields fewer bytes. A negative count throws.
    /// </summary>
    private static byte[] ReadByteBlock(BinaryReader r, int count)
    {
      if (count < 0) throw new ArgumentOutOfRangeException("count");
      using (MemoryStream ms = new MemoryStream())
      {
        byte[] buf = new byte[Math.Min(count, 81920)];
        int remain = count;
        while (remain > 0)
        {
          int n = r.Read(buf, 0, Math.Min(remain, buf.Length));
          if (n <= 0) break;
          ms.Write(buf, 0, n);
          remain -= n;
        }
        return ms.ToArray();
      }
    }

    public static VEEdgeBitmapCP ReadCreate(BinaryReader r)
    {
      VEEdgeBitmapCP ve = new VEEdgeBitmapCP();
      ve.Read(r);
      return ve;
    }

    public override bool CopyMember(object src)
    {
      if (!(src is VEEdgeBitmapCP)) return false;
      VEEdgeBitmapCP ieg = (VEEdgeBitmapCP)src;
      base.CopyMember(src);

      // Cloning the bitmap keeps the two edges from sharing, and later disposing, one image.
      if (ieg.BitmapImage != null)
      { BitmapImage = (Bitmap)ieg.BitmapImage.Clone(); }
      else { BitmapImage = null; }
      return true;
    }
    public override object Clone()
    {
      // The null id is overwritten right away by CopyMember.
      VEEdgeBitmapCP ielc = new VEEdgeBitmapCP((string)null); ;
      ielc.CopyMember(this);
      return ielc;
    }

    public virtual void Dispose()
    {
      BitmapImage = null;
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
    #endregion Public Members

    #region Protected Members
    /// <summary>
    /// The bitmap itself is not compared; equality rests on the base state alone.
    /// </summary>
    protected override bool equals_impl(object obj)
    {
      if (!(obj is VEEdgeBitmapCP)) return false;
      if (!base.equals_impl(obj)) return false;
      return true;
    }
    #endregion Protected Members
  }

}
