/*
 * Gives toolbar images as static properties, each loading a PNG embedded in the assembly when it
 * is read.
 */
using System.Drawing;
using System.IO;
using System.Reflection;

namespace WelmeRex.Beldavia.BeldaviaDrawTool.Properties
{
	/// <summary>
	/// ツールバー画像。埋め込みリソース WelmeRex.Beldavia.BeldaviaDrawTool.&lt;名前&gt;.png から読み込む。
	/// </summary>
	internal class Resources
	{
		/// <summary>
		/// Each read builds a new Bitmap, so callers should keep the result rather than read the
		/// property again, and they own its disposal.
		/// </summary>
		internal static Bitmap file_open { get { return LoadBitmap("file_open.png"); } }

		internal static Bitmap file_save { get { return LoadBitmap("file_save.png"); } }

		internal static Bitmap edit_cut { get { return LoadBitmap("edit_cut.png"); } }

		internal static Bitmap edit_copy { get { return LoadBitmap("edit_copy.png"); } }

		internal static Bitmap edit_paste { get { return LoadBitmap("edit_paste.png"); } }

		internal static Bitmap zoom_in { get { return LoadBitmap("zoom_in.png"); } }

		internal static Bitmap zoom_out { get { return LoadBitmap("zoom_out.png"); } }

		internal static Bitmap view_gridpos { get { return LoadBitmap("view_gridpos.png"); } }

		private static Bitmap LoadBitmap(string rname)
		{
			// Bitmap は元のストリームを使い続けるため、複製してからストリームを閉じる
			using (Stream st = Assembly.GetExecutingAssembly().GetManifestResourceStream("WelmeRex.Beldavia.BeldaviaDrawTool." + rname))
			using (Bitmap bmp = new Bitmap(st))
			{
				// The name must match the embedded resource exactly, including case; an unknown
				// name gives a null stream, and new Bitmap then throws.
				return new Bitmap(bmp);
			}
		}
	}
}
