/*
 * Holds a table from key combinations to editor commands, with a default set, display text for
 * menus and a versioned binary form. GetShortcutCommand indexes the dictionary directly and throws
 * for a missing key, so IsExistShortcut is the check to make first. Write and Read store each
 * entry as the integer values of Keys and Coms, which makes the enum numbers part of the saved
 * format. CopyMember and Clone build a fresh dictionary rather than sharing one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Windows.Forms;
using System.IO;
using WelmeRex.StdLib.BaseUtil;
using WelmeRex.StdLib.ExIOs;

namespace WelmeRex.Beldavia.BeldaviaDrawTool {
	// ショートカットキーコマンド定義
	public class ShortcutCommand : ICopyMember, ICloneable {
		/// <summary>
		/// Values are grouped by menu in hundreds and saved as ints by Write, so changing an
		/// existing number changes what saved files mean.
		/// </summary>
		public enum Coms {
			Unknown				= 0,

			FileNew				= 100,
			FileOpen			= FileNew + 1,
			FileSave			= FileOpen + 1,
			FileSaveAs			= FileSave + 1,

			EditCopy			= 200,
			EditPaste			= EditCopy + 1,
			EditCut				= EditPaste + 1,
			EditUndo			= EditCut + 1,
			EditRedo			= EditUndo + 1,
			EditDelete			= EditRedo + 1,
			EditProp			= 250,
			EditMoveFront		= EditProp + 1,
			EditMoveBack		= EditMoveFront + 1,
			EditCustomData		= EditMoveBack + 1,

			ViewZoomIn			= 300,
			ViewZoomOut			= ViewZoomIn + 1,
		}

		public ShortcutCommand() {
			Shortcuts = new Dictionary<Keys, Coms>();
		}

		// Shortcut has key of Keys, and value of Coms
		public Dictionary<Keys, Coms> Shortcuts { get; set; }

		public bool IsExistShortcut(Keys k) {
			if (this.Shortcuts.ContainsKey(k)) {
				return true;
			}
			return false;
		}
		public Coms GetShortcutCommand(Keys k) {
			return Shortcuts[k];
		}

		public void CreateDefault() {
			// Clearing first keeps Add from throwing on keys already present. FileSaveAs,
			// EditMoveFront and EditMoveBack get no default key.
			Shortcuts.Clear();
			Shortcuts.Add(Keys.N | Keys.Control, Coms.FileNew);
			Shortcuts.Add(Keys.O | Keys.Control, Coms.FileOpen);
			Shortcuts.Add(Keys.S | Keys.Control, Coms.FileSave);
			Shortcuts.Add(Keys.C | Keys.Control, Coms.EditCopy);
			Shortcuts.Add(Keys.V | Keys.Control, Coms.EditPaste);
			Shortcuts.Add(Keys.X | Keys.Control, Coms.EditCut);
			Shortcuts.Add(Keys.Z | Keys.Control, Coms.EditUndo);
			Shortcuts.Add(Keys.Y | Keys.Control, Coms.EditRedo);
			Shortcuts.Add(Keys.Delete, Coms.EditDelete);
			Shortcuts.Add(Keys.R | Keys.Control, Coms.EditProp);
			Shortcuts.Add(Keys.D | Keys.Control, Coms.EditCustomData);
			Shortcuts.Add(Keys.I | Keys.Control, Coms.ViewZoomIn);
			Shortcuts.Add(Keys.U | Keys.Control, Coms.ViewZoomOut);
		}
		//////////////////////////////////////////////////////////////////////////
		public string ShortcutKeyStr(Coms com) {
			// Collects every key bound to com, such as Control|S for FileSave, and renders each as
			// "Ctrl+S". Several bindings are joined with ", " in dictionary order, and an unbound
			// command gives an empty string.
			var keys = new List<Keys>(8);
			foreach (var p in Shortcuts) {
				if (p.Value == com) {
					keys.Add(p.Key);
				}
			}
			if (keys.Count == 0) {
				return "";
			}
			var sl = new List<string>(keys.Count);
			foreach (var k in keys) {
				var sb = new StringBuilder();
				if (k.HasFlag( Keys.Control)) {
					sb.Append("Ctrl+");
				}
				if (k.HasFlag(Keys.Shift)) {
					sb.Append("Shift+");
				}
				if (k.HasFlag(Keys.Alt)) {
					sb.Append("Alt+");
				}
				// Clearing the three modifier bits leaves the key code. An entry made only of
				// modifiers leaves None and is dropped.
				var exKey = k & ~Keys.Alt & ~Keys.Control & ~Keys.Shift;
				sb.Append(exKey.ToString());
				if (exKey != Keys.None) {	// Nothing出力しない
					sl.Add(sb.ToString());
				}
			}
			if (sl.Count == 0) {
				return "";
			}
			var sbout = new StringBuilder();
			sbout.Append(sl[0]);
			for (int i=1;i<sl.Count;++i) {
				sbout.Append(", ");
				sbout.Append(sl[i]);
			}
			return sbout.ToString();
		}
		//////////////////////////////////////////////////////////////////////////
		public void Write(BinaryWriter w) {
			const int ver = 1;
			w.Write(ver);
			// Layout: version 1, the entry count, then one key int and one command int per entry.
			w.Write(Shortcuts.Count);
			foreach (var p in Shortcuts) {
				int i1 = (int)p.Key;
				int i2 = (int)p.Value;
				w.Write(i1);
				w.Write(i2);
			}
		}
		public void Read(BinaryReader r) {
			int ver = r.ReadInt32();
			if (ver != 1) {
				// パラメータファイルバージョンが対応しているバージョンではない
				throw new VerException(typeof(ShortcutCommand));
			}
			int cnt = r.ReadInt32();
			// Replaces the existing table. A key repeated in the stream makes Add throw
			// ArgumentException.
			Shortcuts = new Dictionary<Keys, Coms>(cnt);
			for (int i=0;i<cnt;++i) {
				int i1 = r.ReadInt32();
				int i2 = r.ReadInt32();
				var key = (Keys)i1;
				var com = (Coms)i2;
				Shortcuts.Add(key, com);
			}
		}
		public static ShortcutCommand ReadCreate(BinaryReader r) {
			var sc = new ShortcutCommand();
			sc.Read(r);
			return sc;
		}
		//////////////////////////////////////////////////////////////////////////
		#region ICopyMember メンバ
		public bool CopyMember(object src) {
			var src2 = src as ShortcutCommand;
			if (src2 == null) {
				return false;
			}
			// A source with no table yields the default set instead of an empty one.
			if (src2.Shortcuts == null) {
				this.CreateDefault();
				return true;
			}
			// A new dictionary, so later edits to either object do not reach the other.
			this.Shortcuts = new Dictionary<Keys, Coms>(src2.Shortcuts.Count);
			foreach (var p in src2.Shortcuts) {
				this.Shortcuts.Add(p.Key, p.Value);
			}
			return true;
		}

		#endregion

		#region ICloneable メンバ

		public object Clone() {
			var cln = new ShortcutCommand();
			cln.CopyMember(this);
			return cln;
		}
		#endregion
		//コマンド名取得
		static public string GetCommandName(Coms c) {
			switch(c) {
				case Coms.FileNew :
					return "新規作成";
				case Coms.FileOpen:
					return "ファイルを開く";
				case Coms.FileSave:
					return "上書き保存";
				case Coms.FileSaveAs:
					return "名前をつけて保存";

				case Coms.EditCopy:
					return "コピー";
				case Coms.EditPaste:
					return "貼り付け";
				case Coms.EditCut:
					return "切り取り";
				case Coms.EditUndo:
					return "元に戻す";
				case Coms.EditRedo:
					return "やり直し";
				case Coms.EditDelete:
					return "削除";
				case Coms.EditProp:
					return "描画設定";
				case Coms.EditMoveFront:
					return "最上面へ移動";
				case Coms.EditMoveBack:
					return "最背面へ移動";
				case Coms.EditCustomData:
					return "カスタムデータ設定";

				case Coms.ViewZoomIn:
					return "拡大表示";
				case Coms.ViewZoomOut:
					return "縮小表示";

			}
			// Unknown, and any value not listed above, gives an empty name.
			return "";
		}
	}
}
