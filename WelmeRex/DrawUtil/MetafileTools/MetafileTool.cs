/*
 * Moves enhanced metafiles between GDI handles, byte arrays and GDI+ Metafile objects through
 * gdi32 and user32 calls. Bytes come from a handle through a two-call query: first the size, then
 * the copy. New Metafile objects are built around a fresh handle created from bytes. The clipboard
 * path combines both steps, so the returned Metafile owns its own handle.
 */
using System;
using System.Drawing.Imaging;

namespace WelmeRex.DrawUtil.MetafileTools {
    public class MetafileTool {
        private const int CF_ENHMETAFILE = 14;

        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern uint GetEnhMetaFileBits(IntPtr hemf, uint byteArraySize, Byte[] byteArray);

        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern IntPtr SetEnhMetaFileBits(uint byteArraySize, byte[] byteArray);

        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteEnhMetaFile(IntPtr hemf);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool OpenClipboard(IntPtr hWndNewOwner);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool CloseClipboard();

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern int IsClipboardFormatAvailable(int wFormat);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern IntPtr GetClipboardData(int wFormat);

        public static byte[] GetEMFByteArray(Metafile mf) {
            // The handle from GetHenhmetafile is deleted in the finally block once its bytes are
            // copied, even if copying fails.
            IntPtr hemf = mf.GetHenhmetafile();
            try {
                return GetEMFByteArray(hemf);
            } finally {
                DeleteEnhMetaFile(hemf);
            }
        }

        public static byte[] GetEMFByteArray(IntPtr hemf) {
            // The first call, with a null buffer, returns the size needed. A result of 0 signals
            // failure and gives null.
            uint bufsize = GetEnhMetaFileBits(hemf, 0, null);
            if(bufsize == 0) { return null; }

            byte[] buf = new byte[bufsize];
            bufsize = GetEnhMetaFileBits(hemf, bufsize, buf);
            if(bufsize == 0) { return null; }

            return buf;
        }

        public static Metafile CreateMetafileFromBits(byte[] bits) {
            // SetEnhMetaFileBits builds a new handle from the bytes. A zero handle means the bytes
            // were not accepted, and null is returned.
            IntPtr h = SetEnhMetaFileBits((uint)bits.Length, bits);

            if(h != IntPtr.Zero) {
                // Passing true hands the handle to the Metafile, which deletes it when disposed.
                return new Metafile(h, true);
            }

            return null;
        }


        public static Metafile GetEMFFromClipboard(IntPtr hwnd) {
            if(OpenClipboard(hwnd)) {
                try {
                    if(IsClipboardFormatAvailable(CF_ENHMETAFILE) != 0) {
                        // The clipboard keeps ownership of this handle, so its bytes are copied
                        // into a new metafile instead of wrapping the handle directly.
                        IntPtr h = GetClipboardData(CF_ENHMETAFILE);
                        return CreateMetafileFromBits(GetEMFByteArray(h));
                    }
                }finally {
                    // CloseClipboard runs in finally so the clipboard is released even if reading
                    // fails.
                    CloseClipboard();
                }
            }

            return null;
        }
    }
}
