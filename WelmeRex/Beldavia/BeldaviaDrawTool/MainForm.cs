/*
 * Runs the main window of the drawing editor and connects its menus, toolbars, shortcut keys,
 * mouse and drag-and-drop input to one set of model, controller and view objects. FileNew builds
 * that set, and FileOpen swaps in a new controller, so every handler reaches the current document
 * through these fields rather than holding its own reference. The environment settings object is
 * loaded in the constructor, applied to window and toolbar layout on Load, and saved on
 * FormClosing, but only once the unsaved-changes prompt lets the close go ahead. Printing,
 * metafile clipboard export and wheel scrolling and zooming are done here against the drawing grid
 * control.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Mvcc = WelmeRex.FW.Mvcc;
using MvccConst = WelmeRex.FW.Mvcc.MvccConst;
using DrawUtil = WelmeRex.DrawUtil;
using WelmeRex.DrawUtil.LogicalScalings;
using WelmeRex.StdLib.BaseUtil;
using WelmeRex.StdLib.ExIOs;
using WelmeRex.GuiLib.PropertySheets;
using System.Text.RegularExpressions;
using WelmeRex.GuiLib.DrawingGrids;
using WelmeRex.Beldavia.BeldaviaDataUIs;
using WelmeRex.GuiLib.ExceptionDialogs;
using WelmeRex.DrawUtil.PrinterLib;
using WelmeRex.GuiLib.PdfPageSelect;

namespace WelmeRex.Beldavia.BeldaviaDrawTool
{
	public partial class MainForm : Form
	{
		public static MainForm Instance = null;

		/// <summary>
		/// The document data. FileNew replaces it, and FileOpen loads into the existing instance.
		/// </summary>
		protected AdtModel model;
		protected AdtDrawView view;
		/// <summary>
		/// Owns undo and redo. It is rebuilt on every new or opened document, so the undo history
		/// never carries across documents.
		/// </summary>
		protected AdtController controller;
		/// <summary>
		/// Set by the first paint that fails. After that, viewCtrl_Paint stops drawing and the
		/// process is ended by ShowExpDialog.
		/// </summary>
		protected Exception _draw_exp = null;

		internal static AdtCursors AppCursors = null;
		protected EnvironmentData env_data = new EnvironmentData();     // 環境設定データ保持

		public static readonly string ClipBoardFormatName = "welmerex.com.aiesdrawtool";

		/// <summary>
		/// Cleared by the click and double-click handlers along with mouse capture.
		/// </summary>
		protected bool is_mouse_drawing = false;    // マウス描画中検査フラグ

		/// <summary>
		/// Hosts the shape toolbar and the template view together.
		/// </summary>
		protected GuiLib.ToolStripDockViews.ToolStripDockViewControl docview_toolstrip;
		protected TemplateViewControl template_ctrl;


		public MainForm()
		{
			// The designer controls must exist before anything below touches them.
			InitializeComponent();

			AppCursors = new AdtCursors();
			AppCursors.CreateFromResource();

			// Settings must load before FileNew and UpdateShortcut, because the view takes
			// env_data by reference and KeyBind reads the key table from it.
			env_data.LoadSetting();

			// The dynamic text box is created here so the border and key handler below have an
			// object to attach to.
			this.drawingGridView1.CreateTextBoxDynamic();
			FileNew();      // 一旦新規文書とする
			drawingGridView1.TextBoxDynamic.BorderStyle = BorderStyle.None;
			drawingGridView1.TextBoxDynamic.KeyDown += new KeyEventHandler(textboxDyna_KeyDown);


			// These handlers are wired once to the drawing control and forward to whatever the
			// view field holds when they run, so replacing the view in FileNew needs no rewiring.
			this.drawingGridView1.DrawingControl.Paint += new PaintEventHandler(this.viewCtrl_Paint);
			this.drawingGridView1.DrawingControl.MouseClick += new MouseEventHandler(this.viewCtrl_MouseClick);
			this.drawingGridView1.DrawingControl.MouseDoubleClick += new MouseEventHandler(this.viewCtrl_MouseDblClick);
			this.drawingGridView1.DrawingControl.MouseDown += new MouseEventHandler(this.viewCtrl_MouseDown);
			this.drawingGridView1.DrawingControl.MouseMove += new MouseEventHandler(this.viewCtrl_MouseMove);
			this.drawingGridView1.DrawingControl.MouseUp += new MouseEventHandler(this.viewCtrl_MouseUp);
			this.drawingGridView1.DrawingControl.MouseWheel += new MouseEventHandler(this.DrawGrid_MouseWheel);
			this.drawingGridView1.DrawingControl.KeyDown += new KeyEventHandler(this.viewCtrl_KeyDown);

			UpdateShortcut();   // ショートカットキー表現更新

			model.RefMainForm = this;
			this.UpdateTitle();

			//--- 
			this.template_ctrl = new TemplateViewControl();
			this.template_ctrl.TabStop = false;     // タブストップはしない

			// docview_toolstrip を使う
			this.docview_toolstrip = new GuiLib.ToolStripDockViews.ToolStripDockViewControl();
			// Setup must run before MainForm_Load, which sets the bounds of this control from
			// saved settings.
			this.docview_toolstrip.Setup(this.toolStripTmpl, this.template_ctrl);

			// The menu check and the toolbar check both start from the control's current snapping
			// state, and menuViewGridPos_Click keeps them equal afterwards.
			menuViewGridPos.Checked = drawingGridView1.DrawingControl.EnableTrim;
			toolViewGridPos.Checked = drawingGridView1.DrawingControl.EnableTrim;
		}

		#region property definitions

		/// <summary>
		/// Reads and writes the key table stored in env_data, so a new binding set from the key
		/// dialog lives in the same object that is saved at close.
		/// </summary>
		protected ShortcutCommand KeyBind
		{
			get { return env_data.KeyCom; }
			set { env_data.KeyCom = value; }
		}

		#endregion

		#region メタファイルクリップボードコピー

		[System.Runtime.InteropServices.DllImport("gdi32.dll")]
		private static extern IntPtr CopyEnhMetaFile(IntPtr hemfSrc, IntPtr hNULL);

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern bool OpenClipboard(IntPtr hWndNewOwner);

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern bool EmptyClipboard();

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern IntPtr SetClipboardData(uint uFormat, IntPtr hMem);

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern bool CloseClipboard();

		[System.Runtime.InteropServices.DllImport("gdi32.dll")]
		private static extern bool DeleteEnhMetaFile(IntPtr hemf);


		/// <summary>
		/// Records the drawing done by draw_act into an enhanced metafile and puts it on the
		/// clipboard in CF_ENHMETAFILE form. The form's device context is used only as the
		/// reference for resolution and size. The metafile handle is duplicated with
		/// CopyEnhMetaFile so that the clipboard gets its own copy, and the handle taken from the
		/// Metafile object is deleted afterwards. Nothing is put on the clipboard if either handle
		/// comes back zero, or if the clipboard cannot be opened or emptied.
		/// </summary>
		public void MetafileClipboardCopy(Action<Graphics> draw_act)
		{
			using (Graphics g = this.CreateGraphics())
			{
				IntPtr hdc = g.GetHdc();
				using (var meta = new System.Drawing.Imaging.Metafile(
											hdc,
											System.Drawing.Imaging.EmfType.EmfOnly))
				{
					// The device context is released right after the metafile is built on it,
					// because the Graphics object cannot be used while it holds the context.
					g.ReleaseHdc(hdc);
					// Graphics gmetaで図形描画する
					IntPtr hEmf, hEmfNew;
					// Disposing the metafile graphics ends the recording, which must happen before
					// the handle is taken on the next step.
					using (var gmeta = Graphics.FromImage(meta))
					{
						draw_act(gmeta);
						gmeta.Flush();
					}
					hEmf = meta.GetHenhmetafile();
					if (!hEmf.Equals(new IntPtr(0)))
					{
						hEmfNew = CopyEnhMetaFile(hEmf, new IntPtr(0));
						if (!hEmfNew.Equals(new IntPtr(0)))
						{
							// 拡張メタファイルのハンドルをクリップボードに記録する。
							if ((OpenClipboard(this.Handle)))
							{
								if (EmptyClipboard())
								{
									SetClipboardData(14 /*CF_ENHMETAFILE*/, hEmfNew);
									CloseClipboard();
								}
							}
						}
						DeleteEnhMetaFile(hEmf);
					}
				}
			}
		}
		#endregion       //メタファイルクリップボードコピー

		/// <summary>
		/// Builds the caption from the file name, or the untitled label when there is no name, and
		/// appends the modified marker when the model reports unsaved changes. Call it after
		/// anything that changes the file name or the modified state.
		/// </summary>
		public void UpdateTitle()
		{
			if (String.IsNullOrEmpty(model.FileName))
			{
				this.Text = "アイエスドローツール 無題";

				if (model.IsModified)
				{
					this.Text += " (更新)";
				}
			}
			else
			{
				this.Text = "アイエスドローツール " + model.FileName;

				if (model.IsModified)
				{
					this.Text += " (更新)";
				}
			}
		}

		/// <summary>
		///  メニューのショートカット表示文字列更新
		/// </summary>
		public void UpdateShortcut()
		{
			menuFileNew.ShortcutKeyDisplayString = KeyBind.ShortcutKeyStr(ShortcutCommand.Coms.FileNew);
			menuFileOpen.ShortcutKeyDisplayString = KeyBind.ShortcutKeyStr(ShortcutCommand.Coms.FileOpen);
			menuFileSave.ShortcutKeyDisplayString = KeyBind.ShortcutKeyStr(ShortcutCommand.Coms.FileSave);
			menuFileSaveAs.ShortcutKeyDisplayString = KeyBind.ShortcutKeyStr(ShortcutCommand.Coms.FileSaveAs);

			menuEditCopy.ShortcutKeyDisplayString = KeyBind.ShortcutKeyStr(ShortcutCommand.Coms.EditCopy);
			menuEditCut.ShortcutKeyDisplayString = KeyBind.ShortcutKeyStr(ShortcutCommand.Coms.EditCut);
			menuEditPaste.ShortcutKeyDisplayString = KeyBind.ShortcutKeyStr(ShortcutCommand.Coms.EditPaste);
			menuEditUndo.ShortcutKeyDisplayString = KeyBind.ShortcutKeyStr(ShortcutCommand.Coms.EditUndo);
			menuEditRedo.ShortcutKeyDisplayString = KeyBind.ShortcutKeyStr(ShortcutCommand.Coms.EditRedo);
			menuEditDelete.ShortcutKeyDisplayString = KeyBind.ShortcutKeyStr(ShortcutCommand.Coms.EditDelete);
			menuEditShapeProp.ShortcutKeyDisplayString = KeyBind.ShortcutKeyStr(ShortcutCommand.Coms.EditProp);
			menuEditCustomData.ShortcutKeyDisplayString = KeyBind.ShortcutKeyStr(ShortcutCommand.Coms.EditCustomData);

			menuViewZoomIn.ShortcutKeyDisplayString = KeyBind.ShortcutKeyStr(ShortcutCommand.Coms.ViewZoomIn);
			menuViewZoomOut.ShortcutKeyDisplayString = KeyBind.ShortcutKeyStr(ShortcutCommand.Coms.ViewZoomOut);
		}

		#region ファイルメニュー及び関数定義

		/// <summary>
		/// Asks about unsaved changes first. Failure or cancel keeps the current document, while
		/// Success, NotNeed or a declined save goes on to an empty one.
		/// </summary>
		private void menuFileNew_Click(object sender, EventArgs e)
		{
			MvccConst.SaveResults ret = FileModifiedSave();
			if (ret == MvccConst.SaveResults.Failuer || ret == MvccConst.SaveResults.Cancel)
			{
				return;
			}

			FileNew();
		}

		/// <summary>
		/// The same save prompt runs before the open dialog, so cancelling it never shows the
		/// dialog.
		/// </summary>
		private void menuFileOpen_Click(object sender, EventArgs e)
		{
			MvccConst.SaveResults ret = FileModifiedSave();
			if (ret == MvccConst.SaveResults.Failuer || ret == MvccConst.SaveResults.Cancel)
			{
				return;
			}
			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				dlg.Filter = "アイエスドローファイル(*.isd)|*.isd|すべてのファイル(*.*)|*.*";
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					FileOpen(dlg.FileName);
				}
			}
		}
		
		private void menuFileSave_Click(object sender, EventArgs e)
		{
			FileSave();
		}

		private void menuFileSaveAs_Click(object sender, EventArgs e)
		{
			FileSaveAs();
		}

		/// <summary>
		/// Restores window and toolbar placement from settings. The dock panels are assigned before
		/// the per-strip settings are applied. With no saved rectangle, the shape tool view falls
		/// back to a width of 128.
		/// </summary>
		private void MainForm_Load(object sender, EventArgs e)
		{
			env_data.MainFormSetting.SetTo(this);
			env_data.ToolStdSetting.SetDockTo(this.toolStripStd, this.toolStripContainer1);
			env_data.ToolShapeSetting.SetDockTo(this.toolStripTmpl, this.toolStripContainer1);

			env_data.ToolStdSetting.SetTo(this.toolStripStd);
			if (!env_data.ToolShapeViewRect.IsEmpty)
			{
				this.docview_toolstrip.Bounds = env_data.ToolShapeViewRect;
			}
			else
			{
				this.docview_toolstrip.Width = 128;
			}
			env_data.ToolShapeSetting.SetTo(this.toolStripTmpl);
		}

		/// <summary>
		/// Cancelling the prompt or a failed save keeps the window open and skips writing the
		/// settings. Otherwise the current layout is copied into env_data and saved.
		/// </summary>
		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			MvccConst.SaveResults ret = FileModifiedSave();
			if (ret == MvccConst.SaveResults.Failuer || ret == MvccConst.SaveResults.Cancel)
			{
				e.Cancel = true;            // 閉じるキャンセル
				return;
			}
			env_data.MainFormSetting.SetFrom(this);
			env_data.ToolStdSetting.SetFrom(this.toolStripStd);
			env_data.ToolShapeSetting.SetFrom(this.toolStripTmpl);
			env_data.ToolShapeViewRect = this.docview_toolstrip.Bounds;
			env_data.SaveSetting();
		}

		#region ファイル操作実装

		/// <summary>
		/// Builds a fresh model, controller and view for an empty document. The old model is
		/// destroyed first so that its views are removed. The view is tied to the same grid control
		/// and receives the environment, controller and status label before it is registered with
		/// the model through AddView.
		/// </summary>
		public void FileNew()
		{
			if (model != null)
			{
				model.Destroy();                // ビューなどを消す
			}
			model = new AdtModel();
			model.RefMainForm = this;
			model.FileNew();
			controller = new AdtController(model);
			// controller はdataを持っているので連結
			view = new AdtDrawView(drawingGridView1);
			view.RefEnvironment = env_data;
			view.RefController = controller;
			view.RefStatusMsg = this.toolStripStatusLabelMsg;
			model.AddView(view);
		}

		/// <summary>
		/// 開く
		/// </summary>
		/// <param name="fname"></param>
		public void FileOpen(string fname)
		{
			// A null result means the file was read. A non-null pair carries either a header
			// result or an exception.
			Pack2<CustomFileHeader.ReadHeaderResult, Exception> ret = model.FileOpen(fname);

			if (ret != null)
			{
				// Messages follow a set priority: a header result other than Success comes first,
				// then the exception's message, and otherwise a generic read error.
				if (ret.Member1 != CustomFileHeader.ReadHeaderResult.Success)
				{
					MessageBox.Show(
						CustomFileHeader.GetErrorString(ret.Member1),
						"ドローツール",
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
				}
				else if (ret.Member2 != null)
				{
					MessageBox.Show(
						ret.Member2.Message,
						"ドローツール",
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
				}
				else
				{
					MessageBox.Show(
						"ファイル読み込みでエラーが発生しました",
						"ドローツール",
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
				}
				return;     // 開かなかった
			}
			// 開いた文書は空のアンドゥ履歴と選択なしで始める
			controller = new AdtController(model);
			// The view and model stay the same and only the controller is swapped, so the view
			// must be pointed at the new one.
			view.RefController = controller;
			view.SelectShapeIDs.Clear();
		}

		/// <summary>
		/// 保存
		/// </summary>
		/// <returns></returns>
		private MvccConst.SaveResults FileSave()
		{
			if (String.IsNullOrEmpty(model.FileName))
			{
				// A document with no file name yet goes through the Save As dialog, which can
				// return Cancel.
				return FileSaveAs();
			}

			return FileSaveNoCheck();
		}

		/// <summary>
		/// 名前を付けて保存
		/// </summary>
		/// <returns></returns>
		public MvccConst.SaveResults FileSaveAs()
		{
			using (SaveFileDialog dlg = new SaveFileDialog())
			{
				dlg.Filter = "アイエスドローファイル(*.isd)|*.isd|すべてのファイル(*.*)|*.*";
				dlg.DefaultExt = "isd";
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					// The chosen name is assigned to the model before the save is attempted.
					model.FileName = dlg.FileName;
					return FileSaveNoCheck();
				}
			}

			return MvccConst.SaveResults.Cancel;
		}

		private MvccConst.SaveResults FileSaveNoCheck()
		{
			// The model reports failure by returning the exception, not by throwing. Failure shows
			// the message and returns Failuer.
			Exception ex = model.FileSave();

			if (ex != null)
			{
				MessageBox.Show(
					"ファイルが保存できませんでした\n" + ex.Message,
					"ドローツール",
					MessageBoxButtons.OK,
					MessageBoxIcon.Stop);
				return MvccConst.SaveResults.Failuer;
			}

			return MvccConst.SaveResults.Success;
		}

		/// <summary>
		/// 更新されていたら保存
		/// </summary>
		/// <returns></returns>
		public MvccConst.SaveResults FileModifiedSave()
		{
			if (model.IsModified)
			{
				DialogResult ret = MessageBox.Show(this, "編集されています。閉じる前に保存しますか", "ドローツール",
					MessageBoxButtons.YesNoCancel,
					MessageBoxIcon.Information);

				if (ret != DialogResult.Cancel)
				{
					if (ret == DialogResult.Yes)
					{
						return FileSave();
					}
					else
					{
						// 保存しない
					}
				}
				else
				{
					return MvccConst.SaveResults.Cancel;
				}
			}

			return MvccConst.SaveResults.NotNeed;
		}
		#endregion

		private void menuFileDocSize_Click(object sender, EventArgs e)
		{
			// The dialog and its page work on this page-size object. Changes reach the document
			// only through the Apply handler below, which hands the control's data to the
			// controller.
			DrawUtil.PageSettings.PageSizeSetting psstg = model.PageSize;
			var sh = new TPropertySheet<DrawUtil.PageSettings.PageSizeSetting>(psstg)
				{
					VisibleHelp = false,
					Text = "ドキュメント設定",
				};

			var pg = new TPropertyPage<DrawUtil.PageSettings.PageSizeSetting, DrawUtil.PageSettings.PageSizeSetting, DrawUtil.PageSettings.PageSizeControl>(
					psstg,
					new DrawUtil.PageSettings.PageSizeControl(),
					"ページ設定");
			pg.UserInterface.Dock = DockStyle.Fill;
			pg.UserInterface.SetupUI(psstg);
			pg.Apply += delegate(DrawUtil.PageSettings.PageSizeSetting sdat, DrawUtil.PageSettings.PageSizeSetting pdat, DrawUtil.PageSettings.PageSizeControl ui)
			{
				var ret = ui.GetData();
				controller.PageUpdate(ret);
			};

			sh.AddPage(pg);
			sh.ShowDialog();
		}
		#endregion

		#region 印刷

		private void menuFilePrintPreview_Click(object sender, EventArgs e)
		{
			PrintPreview();
		}

		private void menuFilePrint_Click(object sender, EventArgs e)
		{
			PrintDraw();
		}
		#endregion

		#region 図形メニューイベント処理

		/// <summary>
		/// Of the shape-tool handlers, only this one checks for a view. The menu holding them is
		/// built disabled and hidden.
		/// </summary>
		private void menuShapeSelect_Click(object sender, EventArgs e)
		{
			if (view != null)
			{
				view.Operation = AdtDrawView.DrawOperations.Select;
			}
		}

		private void menuShapeLines_Click(object sender, EventArgs e)
		{
			view.Operation = AdtDrawView.DrawOperations.Lines;
		}

		private void menuShapeCurve_Click(object sender, EventArgs e)
		{
			view.Operation = AdtDrawView.DrawOperations.Curve;
		}

		private void menuShapePolygon_Click(object sender, EventArgs e)
		{
			view.Operation = AdtDrawView.DrawOperations.Polygon;
		}

		private void menuShapeClosedCurve_Click(object sender, EventArgs e)
		{
			view.Operation = AdtDrawView.DrawOperations.ClosedCurve;
		}

		private void menuShapeRect_Click(object sender, EventArgs e)
		{
			view.Operation = AdtDrawView.DrawOperations.Rectangle;
		}

		private void menuShapeEllipse_Click(object sender, EventArgs e)
		{
			view.Operation = AdtDrawView.DrawOperations.Ellipse;
		}

		private void menuShapeTextRect_Click(object sender, EventArgs e)
		{
			view.Operation = AdtDrawView.DrawOperations.TextRect;
		}

		private void menuShapeTextLine_Click(object sender, EventArgs e)
		{

			view.Operation = AdtDrawView.DrawOperations.TextLine;
		}
		#endregion

		#region 編集メニュー
		private void menuEditUndo_Click(object sender, EventArgs e)
		{
			controller.Undo();
		}

		private void menuEditRedo_Click(object sender, EventArgs e)
		{
			controller.Redo();
		}

		/// <summary>
		/// Cut is a copy followed by deleting the selection. The context menu, the toolbar and the
		/// shortcut key all do the same.
		/// </summary>
		private void menuEditCut_Click(object sender, EventArgs e)
		{
			view.Copy();
			view.ShapeDelete();
		}

		private void menuEditCopy_Click(object sender, EventArgs e)
		{
			view.Copy();
		}

		/// <summary>
		/// Paste runs only when the view says the clipboard holds something it can paste. The
		/// window handle is passed to the view.
		/// </summary>
		private void menuEditPaste_Click(object sender, EventArgs e)
		{
			if (view.CanPaste())
			{
				view.Paste(Handle);
			}
		}

		private void menuEditDelete_Click(object sender, EventArgs e)
		{
			view.ShapeDelete();
		}

		private void menuEditCopyMetafile_Click(object sender, EventArgs e)
		{
			// With a selection, only the selected shapes are exported. With none, the whole
			// drawing is exported.
			if (view.SelectShapeIDs.Count > 0)
			{
				MetafileClipboardCopy(new Action<Graphics>(view.MetafileSelectCopy));
			}
			else
			{
				MetafileClipboardCopy(new Action<Graphics>(view.MetafileAllCopy));
			}
		}

		/// <summary>
		/// 形式を選択して貼り付け
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuEditPasteAs_Click(object sender, EventArgs e)
		{
			using (PasteAsForm dlg = new PasteAsForm())
			{
				// Only the formats found on the clipboard are offered. A PNG entry is also offered
				// under the bitmap choice.
				var dat = Clipboard.GetDataObject();
				if (dat.GetDataPresent(ClipBoardFormatName))
				{
					dlg.AddPastable("ドローツールデータ", ClipBoardFormatName);
				}
				if (dat.GetDataPresent(DataFormats.EnhancedMetafile))
				{
					dlg.AddPastable("拡張メタファイル", DataFormats.EnhancedMetafile);
				}
				if (dat.GetDataPresent(DataFormats.Bitmap) || dat.GetDataPresent("PNG"))
				{
					dlg.AddPastable("ビットマップ", DataFormats.Bitmap);
				}

				dlg.Setup();
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					// The dialog returns the format name that was added for the chosen entry, so
					// the branches below compare against those same names. A null result does
					// nothing.
					var ret = dlg.GetResult();
					if (ret == null)
					{
						return;
					}
					else if (ret == ClipBoardFormatName)
					{
						view.PasteDrawToolData();
					}
					else if (ret == DataFormats.EnhancedMetafile)
					{
						view.PasteEnhMetafile(Handle);
					}
					else if (ret == DataFormats.Bitmap)
					{
						view.PasteBitmap();
					}
				}
			}
		}

		private void menuEditShapeToFront_Click(object sender, EventArgs e)
		{
			view.ShapeZMoveTop();
		}

		private void menuEditShapeToBack_Click(object sender, EventArgs e)
		{
			view.ShapeZMoveBack();
		}

		private void menuEditShapeProp_Click(object sender, EventArgs e)
		{
			view.ShapeProperty();
		}

		private void menuEditCustomData_Click(object sender, EventArgs e)
		{
			view.ShapeCustomData();
		}

		private void menuEditConvertPolygon_Click(object sender, EventArgs e)
		{
			view.ConvertPolygon();
		}
		#endregion

		#region 描画関数及格ガイドビュー
		/// <summary>
		/// The view returns its exception rather than throwing it. Once one is stored, the guard
		/// stops all later painting, and the error dialog is run through Invoke.
		/// </summary>
		private void viewCtrl_Paint(object sender, PaintEventArgs e)
		{
			if (view != null && this._draw_exp == null)     // 例外発生後は再描画しない
			{
				this._draw_exp = view.Paint(sender, e);
				if (this._draw_exp != null)
				{
					Action errdlg_act = new Action(ShowExpDialog);
					Invoke(errdlg_act);
				}
			}
		}
		/// <summary>
		/// Shows the stored paint exception, then a closing notice, and then ends the process with
		/// exit code 0. There is no return to the editor after this.
		/// </summary>
		public void ShowExpDialog()
		{
			using (ExceptionDialog edlg = new ExceptionDialog())
			{
				edlg.ExMessage(_draw_exp);
				edlg.ShowDialog();
			}
			System.Windows.Forms.MessageBox.Show(
					this,
					"問題が発生したため、プログラムを終了します",
					"BeldaviaDrawTool",
					MessageBoxButtons.OK,
					MessageBoxIcon.Stop);
			Environment.Exit(0);
		}

		/// <summary>
		/// The right button never reaches the view. It opens the selection menu when shapes are
		/// selected and the plain paste menu otherwise. Each item's enabled state is worked out
		/// again from the view just before the menu shows.
		/// </summary>
		private void viewCtrl_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				if (view.IsSelectingShape)
				{
					// Drawing properties are offered only for a single selected shape.
					if (view.IsSelectingSingleShape)
					{
						cmenuSelDrawProp.Enabled = true;
					}
					else
					{
						cmenuSelDrawProp.Enabled = false;
					}

					if (view.CanPaste())
					{
						cmenuSelPaste.Enabled = true;
					}
					else
					{
						cmenuSelPaste.Enabled = false;
					}

					if (view.IsConvertablePolygon)
					{
						cmenuSelConvertPolygon.Enabled = true;
					}
					else
					{
						cmenuSelConvertPolygon.Enabled = false;
                    }

					cmenuStripSelConvertPolygon.Show(drawingGridView1.DrawingControl, e.Location);
				}
				else
				{
					if (view.CanPaste())
					{
						cmenuNoSelPaste.Enabled = true;
					}
					else
					{
						cmenuNoSelPaste.Enabled = false;
					}

					contextMenuStripNoSel.Show(drawingGridView1.DrawingControl, e.Location);
				}
				return;
			}
			// Left, middle and other buttons go to the view for drawing and selecting.
			view.MouseDown(sender, e);
		}

		private void viewCtrl_MouseMove(object sender, MouseEventArgs e)
		{
			view.MouseMove(sender, e);
		}

		private void viewCtrl_MouseUp(object sender, MouseEventArgs e)
		{
			view.MouseUp(sender, e);
		}

		/// <summary>
		/// A completed click or double-click ends any drawing in progress by dropping capture and
		/// clearing the flag.
		/// </summary>
		private void viewCtrl_MouseClick(object sender, MouseEventArgs e)
		{
			this.drawingGridView1.DrawingControl.Capture = false;
			this.is_mouse_drawing = false;
		}

		private void viewCtrl_MouseDblClick(object sender, MouseEventArgs e)
		{
			this.drawingGridView1.DrawingControl.Capture = false;
			this.is_mouse_drawing = false;
		}

		/// <summary>
		///  DrawingGridView.DrawingControl.MouseWheel呼び出し先
		/// メインフォームまで
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void DrawGrid_MouseWheel(Object sender, MouseEventArgs e)
		{
			if (Control.ModifierKeys == Keys.Shift)
			{
				MouseWheelX(this.env_data.WheelOpShift, this.env_data.WheelOpShiftReverse, sender, e);
			}
			else if (Control.ModifierKeys == Keys.Control)
			{
				MouseWheelX(this.env_data.WheelOpCtrl, this.env_data.WheelOpCtrlReverse, sender, e);
			}
			else
			{
				MouseWheelX(this.env_data.WheelOp, this.env_data.WheelOpReverse, sender, e);
			}
		}
		/// <summary>
		/// Runs the scroll or zoom routine named by the setting together with its reverse flag. Any
		/// other value does nothing.
		/// </summary>
		protected void MouseWheelX(EnvironmentData.MouseWheelOperations mwop, Boolean isReverse, Object sender, MouseEventArgs e)
		{
			switch (mwop)
			{
				case EnvironmentData.MouseWheelOperations.VScroll:
					MouseWheelVert(isReverse, sender, e);
					break;
				case EnvironmentData.MouseWheelOperations.HScroll:
					MouseWheelHoriz(isReverse, sender, e);
					break;
				case EnvironmentData.MouseWheelOperations.Zoom:
					MouseWheelZoom(isReverse, sender, e);
					break;
			}
		}
		/// <summary>
		/// Scrolls by the scroll bar's small step for each whole wheel notch of 120. Smaller deltas
		/// are ignored, and integer division drops part notches. For example, Delta 240 with a step
		/// of 10 and no reverse gives -(2)*10 = -20, while Delta 200 gives -10.
		/// </summary>
		protected void MouseWheelVert(Boolean isReverse, Object sender, MouseEventArgs e)
		{
			if (Math.Abs(e.Delta) < 120)
			{
				return;
			}
			int d = this.drawingGridView1.Decorator.VScroll.SmallChange;
			if (isReverse)
			{
				d = (e.Delta / 120) * d;
			}
			else
			{
				d = -(e.Delta / 120) * d;
			}
			// Only the vertical offset moves.
			this.drawingGridView1.SetViewPositionDelt(new Point(0, d));
		}
		protected void MouseWheelHoriz(Boolean isReverse, Object sender, MouseEventArgs e)
		{
			if (Math.Abs(e.Delta) < 120)
			{
				return;
			}
			// Same notch arithmetic as the vertical case, using the horizontal scroll bar's small
			// step.
			int d = this.drawingGridView1.Decorator.HScroll.SmallChange;
			if (isReverse)
			{
				d = (e.Delta / 120) * d;
			}
			else
			{
				d = -(e.Delta / 120) * d;
			}
			this.drawingGridView1.SetViewPositionDelt(new Point(d, 0));
		}
		/// <summary>
		/// Zooms one step per event, whatever the size of the delta. The logical point under the
		/// cursor is held fixed. For example, if the cursor maps to logical (5000,3000) before the
		/// zoom and (4000,2500) after it, the view shifts by (1000,500) so that (5000,3000) lands
		/// under the cursor again. A delta of zero does nothing.
		/// </summary>
		protected void MouseWheelZoom(Boolean isReverse, Object sender, MouseEventArgs e)
		{
			int d = e.Delta;
			if (isReverse)
			{
				d = -d;
			}
			if (d > 0)
			{
				Point p0 = e.Location;
				Point lp0 = this.drawingGridView1.LogicalUnitScaling.DP2LP(p0);

				this.drawingGridView1.ZoomIn();

				Point p1 = this.drawingGridView1.LogicalUnitScaling.DP2LP(p0);
				Point dp = new Point( lp0.X - p1.X, lp0.Y - p1.Y );

				this.drawingGridView1.SetViewPositionDelt(dp);
			}
			else if (d < 0)
			{
				Point p0 = e.Location;
				Point lp0 = this.drawingGridView1.LogicalUnitScaling.DP2LP(p0);

				this.drawingGridView1.ZoomOut();

				Point p1 = this.drawingGridView1.LogicalUnitScaling.DP2LP(p0);
				Point dp = new Point(lp0.X - p1.X, lp0.Y - p1.Y);

				this.drawingGridView1.SetViewPositionDelt(dp);
			}
		}


		/// <summary>
		/// Enter on the drawing control starts text editing in the view.
		/// </summary>
		private void viewCtrl_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return && view != null)
			{
				view.EditText();
			}
		}

		/// <summary>
		///  dynamic textbox の動作
		/// </summary>
		/// <param name="sender">dynamic textbox</param>
		/// <param name="e">キーイベント</param>
		private void textboxDyna_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter in the dynamic text box ends editing through EditTextEnd(false).
			if (e.KeyCode == Keys.Return && view != null)
			{
				view.EditTextEnd(false);
			}
		}



		#endregion

		#region 環境設定

		/// <summary>
		/// The dialog edits a copy loaded from env_data and writes back only on OK. The drawing is
		/// then invalidated so that the new settings show at once.
		/// </summary>
		private void menuToolEnvironment_Click(object sender, EventArgs e)
		{
			using (EnvironmentForm dlg = new EnvironmentForm())
			{
				dlg.Setup(env_data);
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					dlg.GetData(env_data);
					view.DrawCtrl.Invalidate();
				}
			}
		}
		#endregion

		#region 表示 ズームイン アウト
		/// <summary>
		/// Zoom from the menu keeps the view's own anchor, unlike the wheel zoom, which holds the
		/// point under the cursor.
		/// </summary>
		private void menuViewZoomIn_Click(object sender, EventArgs e)
		{
			view.DrawView.ZoomIn();
		}

		private void menuViewZoomOut_Click(object sender, EventArgs e)
		{
			view.DrawView.ZoomOut();
		}
		#endregion

		#region ショートカットキー操作
		/// <summary>
		/// Handles the user-defined key bindings before normal processing. Returning true consumes
		/// the key. These calls skip the enabled checks made in menuEdit_DropDownOpening, so the
		/// view and controller methods must cope with empty selections. File New, File Open and the
		/// move commands go through their menu handlers, so the unsaved-changes prompt still
		/// applies to the first two. Keys with no binding, or a binding to a command not listed, go
		/// on to the base class.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// テキストボックス編集時はショートカット無効
			if (this.drawingGridView1.TextBoxDynamic.Enabled)
			{
				// While the dynamic text box is enabled, keys go straight to the base class, so
				// typed characters reach the text box.
				return base.ProcessCmdKey(ref msg, keyData);
			}
			if (KeyBind.IsExistShortcut(keyData))
			{
				switch (KeyBind.GetShortcutCommand(keyData))
				{
					case ShortcutCommand.Coms.FileNew:
						this.menuFileNew_Click(null, null);
						return true;
					case ShortcutCommand.Coms.FileOpen:
						this.menuFileOpen_Click(null, null);
						return true;
					case ShortcutCommand.Coms.FileSave:
						this.FileSave();
						return true;
					case ShortcutCommand.Coms.FileSaveAs:
						this.FileSaveAs();
						return true;
					case ShortcutCommand.Coms.EditCopy:
						this.view.Copy();
						return true;
					case ShortcutCommand.Coms.EditPaste:
						if (this.view.CanPaste())
						{
							this.view.Paste(this.Handle);
						}
						return true;
					case ShortcutCommand.Coms.EditCut:
						this.view.Copy();
						this.view.ShapeDelete();
						return true;
					case ShortcutCommand.Coms.EditUndo:
						this.controller.Undo();
						return true;
					case ShortcutCommand.Coms.EditRedo:
						this.controller.Redo();
						return true;
					case ShortcutCommand.Coms.EditDelete:
						this.view.ShapeDelete();
						return true;
					case ShortcutCommand.Coms.EditProp:
						this.view.ShapeProperty();
						return true;
					case ShortcutCommand.Coms.EditCustomData:
						this.view.ShapeCustomData();
						return true;
					case ShortcutCommand.Coms.EditMoveFront:
						this.menuEditShapeToFront_Click(null, null);
						return true;
					case ShortcutCommand.Coms.EditMoveBack:
						this.menuEditShapeToBack_Click(null, null);
						return true;
					case ShortcutCommand.Coms.ViewZoomIn:
						{
							this.view.DrawView.ZoomIn();
							return true;
						}
					case ShortcutCommand.Coms.ViewZoomOut:
						this.view.DrawView.ZoomOut();
						return true;
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
		#endregion

		#region 印刷関連
		/// <summary>
		/// Builds one transform that maps the document's Himetric shape coordinates to the print
		/// surface, lets the view draw the page, and then puts back the original transform. The
		/// page margin from the document is always applied. The hard-margin shift and the final
		/// conversion to points are applied only when printing for real, not in preview.
		/// </summary>
		private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			System.Drawing.Drawing2D.Matrix orgmx = e.Graphics.Transform;

			using (System.Drawing.Drawing2D.Matrix trl_mx = new System.Drawing.Drawing2D.Matrix())
			{
				// Printer graphics start at the printable-area corner, while preview graphics
				// start at the paper corner. So the hard-margin shift applies only to real
				// printing, once, in Himetric below.

				// PrinterUnit to Himetric
				System.Drawing.SizeF ms_pu = LogicalUnitScalingBase.MakeLogicalUnitScaleFromDpi(e.Graphics.DpiX, e.Graphics.DpiY,
					LogicalUnitScalingBase.LogicalUnit.Himetric);
				// Matrix operations prepend by default, so the steps added later act first on
				// shape coordinates. The order is: page margin, then hard margin in Himetric, then
				// scaling to device units.
				trl_mx.Scale(ms_pu.Width, ms_pu.Height);  // Himetric

				// Himetric unit Translate for HardMarginX/Y
				float hmx = e.PageSettings.HardMarginX;	// 1/100インチ
				// HardMarginX and HardMarginY come in hundredths of an inch, and multiplying by
				// 25.4 gives hundredths of a millimetre. For example, 25 becomes 635.
				float hmy = e.PageSettings.HardMarginY;
				hmx *= 25.4f;	// Himetric
				hmy *= 25.4f;
				if (sender is System.Drawing.Printing.PrintDocument doc2 && !doc2.PrintController.IsPreview)
				{
					trl_mx.Translate(-hmx, -hmy);
				}

				// The document margin is in the same Himetric units as the shapes, so it is a
				// plain translation.
				trl_mx.Translate(model.PageSize.Margin.Left, model.PageSize.Margin.Top);

				e.Graphics.PageUnit = GraphicsUnit.Pixel;    // 描画ユニットだけはピクセルで返して
				if (sender is System.Drawing.Printing.PrintDocument doc3 && !doc3.PrintController.IsPreview)
				{
					// On to points with PageUnit Point: GDI+ reaches the same device pixels, and libgdiplus
					// print surfaces (which draw text in raw page units as points) place text in place too.
					trl_mx.Scale(72f / e.Graphics.DpiX, 72f / e.Graphics.DpiY, System.Drawing.Drawing2D.MatrixOrder.Append);
					e.Graphics.PageUnit = GraphicsUnit.Point;
				}
				e.Graphics.Transform = trl_mx;

				view.Print(e.Graphics);

				// The original transform is restored so that nothing drawn after this page
				// inherits the mapping.
				e.Graphics.Transform = orgmx;
			}
		}

		/// <summary>
		/// Copies orientation and margins from the document's page settings into the print document
		/// before printing. The margin is converted from hundredths of a millimetre to hundredths
		/// of an inch, so 1000 becomes about 394.
		/// </summary>
		public void PrintDraw()
		{
			System.Drawing.Printing.PageSettings ps = printDocument1.DefaultPageSettings;
			ps.Landscape = model.PageSize.Landscape;
			ps.Margins = System.Drawing.Printing.PrinterUnitConvert.Convert(model.PageSize.Margin, System.Drawing.Printing.PrinterUnit.HundredthsOfAMillimeter, System.Drawing.Printing.PrinterUnit.Display);
			printDocument1.Print();
		}

		/// <summary>
		/// Applies the same page setup as PrintDraw, so that preview and print share orientation
		/// and margins, then shows the preview over the same print document.
		/// </summary>
		public void PrintPreview()
		{
			System.Drawing.Printing.PageSettings ps = printDocument1.DefaultPageSettings;
			ps.Landscape = model.PageSize.Landscape;
			ps.Margins = System.Drawing.Printing.PrinterUnitConvert.Convert(model.PageSize.Margin, System.Drawing.Printing.PrinterUnit.HundredthsOfAMillimeter, System.Drawing.Printing.PrinterUnit.Display);

			using (PrintPreviewForm ppf = new PrintPreviewForm(printDocument1))
			{
				ppf.ShowDialog(this);
			}

		}

		#endregion

		#region tool bar
		/// <summary>
		/// Each toolbar's visibility is toggled directly. The check marks are only refreshed when
		/// the submenu opens.
		/// </summary>
		private void menuViewToolbarStd_Click(object sender, EventArgs e)
		{
			this.toolStripStd.Visible = !this.toolStripStd.Visible;
		}

		private void menuViewToolbarShape_Click(object sender, EventArgs e)
		{
			this.toolStripTmpl.Visible = !this.toolStripTmpl.Visible;
		}
		#endregion

		#region UIイベント

		/// <summary>
		/// 編集メニュー展開時
		/// -- アイテム単独の選択だけ設定可能(描画データタイプによって不可)の場合は
		///   入力内容によらずEnableプロパティを設定すること
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuEdit_DropDownOpening(object sender, EventArgs e)
		{
			view.EditTextEnd(false);

			// EDITメニュー
			menuEditUndo.Enabled = controller.IsUndoable;
			menuEditRedo.Enabled = controller.IsRedoable;
			Boolean selected = view.IsSelectingShape;
			menuEditCut.Enabled = selected;
			menuEditCopy.Enabled = selected;
			menuEditPaste.Enabled = view.CanPaste();
			menuEditPasteAs.Enabled = view.CanPaste();
			// Metafile copy needs at least one shape in the document, and it works with or without
			// a selection.
			menuEditCopyMetafile.Enabled = (model.DocShapes.Seq.Count > 0);
			menuEditDelete.Enabled = selected;
			menuEditShapeToFront.Enabled = selected;
			menuEditShapeToBack.Enabled = selected;
			menuEditShapeProp.Enabled = view.IsSelectingSingleShape;
			menuEditCustomData.Enabled = view.IsSelectingSingleShape;
			menuEditConvertPolygon.Enabled = view.IsConvertablePolygon;
		}


		private void menuViewToolbar_DropDownOpening(object sender, EventArgs e)
		{
			this.menuViewToolbarStd.Checked = this.toolStripStd.Visible;
			this.menuViewToolbarShape.Checked = this.toolStripTmpl.Visible;
		}

		private void menuFileExit_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		#endregion

		#region ドラッグアンドドロップ
		/// <summary>
		/// Only file drops are accepted on the form itself. Other data leaves the effect unchanged,
		/// so the drop is refused.
		/// </summary>
		private void MainForm_DragEnter(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				e.Effect = DragDropEffects.Copy;
			}
		}

		/// <summary>
		/// Only the first dropped file is opened, and only after the unsaved-changes prompt allows
		/// it.
		/// </summary>
		private void MainForm_DragDrop(object sender, DragEventArgs e)
		{
			string[] AFileName;

			AFileName = (string[])e.Data.GetData(DataFormats.FileDrop);

			MvccConst.SaveResults ret = this.FileModifiedSave();
			if (ret == MvccConst.SaveResults.Failuer || ret == MvccConst.SaveResults.Cancel)
			{
				return;
			}

			this.FileOpen(AFileName[0]);
		}

		/// <summary>
		/// Files dropped on the grid open a document. Any other data is handed to the view, which
		/// decides whether to accept it.
		/// </summary>
		private void drawingGridView1_DragEnter(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				e.Effect = DragDropEffects.Copy;
			}
			else
			{
				view.OnDragEnter(sender, e);
			}
		}

		private void drawingGridView1_DragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				string[] AFileName;

				AFileName = (string[])e.Data.GetData(DataFormats.FileDrop);

				MvccConst.SaveResults ret = this.FileModifiedSave();
				if (ret == MvccConst.SaveResults.Failuer || ret == MvccConst.SaveResults.Cancel)
				{
					return;
				}

				this.FileOpen(AFileName[0]);
			}
			else
			{
				// Focus goes back to the drawing control after a drop, so that shortcut and key
				// handling resume there.
				view.OnDragDrop(sender, e);
				this.drawingGridView1.DrawingControl.Focus();
            }
        }

        #endregion

        #region カスタムデータ一覧

        /// <summary>
        /// Setup returns false when the document has no custom data, and a notice is shown instead.
        /// The window placement is restored on Load and saved on FormClosing. Edited data reaches
        /// the controller only when the dialog closes with OK.
        /// </summary>
        private void menuViewCustomList_Click(object sender, EventArgs e)
		{
			using (CustomDataListForm dlg = new CustomDataListForm())
			{
				if (dlg.Setup(model.DocShapes))
				{
					dlg.Load += delegate (Object s, EventArgs e2)
					{
						env_data.CustomDataListFormSetting.SetTo(dlg);
					};
					dlg.FormClosing += delegate (Object s, FormClosingEventArgs e2)
					{
						env_data.CustomDataListFormSetting.SetFrom(dlg);
					};

					if (dlg.ShowDialog() == DialogResult.OK)
					{
						List<Pack2<string, SortedList<string, string>>> data = dlg.GetData();
						controller.CustomDatasUpdate(data);
					}
				}
				else
				{
					MessageBox.Show("カスタムデータはありません", "アイエスドローツール");
                }
            }
		}
		#endregion

		#region シェイプテキスト一覧

		/// <summary>
		/// Unlike the custom data list, updates are pushed to the controller from the dialog's
		/// Apply event and not from its result, so they take effect while the dialog is open. Setup
		/// returns false when there are no text shapes.
		/// </summary>
		private void menuViewShapeTextList_Click(object sender, EventArgs e)
		{
			using (ShapeTextListForm dlg = new ShapeTextListForm())
			{
				if (dlg.Setup(model.DocShapes.Dic))
				{
					dlg.Load += delegate (Object s, EventArgs e2)
					{
						env_data.ShapeTextListFormSetting.SetTo(dlg);
					};
					dlg.FormClosing += delegate (Object s, FormClosingEventArgs e2)
					{
						env_data.ShapeTextListFormSetting.SetFrom(dlg);
					};
					dlg.Apply += delegate ()
					{
						List<Pack2<string, string>> data = dlg.GetData();
						controller.ShapesUpdateText(data);
					};

					dlg.ShowDialog();
				}
				else
				{
					MessageBox.Show("文字列シェイプはありません", "アイエスドローツール");
				}
			}
		}

		#endregion

		#region ヘルプメニュー

		private void menuHelpVer_Click(object sender, EventArgs e)
		{
			using (VerForm dlg = new VerForm())
			{
				dlg.ShowDialog();
			}
		}
		#endregion

		#region ショートカットキー設定

		/// <summary>
		/// The dialog starts from the current bindings. On OK the new table replaces the stored
		/// one, and the menu shortcut labels are refreshed to match.
		/// </summary>
		private void menuToolKeySetting_Click(object sender, EventArgs e)
		{
			using (KeyCustomizeForm dlg = new KeyCustomizeForm())
			{
				dlg.SetUI(KeyBind);

				// ok なら KeyBindに反映
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					KeyBind = dlg.GetData();
					UpdateShortcut();   // ショートカットキー表現更新
				}
			}
		}
		#endregion

		#region DropDownOpening

		// ファイル、表示、ツール、ヘルプメニュー

		private void menuXXX_DropDownOpening_TextBoxEnable(object sender, EventArgs e)
		{
			view.EditTextEnd(false);
		}
		#endregion

		#region メニュー メインフォーム ツール

		/// <summary>
		/// The PDF is chosen before the page dialog opens. The view receives the rendered page
		/// image, its size in millimetres and the page number.
		/// </summary>
		private void menuToolImportPdf_Click(object sender, EventArgs e)
		{
			using (PdfPageSelectDlg dlg = new PdfPageSelectDlg())
			{
				if (dlg.OpenPdf(this, "error") == 0)
				{
					// 選択しなかった
					return;
				}

				dlg.Init();
				dlg.StartPosition = FormStartPosition.CenterParent;

				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					view.ImportPDF(dlg.PdfImage, dlg.PdfWidthMM, dlg.PdfHeightMM, dlg.PdfPageNo);
				}
			}
		}

		#endregion

		#region メニュー グリッド位置合わせ

		/// <summary>
		/// Toggles snapping on the drawing control, and the menu item and the toolbar button copy
		/// its new state, so both stay in step whichever one is clicked.
		/// </summary>
		private void menuViewGridPos_Click(object sender, EventArgs e)
		{
			drawingGridView1.DrawingControl.EnableTrim = !drawingGridView1.DrawingControl.EnableTrim;
			menuViewGridPos.Checked = drawingGridView1.DrawingControl.EnableTrim;
			this.toolViewGridPos.Checked = drawingGridView1.DrawingControl.EnableTrim;
		}

		#endregion

	}

}
