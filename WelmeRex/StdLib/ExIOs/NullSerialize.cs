using System.IO;

namespace WelmeRex.StdLib.ExIOs
{
    /// <summary>
    /// Writes a string that may be null: a bool "has value", then the string when there is one.
    /// ReadString must read it back in this same layout.
    /// </summary>
    public static class NullSerialize
    {
        public static void Write(BinaryWriter w, string s)
        {
            w.Write(s != null);
            if (s != null)
            {
                w.Write(s);
            }
        }

        public static string ReadString(BinaryReader r)
        {
            if (!r.ReadBoolean())
            {
                return null;
            }
            return r.ReadString();
        }
    }
}
