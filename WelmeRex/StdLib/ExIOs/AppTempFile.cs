using System;
using System.IO;

namespace WelmeRex.StdLib.ExIOs
{
    /// <summary>
    /// Saving through a temporary file beside the target: the target is replaced only by
    /// SwapTmp2Src, so a failed write leaves it as it was. Dispose removes a leftover temporary file.
    /// </summary>
    public class AppTempFile : IDisposable
    {
        protected string src_path = null;
        protected string tmp_path = null;

        public AppTempFile()
        {
        }

        /// <summary>
        /// Returns a new temporary path in the folder of srcPath, so the swap stays on one volume.
        /// </summary>
        public string CreateFileName(string srcPath)
        {
            src_path = Path.GetFullPath(srcPath);
            tmp_path = src_path + "." + Path.GetRandomFileName() + ".tmp";
            return tmp_path;
        }

        /// <summary>
        /// Replaces the target with the temporary file. Returns null on success, otherwise the
        /// exception, with the target left as it was.
        /// </summary>
        public Exception SwapTmp2Src()
        {
            try
            {
                if (File.Exists(src_path))
                {
                    File.Replace(tmp_path, src_path, null);
                }
                else
                {
                    File.Move(tmp_path, src_path);
                }
            }
            catch (Exception e)
            {
                return e;
            }
            return null;
        }

        public void Dispose()
        {
            if (tmp_path != null && File.Exists(tmp_path))
            {
                File.Delete(tmp_path);
            }
            tmp_path = null;
        }
    }
}
