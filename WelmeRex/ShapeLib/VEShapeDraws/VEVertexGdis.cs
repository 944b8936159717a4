/*
 * Builds the seven pen and brush pairs that vertex drawing picks by index. Each factory adds a pen
 * and its brush together, so pair i is Pens[i] and Brushes[i], and the accessors below name those
 * slots. Both sets use the same fills except slot 0: gray in the default set and white in the
 * select set. All outlines are one unit wide, black in the default set and red in the select set.
 */
using System.Drawing;
using WelmeRex.DrawUtil.GdiUtils;

namespace WelmeRex.ShapeLib.VEShapeDraws
{
  public class VEVertexGdis : GdiObjects
  {
    public VEVertexGdis()
    {
    }

    /// <summary>
    /// Slot order: 0 is default (gray), 1 to 3 are handle, plug and socket (white), and 4 to 6 are
    /// the extra handle styles (yellow, green, blue).
    /// </summary>
    public static VEVertexGdis CreateDefault()
    {
      VEVertexGdis lst = new VEVertexGdis();
      /*default*/
      Pen pen = new Pen(Color.Black, 1.0f);
      lst.Pens.Add(pen);
      Brush bkBrush = new SolidBrush(Color.Gray);
      lst.Brushes.Add(bkBrush);
      /*vert*/
      Pen pen2 = new Pen(Color.Black, 1.0f);
      lst.Pens.Add(pen2);
      Brush bkBrush2 = new SolidBrush(Color.White);
      lst.Brushes.Add(bkBrush2);
      /*vert*/
      Pen pen3 = new Pen(Color.Black, 1.0f);
      lst.Pens.Add(pen3);
      Brush bkBrush3 = new SolidBrush(Color.White);
      lst.Brushes.Add(bkBrush3);
      /*vert*/
      Pen pen4 = new Pen(Color.Black, 1.0f);
      lst.Pens.Add(pen4);
      Brush bkBrush4 = new SolidBrush(Color.White);
      lst.Brushes.Add(bkBrush4);
      /*vert*/
      Pen pen5 = new Pen(Color.Black, 1.0f);
      lst.Pens.Add(pen5);
      Brush bkBrush5 = new SolidBrush(Color.Yellow);
      lst.Brushes.Add(bkBrush5);
      /*vert*/
      Pen pen6 = new Pen(Color.Black, 1.0f);
      lst.Pens.Add(pen6);
      Brush bkBrush6 = new SolidBrush(Color.Green);
      lst.Brushes.Add(bkBrush6);
      /*vert*/
      Pen pen7 = new Pen(Color.Black, 1.0f);
      lst.Pens.Add(pen7);
      Brush bkBrush7 = new SolidBrush(Color.Blue);
      lst.Brushes.Add(bkBrush7);
      return lst;
    }

    /// <summary>
    /// Same slot layout as CreateDefault, but with red outlines and a white slot 0 fill.
    /// </summary>
    public static VEVertexGdis CreateSelect()
    {
      VEVertexGdis lst = new VEVertexGdis();
      /*default*/
      Pen pen = new Pen(Color.Red, 1.0f);
      lst.Pens.Add(pen);
      Brush bkBrush = new SolidBrush(Color.White);
      lst.Brushes.Add(bkBrush);
      /*vert*/
      Pen pen2 = new Pen(Color.Red, 1.0f);
      lst.Pens.Add(pen2);
      Brush bkBrush2 = new SolidBrush(Color.White);
      lst.Brushes.Add(bkBrush2);
      /*vert*/
      Pen pen3 = new Pen(Color.Red, 1.0f);
      lst.Pens.Add(pen3);
      Brush bkBrush3 = new SolidBrush(Color.White);
      lst.Brushes.Add(bkBrush3);
      /*vert*/
      Pen pen4 = new Pen(Color.Red, 1.0f);
      lst.Pens.Add(pen4);
      Brush bkBrush4 = new SolidBrush(Color.White);
      lst.Brushes.Add(bkBrush4);
      /*vert*/
      Pen pen5 = new Pen(Color.Red, 1.0f);
      lst.Pens.Add(pen5);
      Brush bkBrush5 = new SolidBrush(Color.Yellow);
      lst.Brushes.Add(bkBrush5);
      /*vert*/
      Pen pen6 = new Pen(Color.Red, 1.0f);
      lst.Pens.Add(pen6);
      Brush bkBrush6 = new SolidBrush(Color.Green);
      lst.Brushes.Add(bkBrush6);
      /*vert*/
      Pen pen7 = new Pen(Color.Red, 1.0f);
      lst.Pens.Add(pen7);
      Brush bkBrush7 = new SolidBrush(Color.Blue);
      lst.Brushes.Add(bkBrush7);
      return lst;
    }

    /// <summary>
    /// Each accessor reads a fixed slot, so the Add order above must stay in step. For example,
    /// PlugPen and PlugBrush read slot 2, the third pair added.
    /// </summary>
    public Pen DefaultPen { get { return this.Pens[0]; } }
    public Brush DefaultBrush { get { return this.Brushes[0]; } }
    public Pen HandlePen { get { return this.Pens[1]; } }
    public Brush HandleBrush { get { return this.Brushes[1]; } }
    public Pen PlugPen { get { return this.Pens[2]; } }
    public Brush PlugBrush { get { return this.Brushes[2]; } }
    public Pen SocketPen { get { return this.Pens[3]; } }
    public Brush SocketBrush { get { return this.Brushes[3]; } }

    /// <summary>
    /// Handle styles 2 to 4 read slots 4 to 6, so they draw with yellow, green and blue fills in
    /// both sets.
    /// </summary>
    public Pen HandlePen2 { get { return this.Pens[4]; } }
    public Brush HandleBrush2 { get { return this.Brushes[4]; } }
    public Pen HandlePen3 { get { return this.Pens[5]; } }
    public Brush HandleBrush3 { get { return this.Brushes[5]; } }
    public Pen HandlePen4 { get { return this.Pens[6]; } }
    public Brush HandleBrush4 { get { return this.Brushes[6]; } }
  }
}
