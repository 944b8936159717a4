using System.Windows.Forms;
using System.IO;
using System.Reflection;

namespace WelmeRex.Beldavia.BeldaviaDrawTool
{
	/// <summary>
	/// 共通カーソルを管理する。
	/// </summary>
	internal class AdtCursors
	{
		public AdtCursors()
		{
		}

		/// <summary>
		/// 黒の追加用カーソルを返す。
		/// </summary>
		public Cursor AllowBlack
		{
			get; set;
		}

		/// <summary>
		/// 白の追加用カーソルを返す。
		/// </summary>
		public Cursor AllowWhite
		{
			get; set;
		}

		/// <summary>
		/// 黒の移動用カーソルを返す。
		/// </summary>
		public Cursor SizeAllBlack
		{
			get; set;
		}

		/// <summary>
		/// 白の移動用カーソルを返す。
		/// </summary>
		public Cursor SizeAllWhite
		{
			get; set;
		}

		/// <summary>
		/// 埋め込みリソースからカーソルを作成する。
		/// </summary>
		public void CreateFromResource()
		{
			// The four cursors stay null until this runs; the names must match the embedded
			// resource names.
			AllowBlack = LoadResource("cursorB.cur");
			AllowWhite = LoadResource("cursorW.cur");

			SizeAllBlack = LoadResource("sizeAllB.cur");
			SizeAllWhite = LoadResource("sizeAllW.cur");
		}

		/// <summary>
		/// リソースからカーソルを取得する。
		/// </summary>
		/// <param name="rname">リソースファイル名</param>
		/// <returns></returns>
		public Cursor LoadResource(string rname)
		{
			// The resource name is this class's namespace plus the file name, so moving the class
			// to another namespace breaks the lookup.
			using (Stream st = Assembly.GetExecutingAssembly().GetManifestResourceStream(this.GetType().Namespace + "." + rname)) {
				// The Cursor is built while the stream is still open; the using block closes the
				// stream after construction returns.
				return new Cursor(st);
			}
		}
	}
}
