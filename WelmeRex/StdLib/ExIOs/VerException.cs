using System;

namespace WelmeRex.StdLib.ExIOs
{
    /// <summary>
    /// Thrown when a stream holds a version or kind of data that the reading type does not support.
    /// </summary>
    public class VerException : Exception
    {
        public VerException(Type t)
            : base("サポートしていないバージョンのデータです : " + t.FullName)
        {
        }
    }
}
