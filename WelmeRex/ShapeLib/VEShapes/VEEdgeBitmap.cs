/*
 * Adds a bitmap image to the rectangle edge kind and stores it as PNG bytes when serialized. Write
 * appends, after the base rectangle data, a version marker, a byte count and the PNG bytes, with a
 * count of 0 meaning no image. Read mirrors that order and rebuilds the Bitmap from a memory
 * stream. The edge owns its image: replacing it or calling Dispose disposes the previous Bitmap,
 * and copies get their own cloned Bitmap.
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
  public class VEEdgeBitmap : VEEdgeRectangleRC, IDisposable
  {
    #region Fields
    protected Bitmap bitmap_image;
    #endregion Fields

    #region Constructors
    public VEEdgeBitmap(System.Collections.Generic.IEnumerable<string> idx, string id, WelmeRex.ShapeLib.VEShapeCommons.IVEShape s)
    : base(idx, id, s)
    { }
    public VEEdgeBitmap(string id)
    : base(id)
    { }
    public VEEdgeBitmap()
    { }
    #endregion Constructors

    #region Public Members
    public override int EdgeFeat
    { get { return (int)WelmeRex.ShapeLib.VEShapeCommons.EEdge.BITMAP; } }
    /// <summary>
    /// Assigning disposes the previously held bitmap, so any other reference to that old object can
    /// no longer be used.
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
    /// Always encodes as PNG, whatever the image's original format; null in gives null out.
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
      if (level != 1) throw new VerException(typeof(VEEdgeBitmap));
      // A count of 0 clears the image, disposing any current one.
      int lnum = r.ReadInt32();
      if (lnum == 0)
      {
        BitmapImage = null; return;
      }
      byte[] lbytes = ReadByteBlock(r, lnum);
      MemoryStream ms = new MemoryStream(lbytes);
      {
        // The MemoryStream is left open: GDI+ needs the stream for the image's lifetime.
        BitmapImage = new Bitmap(ms);
      }
    }

    /// <summary>
    /// Copies count bytes in chunks of at most 81920; for 200000 bytes it reads 81920, 81920, then
    /// 36160. If the stream ends early, the loop stops and a shorter array is returned. Negative
    /// counts throw.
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

    public static VEEdgeBitmap ReadCreate(BinaryReader r)
    {
      VEEdgeBitmap ve = new VEEdgeBitmap();
      ve.Read(r);
      return ve;
    }

    public override bool CopyMember(object src)
    {
      if (!(src is VEEdgeBitmap)) return false;
      VEEdgeBitmap ieg = (VEEdgeBitmap)src;
      base.CopyMember(src);

      // The source's bitmap is cloned, so each edge can dispose its own image independently.
      if (ieg.BitmapImage != null)
      { BitmapImage = (Bitmap)ieg.BitmapImage.Clone(); }
      else { BitmapImage = null; }
      return true;
    }
    public override object Clone()
    {
      VEEdgeBitmap ielc = new VEEdgeBitmap((string)null); ;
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
    /// Image content takes no part in equality; only the base state is compared.
    /// </summary>
    protected override bool equals_impl(object obj)
    {
      if (!(obj is VEEdgeBitmap)) return false;
      if (!base.equals_impl(obj)) return false;
      return true;
    }
    #endregion Protected Members
  }

}
