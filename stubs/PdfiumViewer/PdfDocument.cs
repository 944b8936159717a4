// Stand-in for the PdfiumViewer library (not served by any package registry): the members the program calls,
// doing the real work through PDFium (NuGet bblanchon.PDFium.Linux).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace PdfiumViewer
{
    public class PdfDocument : IDisposable
    {
        static readonly object sync = new object();
        static bool initialized;
        IntPtr data;
        IntPtr doc;

        /// <summary>Page sizes in points (1/72 inch).</summary>
        public IList<SizeF> PageSizes { get; }
        public int PageCount => PageSizes.Count;

        PdfDocument(byte[] bytes)
        {
            lock (sync)
            {
                if (!initialized) { Native.FPDF_InitLibrary(); initialized = true; }
                data = Marshal.AllocHGlobal(bytes.Length);
                Marshal.Copy(bytes, 0, data, bytes.Length);
                doc = Native.FPDF_LoadMemDocument(data, bytes.Length, null);
                if (doc == IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(data);
                    data = IntPtr.Zero;
                    // A document PDFium cannot open throws IOException in this stub, where
                    // PdfiumViewer throws its PdfException.
                    throw new IOException("PDF を読み込めません (PDFium error " + Native.FPDF_GetLastError() + ")");
                }
                var sizes = new List<SizeF>();
                int n = Native.FPDF_GetPageCount(doc);
                for (int i = 0; i < n; i++)
                {
                    Native.FPDF_GetPageSizeByIndex(doc, i, out double w, out double h);
                    sizes.Add(new SizeF((float)w, (float)h));
                }
                PageSizes = sizes.AsReadOnly();
            }
        }

        public static PdfDocument Load(string path) => new PdfDocument(File.ReadAllBytes(path));

        public static PdfDocument Load(Stream stream)
        {
            using (var ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                return new PdfDocument(ms.ToArray());
            }
        }

        /// <summary>Renders a page into bounds, given in device pixels of the Graphics.</summary>
        public void Render(int page, Graphics graphics, float dpiX, float dpiY, Rectangle bounds, bool forPrinting)
        {
            int w = Math.Abs(bounds.Width), h = Math.Abs(bounds.Height);
            if (w == 0 || h == 0) return;
            using (var bmp = new Bitmap(w, h, PixelFormat.Format32bppArgb))
            {
                lock (sync)
                {
                    IntPtr pg = Native.FPDF_LoadPage(doc, page);
                    if (pg == IntPtr.Zero) return;
                    var bits = bmp.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
                    IntPtr fbmp = Native.FPDFBitmap_CreateEx(w, h, 4, bits.Scan0, bits.Stride);
                    Native.FPDFBitmap_FillRect(fbmp, 0, 0, w, h, 0xFFFFFFFF);
                    Native.FPDF_RenderPageBitmap(fbmp, pg, 0, 0, w, h, 0, forPrinting ? 0x801 : 0x01);
                    Native.FPDFBitmap_Destroy(fbmp);
                    bmp.UnlockBits(bits);
                    Native.FPDF_ClosePage(pg);
                }
                var state = graphics.Save();
                graphics.ResetTransform();
                graphics.PageUnit = GraphicsUnit.Pixel;
                graphics.DrawImage(bmp, Rectangle.FromLTRB(Math.Min(bounds.Left, bounds.Right), Math.Min(bounds.Top, bounds.Bottom),
                    Math.Max(bounds.Left, bounds.Right), Math.Max(bounds.Top, bounds.Bottom)));
                graphics.Restore(state);
            }
        }

        public void Dispose()
        {
            lock (sync)
            {
                if (doc != IntPtr.Zero) { Native.FPDF_CloseDocument(doc); doc = IntPtr.Zero; }
                if (data != IntPtr.Zero) { Marshal.FreeHGlobal(data); data = IntPtr.Zero; }
            }
        }

        static class Native
        {
            const string Lib = "pdfium";
            [DllImport(Lib)] public static extern void FPDF_InitLibrary();
            [DllImport(Lib)] public static extern IntPtr FPDF_LoadMemDocument(IntPtr data, int size, string password);
            [DllImport(Lib)] public static extern uint FPDF_GetLastError();
            [DllImport(Lib)] public static extern int FPDF_GetPageCount(IntPtr doc);
            [DllImport(Lib)] public static extern int FPDF_GetPageSizeByIndex(IntPtr doc, int index, out double width, out double height);
            [DllImport(Lib)] public static extern IntPtr FPDF_LoadPage(IntPtr doc, int index);
            [DllImport(Lib)] public static extern void FPDF_ClosePage(IntPtr page);
            [DllImport(Lib)] public static extern void FPDF_CloseDocument(IntPtr doc);
            [DllImport(Lib)] public static extern IntPtr FPDFBitmap_CreateEx(int width, int height, int format, IntPtr firstScan, int stride);
            [DllImport(Lib)] public static extern void FPDFBitmap_FillRect(IntPtr bitmap, int left, int top, int width, int height, uint color);
            [DllImport(Lib)] public static extern void FPDFBitmap_Destroy(IntPtr bitmap);
            [DllImport(Lib)] public static extern void FPDF_RenderPageBitmap(IntPtr bitmap, IntPtr page, int startX, int startY, int sizeX, int sizeY, int rotate, int flags);
        }
    }
}
