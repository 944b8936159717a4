/*
 * Builds the pens, brushes, font and string format for edge drawing in a fixed list order that the
 * accessors at the bottom read by index. Every factory adds a pen, a background brush, a font, a
 * text brush and a string format in that order. So Brushes[0] is the background and Brushes[1] is
 * the text brush. Any locked entries are appended after these defaults, which keeps the default
 * indexes unchanged. Factories differ only in colors, alpha, pen width and dash style.
 */
using System.Drawing;
using WelmeRex.DrawUtil.GdiUtils;
using WelmeRex.ShapeLib.VEShapeCommons;
using System.Drawing.Drawing2D;

namespace WelmeRex.ShapeLib.VEShapeDraws
{
  public class VEEdgeGdis : GdiObjects
  {
    public VEEdgeGdis()
    {
    }

    /// <summary>
    /// Plain set: a black pen one unit wide, a white background and black text.
    /// </summary>
    public static VEEdgeGdis CreateDefault()
    {
      VEEdgeGdis lst = new VEEdgeGdis();
      Pen pen = new Pen(Color.Black, 1.0f);
      lst.Pens.Add(pen);
      Brush bkBrush = new SolidBrush(Color.White);
      lst.Brushes.Add(bkBrush);
      Font font = new Font("ＭＳ 明朝", 12);
      lst.Fonts.Add(font);
      Brush strBrush = new SolidBrush(Color.Black);
      lst.Brushes.Add(strBrush);
      StringFormat strFmt = new StringFormat();
      lst.StringFormats.Add(strFmt);
      return lst;
    }

    /// <summary>
    /// Red pen at the given width. The background has alpha 64 of 255, about a quarter opaque, so
    /// shapes stay visible underneath, and the text is fully opaque red.
    /// </summary>
    public static VEEdgeGdis CreateSelect(float pen_width)
    {
      VEEdgeGdis lst = new VEEdgeGdis();
      Pen pen = new Pen(Color.Red, pen_width);
      lst.Pens.Add(pen);
      Brush bkBrush = new SolidBrush(Color.FromArgb(64, 255, 0, 0));
      lst.Brushes.Add(bkBrush);
      Font font = new Font("ＭＳ 明朝", 12);
      lst.Fonts.Add(font);
      Brush strBrush = new SolidBrush(Color.FromArgb(255, 255, 0, 0));
      lst.Brushes.Add(strBrush);
      StringFormat strFmt = new StringFormat();
      lst.StringFormats.Add(strFmt);

      // Locked entries land at Pens[1], Brushes[2] and Brushes[3]. The pen uses alpha 128 and both
      // brushes alpha 32, so locked items look fainter than selected ones.
      Pen penLocked = new Pen(Color.FromArgb(128, 255, 0, 0), pen_width);
      lst.Pens.Add(penLocked);
      Brush bkBrushLocked = new SolidBrush(Color.FromArgb(32, 255, 0, 0));
      lst.Brushes.Add(bkBrushLocked);
      Brush strBrushLocked = new SolidBrush(Color.FromArgb(32, 255, 0, 0));
      lst.Brushes.Add(strBrushLocked);

      return lst;
    }

    /// <summary>
    /// Dotted blue pen, with the pen and both brushes at alpha 128. It appends two locked brushes
    /// at Brushes[2] and Brushes[3], tinted to (0,128,255), but adds only one pen.
    /// </summary>
    public static VEEdgeGdis CreateSelectEdge(float pen_width)
    {
      VEEdgeGdis lst = new VEEdgeGdis();
      Pen pen = new Pen(Color.FromArgb(128, 0, 0, 255), pen_width);
      pen.DashStyle = DashStyle.Dot;
      lst.Pens.Add(pen);
      Brush bkBrush = new SolidBrush(Color.FromArgb(128, 0, 0, 255));
      lst.Brushes.Add(bkBrush);
      Font font = new Font("ＭＳ 明朝", 12);
      lst.Fonts.Add(font);
      Brush strBrush = new SolidBrush(Color.FromArgb(128, 0, 0, 255));
      lst.Brushes.Add(strBrush);
      StringFormat strFmt = new StringFormat();
      lst.StringFormats.Add(strFmt);

      Brush bkBrushLocked = new SolidBrush(Color.FromArgb(128, 0, 128, 255));
      lst.Brushes.Add(bkBrushLocked);
      Brush strBrushLocked = new SolidBrush(Color.FromArgb(128, 0, 128, 255));
      lst.Brushes.Add(strBrushLocked);

      return lst;
    }

    /// <summary>
    /// These indexes must match the order of the Add calls above. For example, DefaultFontBrush is
    /// Brushes[1] because the text brush is the second brush added.
    /// </summary>
    public Pen DefaultPen { get { return this.Pens[0]; } }
    public Brush DefaultBrush { get { return this.Brushes[0]; } }
    public Font DefaultFont { get { return this.Fonts[0]; } }
    public Brush DefaultFontBrush { get { return this.Brushes[1]; } }
    public StringFormat DefaultStringFormat { get { return this.StringFormats[0]; } }

    /// <summary>
    /// The locked accessors read the slots that follow the defaults: the second pen, and the third
    /// and fourth brushes.
    /// </summary>
    public Pen LockedPen { get { return this.Pens[1]; } }
    public Brush LockedBrush { get { return this.Brushes[2]; } }
    public Brush LockedFontBrush { get { return this.Brushes[3]; } }
  }
}
