/*
 * Writes a Rectangle to a binary stream as four 32-bit integers (left, top, width, height) and
 * reads it back. ReadRectangle must consume them in exactly the order Write produces.
 */
using System.Drawing;
using System.IO;

namespace WelmeRex.Beldavia.BeldaviaCommons
{
    public static class DrawingSerialize
    {
        public static void Write(BinaryWriter w, Rectangle rc)
        {
            w.Write(rc.Left);
            w.Write(rc.Top);
            w.Write(rc.Width);
            w.Write(rc.Height);
        }

        public static Rectangle ReadRectangle(BinaryReader r)
        {
            var l = r.ReadInt32();
            var t = r.ReadInt32();
            var w = r.ReadInt32();
            var h = r.ReadInt32();
            return new Rectangle(l, t, w, h);
        }
    }
}
