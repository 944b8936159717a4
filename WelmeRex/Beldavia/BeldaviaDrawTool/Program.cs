/*
 * Entry point: turns on visual styles, makes controls use GDI text rendering by default, and runs
 * the main window.
 */
using System;
using System.Windows.Forms;

namespace WelmeRex.Beldavia.BeldaviaDrawTool
{
	static class Program
	{
		/// <summary>
		/// アプリケーションのメイン エントリ ポイント。
		/// STA はクリップボードとドラッグ＆ドロップに必要。
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new MainForm());
		}
	}
}
