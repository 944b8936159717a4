namespace WelmeRex.Beldavia.BeldaviaDrawTool
{
	partial class MainForm
	{
		/// <summary>
		/// 必要なデザイナー変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナーで生成されたコード

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabelMsg = new System.Windows.Forms.ToolStripStatusLabel();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.menuFile = new System.Windows.Forms.ToolStripMenuItem();
			this.menuFileNew = new System.Windows.Forms.ToolStripMenuItem();
			this.menuFileDocSize = new System.Windows.Forms.ToolStripMenuItem();
			this.menuFileOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.menuFileSave = new System.Windows.Forms.ToolStripMenuItem();
			this.menuFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
			this.menuFilePrintPreview = new System.Windows.Forms.ToolStripMenuItem();
			this.menuFilePrint = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
			this.menuFileExit = new System.Windows.Forms.ToolStripMenuItem();
			this.menuEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.menuEditUndo = new System.Windows.Forms.ToolStripMenuItem();
			this.menuEditRedo = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuEditCut = new System.Windows.Forms.ToolStripMenuItem();
			this.menuEditCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.menuEditPaste = new System.Windows.Forms.ToolStripMenuItem();
			this.menuEditDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.menuEditCopyMetafile = new System.Windows.Forms.ToolStripMenuItem();
			this.menuEditPasteAs = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.menuEditShapeToFront = new System.Windows.Forms.ToolStripMenuItem();
			this.menuEditShapeToBack = new System.Windows.Forms.ToolStripMenuItem();
			this.menuEditShapeProp = new System.Windows.Forms.ToolStripMenuItem();
			this.menuEditCustomData = new System.Windows.Forms.ToolStripMenuItem();
			this.menuEditConvertPolygon = new System.Windows.Forms.ToolStripMenuItem();
			this.menuView = new System.Windows.Forms.ToolStripMenuItem();
			this.menuViewZoomIn = new System.Windows.Forms.ToolStripMenuItem();
			this.menuViewZoomOut = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
			this.menuViewToolbar = new System.Windows.Forms.ToolStripMenuItem();
			this.menuViewToolbarStd = new System.Windows.Forms.ToolStripMenuItem();
			this.menuViewToolbarShape = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
			this.menuViewCustomList = new System.Windows.Forms.ToolStripMenuItem();
			this.menuViewShapeTextList = new System.Windows.Forms.ToolStripMenuItem();
			this.menuShape = new System.Windows.Forms.ToolStripMenuItem();
			this.menuShapeSelect = new System.Windows.Forms.ToolStripMenuItem();
			this.menuShapeLines = new System.Windows.Forms.ToolStripMenuItem();
			this.menuShapeCurve = new System.Windows.Forms.ToolStripMenuItem();
			this.menuShapePolygon = new System.Windows.Forms.ToolStripMenuItem();
			this.menuShapeClosedCurve = new System.Windows.Forms.ToolStripMenuItem();
			this.menuShapeRect = new System.Windows.Forms.ToolStripMenuItem();
			this.menuShapeEllipse = new System.Windows.Forms.ToolStripMenuItem();
			this.menuShapeTextRect = new System.Windows.Forms.ToolStripMenuItem();
			this.menuShapeTextLine = new System.Windows.Forms.ToolStripMenuItem();
			this.menuTool = new System.Windows.Forms.ToolStripMenuItem();
			this.menuToolImportPdf = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
			this.menuToolEnvironment = new System.Windows.Forms.ToolStripMenuItem();
			this.menuToolKeySetting = new System.Windows.Forms.ToolStripMenuItem();
			this.menuHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.menuHelpVer = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
			this.toolStripTmpl = new System.Windows.Forms.ToolStrip();
			this.toolStripStd = new System.Windows.Forms.ToolStrip();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.printDocument1 = new System.Drawing.Printing.PrintDocument();
			this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
			this.cmenuStripSelConvertPolygon = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.cmenuSelCut = new System.Windows.Forms.ToolStripMenuItem();
			this.cmenuSelCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.cmenuSelPaste = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
			this.cmenuSelMoveFront = new System.Windows.Forms.ToolStripMenuItem();
			this.cmenuSelMoveBack = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
			this.cmenuSelDrawProp = new System.Windows.Forms.ToolStripMenuItem();
			this.cmenuSelCustomData = new System.Windows.Forms.ToolStripMenuItem();
			this.cmenuSelConvertPolygon = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStripNoSel = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.cmenuNoSelPaste = new System.Windows.Forms.ToolStripMenuItem();
			this.menuViewGridPos = new System.Windows.Forms.ToolStripMenuItem();
			this.drawingGridView1 = new WelmeRex.GuiLib.DrawingGrids.DrawingGridView();
			this.toolFileOpen = new System.Windows.Forms.ToolStripButton();
			this.toolFileSave = new System.Windows.Forms.ToolStripButton();
			this.toolEditCut = new System.Windows.Forms.ToolStripButton();
			this.toolEditCopy = new System.Windows.Forms.ToolStripButton();
			this.toolEditPaste = new System.Windows.Forms.ToolStripButton();
			this.toolViewZoomIn = new System.Windows.Forms.ToolStripButton();
			this.toolViewZoomOut = new System.Windows.Forms.ToolStripButton();
			this.toolViewGridPos = new System.Windows.Forms.ToolStripButton();
			this.statusStrip1.SuspendLayout();
			this.menuStrip1.SuspendLayout();
			this.toolStripContainer1.ContentPanel.SuspendLayout();
			this.toolStripContainer1.LeftToolStripPanel.SuspendLayout();
			this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
			this.toolStripContainer1.SuspendLayout();
			this.toolStripStd.SuspendLayout();
			this.cmenuStripSelConvertPolygon.SuspendLayout();
			this.contextMenuStripNoSel.SuspendLayout();
			this.SuspendLayout();
			// 
			// statusStrip1
			// 
			this.statusStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripStatusLabelMsg});
			this.statusStrip1.Location = new System.Drawing.Point(0, 388);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Padding = new System.Windows.Forms.Padding(2, 0, 23, 0);
			this.statusStrip1.Size = new System.Drawing.Size(675, 22);
			this.statusStrip1.TabIndex = 0;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// toolStripStatusLabelMsg
			// 
			this.toolStripStatusLabelMsg.Name = "toolStripStatusLabelMsg";
			this.toolStripStatusLabelMsg.Size = new System.Drawing.Size(0, 15);
			// 
			// menuStrip1
			// 
			this.menuStrip1.GripMargin = new System.Windows.Forms.Padding(2, 2, 0, 2);
			this.menuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuFile,
			this.menuEdit,
			this.menuView,
			this.menuShape,
			this.menuTool,
			this.menuHelp});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Padding = new System.Windows.Forms.Padding(10, 3, 0, 3);
			this.menuStrip1.Size = new System.Drawing.Size(675, 36);
			this.menuStrip1.TabIndex = 1;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// menuFile
			// 
			this.menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuFileNew,
			this.menuFileDocSize,
			this.menuFileOpen,
			this.menuFileSave,
			this.menuFileSaveAs,
			this.toolStripMenuItem3,
			this.menuFilePrintPreview,
			this.menuFilePrint,
			this.toolStripMenuItem4,
			this.menuFileExit});
			this.menuFile.Name = "menuFile";
			this.menuFile.Size = new System.Drawing.Size(98, 30);
			this.menuFile.Text = "ファイル(&F)";
			this.menuFile.DropDownOpening += new System.EventHandler(this.menuXXX_DropDownOpening_TextBoxEnable);
			// 
			// menuFileNew
			// 
			this.menuFileNew.Name = "menuFileNew";
			this.menuFileNew.Size = new System.Drawing.Size(275, 34);
			this.menuFileNew.Text = "新規作成(&N)";
			this.menuFileNew.Click += new System.EventHandler(this.menuFileNew_Click);
			// 
			// menuFileDocSize
			// 
			this.menuFileDocSize.Name = "menuFileDocSize";
			this.menuFileDocSize.Size = new System.Drawing.Size(275, 34);
			this.menuFileDocSize.Text = "ページサイズ設定(&D)...";
			this.menuFileDocSize.Click += new System.EventHandler(this.menuFileDocSize_Click);
			// 
			// menuFileOpen
			// 
			this.menuFileOpen.Name = "menuFileOpen";
			this.menuFileOpen.Size = new System.Drawing.Size(275, 34);
			this.menuFileOpen.Text = "開く(&O)...";
			this.menuFileOpen.Click += new System.EventHandler(this.menuFileOpen_Click);
			// 
			// menuFileSave
			// 
			this.menuFileSave.Name = "menuFileSave";
			this.menuFileSave.Size = new System.Drawing.Size(275, 34);
			this.menuFileSave.Text = "上書き保存(&S)";
			this.menuFileSave.Click += new System.EventHandler(this.menuFileSave_Click);
			// 
			// menuFileSaveAs
			// 
			this.menuFileSaveAs.Name = "menuFileSaveAs";
			this.menuFileSaveAs.Size = new System.Drawing.Size(275, 34);
			this.menuFileSaveAs.Text = "名前をつけて保存(&A)...";
			this.menuFileSaveAs.Click += new System.EventHandler(this.menuFileSaveAs_Click);
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Size = new System.Drawing.Size(272, 6);
			// 
			// menuFilePrintPreview
			// 
			this.menuFilePrintPreview.Name = "menuFilePrintPreview";
			this.menuFilePrintPreview.Size = new System.Drawing.Size(275, 34);
			this.menuFilePrintPreview.Text = "印刷プレビュー(&V)...";
			this.menuFilePrintPreview.Click += new System.EventHandler(this.menuFilePrintPreview_Click);
			// 
			// menuFilePrint
			// 
			this.menuFilePrint.Name = "menuFilePrint";
			this.menuFilePrint.Size = new System.Drawing.Size(275, 34);
			this.menuFilePrint.Text = "印刷(&P)";
			this.menuFilePrint.Click += new System.EventHandler(this.menuFilePrint_Click);
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			this.toolStripMenuItem4.Size = new System.Drawing.Size(272, 6);
			// 
			// menuFileExit
			// 
			this.menuFileExit.Name = "menuFileExit";
			this.menuFileExit.Size = new System.Drawing.Size(275, 34);
			this.menuFileExit.Text = "終了(&X)";
			this.menuFileExit.Click += new System.EventHandler(this.menuFileExit_Click);
			// 
			// menuEdit
			// 
			this.menuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuEditUndo,
			this.menuEditRedo,
			this.toolStripMenuItem1,
			this.menuEditCut,
			this.menuEditCopy,
			this.menuEditPaste,
			this.menuEditDelete,
			this.menuEditCopyMetafile,
			this.menuEditPasteAs,
			this.toolStripMenuItem2,
			this.menuEditShapeToFront,
			this.menuEditShapeToBack,
			this.menuEditShapeProp,
			this.menuEditCustomData,
			this.menuEditConvertPolygon});
			this.menuEdit.Name = "menuEdit";
			this.menuEdit.Size = new System.Drawing.Size(83, 30);
			this.menuEdit.Text = "編集(&E)";
			this.menuEdit.DropDownOpening += new System.EventHandler(this.menuEdit_DropDownOpening);
			// 
			// menuEditUndo
			// 
			this.menuEditUndo.Name = "menuEditUndo";
			this.menuEditUndo.Size = new System.Drawing.Size(322, 34);
			this.menuEditUndo.Text = "元に戻す(&U)";
			this.menuEditUndo.Click += new System.EventHandler(this.menuEditUndo_Click);
			// 
			// menuEditRedo
			// 
			this.menuEditRedo.Name = "menuEditRedo";
			this.menuEditRedo.Size = new System.Drawing.Size(322, 34);
			this.menuEditRedo.Text = "やり直し(&R)";
			this.menuEditRedo.Click += new System.EventHandler(this.menuEditRedo_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(319, 6);
			// 
			// menuEditCut
			// 
			this.menuEditCut.Name = "menuEditCut";
			this.menuEditCut.Size = new System.Drawing.Size(322, 34);
			this.menuEditCut.Text = "切り取り(&T)";
			this.menuEditCut.Click += new System.EventHandler(this.menuEditCut_Click);
			// 
			// menuEditCopy
			// 
			this.menuEditCopy.Name = "menuEditCopy";
			this.menuEditCopy.Size = new System.Drawing.Size(322, 34);
			this.menuEditCopy.Text = "コピー(&C)";
			this.menuEditCopy.Click += new System.EventHandler(this.menuEditCopy_Click);
			// 
			// menuEditPaste
			// 
			this.menuEditPaste.Name = "menuEditPaste";
			this.menuEditPaste.Size = new System.Drawing.Size(322, 34);
			this.menuEditPaste.Text = "貼り付け(&P)";
			this.menuEditPaste.Click += new System.EventHandler(this.menuEditPaste_Click);
			// 
			// menuEditDelete
			// 
			this.menuEditDelete.Name = "menuEditDelete";
			this.menuEditDelete.Size = new System.Drawing.Size(322, 34);
			this.menuEditDelete.Text = "削除(&D)";
			this.menuEditDelete.Click += new System.EventHandler(this.menuEditDelete_Click);
			// 
			// menuEditCopyMetafile
			// 
			this.menuEditCopyMetafile.Name = "menuEditCopyMetafile";
			this.menuEditCopyMetafile.Size = new System.Drawing.Size(322, 34);
			this.menuEditCopyMetafile.Text = "メタファイルコピー(&M)";
			this.menuEditCopyMetafile.Click += new System.EventHandler(this.menuEditCopyMetafile_Click);
			// 
			// menuEditPasteAs
			// 
			this.menuEditPasteAs.Name = "menuEditPasteAs";
			this.menuEditPasteAs.Size = new System.Drawing.Size(322, 34);
			this.menuEditPasteAs.Text = "形式を選択して貼り付け(&A)...";
			this.menuEditPasteAs.Click += new System.EventHandler(this.menuEditPasteAs_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(319, 6);
			// 
			// menuEditShapeToFront
			// 
			this.menuEditShapeToFront.Name = "menuEditShapeToFront";
			this.menuEditShapeToFront.Size = new System.Drawing.Size(322, 34);
			this.menuEditShapeToFront.Text = "最前面へ移動(&F)";
			this.menuEditShapeToFront.Click += new System.EventHandler(this.menuEditShapeToFront_Click);
			// 
			// menuEditShapeToBack
			// 
			this.menuEditShapeToBack.Name = "menuEditShapeToBack";
			this.menuEditShapeToBack.Size = new System.Drawing.Size(322, 34);
			this.menuEditShapeToBack.Text = "最背面へ移動(&B)";
			this.menuEditShapeToBack.Click += new System.EventHandler(this.menuEditShapeToBack_Click);
			// 
			// menuEditShapeProp
			// 
			this.menuEditShapeProp.Name = "menuEditShapeProp";
			this.menuEditShapeProp.Size = new System.Drawing.Size(322, 34);
			this.menuEditShapeProp.Text = "描画設定(&S)...";
			this.menuEditShapeProp.Click += new System.EventHandler(this.menuEditShapeProp_Click);
			// 
			// menuEditCustomData
			// 
			this.menuEditCustomData.Name = "menuEditCustomData";
			this.menuEditCustomData.Size = new System.Drawing.Size(322, 34);
			this.menuEditCustomData.Text = "カスタムデータ設定(&G)...";
			this.menuEditCustomData.Click += new System.EventHandler(this.menuEditCustomData_Click);
			// 
			// menuEditConvertPolygon
			// 
			this.menuEditConvertPolygon.Name = "menuEditConvertPolygon";
			this.menuEditConvertPolygon.Size = new System.Drawing.Size(322, 34);
			this.menuEditConvertPolygon.Text = "ポリゴンへ変換(&H)";
			this.menuEditConvertPolygon.Click += new System.EventHandler(this.menuEditConvertPolygon_Click);
			// 
			// menuView
			// 
			this.menuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuViewZoomIn,
			this.menuViewZoomOut,
			this.toolStripMenuItem5,
			this.menuViewToolbar,
			this.toolStripMenuItem8,
			this.menuViewCustomList,
			this.menuViewShapeTextList,
			this.menuViewGridPos});
			this.menuView.Name = "menuView";
			this.menuView.Size = new System.Drawing.Size(85, 30);
			this.menuView.Text = "表示(&V)";
			this.menuView.DropDownOpening += new System.EventHandler(this.menuXXX_DropDownOpening_TextBoxEnable);
			// 
			// menuViewZoomIn
			// 
			this.menuViewZoomIn.Name = "menuViewZoomIn";
			this.menuViewZoomIn.Size = new System.Drawing.Size(286, 34);
			this.menuViewZoomIn.Text = "拡大(&I)";
			this.menuViewZoomIn.Click += new System.EventHandler(this.menuViewZoomIn_Click);
			// 
			// menuViewZoomOut
			// 
			this.menuViewZoomOut.Name = "menuViewZoomOut";
			this.menuViewZoomOut.Size = new System.Drawing.Size(286, 34);
			this.menuViewZoomOut.Text = "縮小(&O)";
			this.menuViewZoomOut.Click += new System.EventHandler(this.menuViewZoomOut_Click);
			// 
			// toolStripMenuItem5
			// 
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			this.toolStripMenuItem5.Size = new System.Drawing.Size(283, 6);
			// 
			// menuViewToolbar
			// 
			this.menuViewToolbar.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuViewToolbarStd,
			this.menuViewToolbarShape});
			this.menuViewToolbar.Name = "menuViewToolbar";
			this.menuViewToolbar.Size = new System.Drawing.Size(286, 34);
			this.menuViewToolbar.Text = "ツールバー(&T)";
			this.menuViewToolbar.DropDownOpening += new System.EventHandler(this.menuViewToolbar_DropDownOpening);
			// 
			// menuViewToolbarStd
			// 
			this.menuViewToolbarStd.Name = "menuViewToolbarStd";
			this.menuViewToolbarStd.Size = new System.Drawing.Size(173, 34);
			this.menuViewToolbarStd.Text = "標準(&S)";
			this.menuViewToolbarStd.Click += new System.EventHandler(this.menuViewToolbarStd_Click);
			// 
			// menuViewToolbarShape
			// 
			this.menuViewToolbarShape.Name = "menuViewToolbarShape";
			this.menuViewToolbarShape.Size = new System.Drawing.Size(173, 34);
			this.menuViewToolbarShape.Text = "図形(&D)";
			this.menuViewToolbarShape.Click += new System.EventHandler(this.menuViewToolbarShape_Click);
			// 
			// toolStripMenuItem8
			// 
			this.toolStripMenuItem8.Name = "toolStripMenuItem8";
			this.toolStripMenuItem8.Size = new System.Drawing.Size(283, 6);
			// 
			// menuViewCustomList
			// 
			this.menuViewCustomList.Name = "menuViewCustomList";
			this.menuViewCustomList.Size = new System.Drawing.Size(286, 34);
			this.menuViewCustomList.Text = "カスタムデータ一覧(&L)...";
			this.menuViewCustomList.Click += new System.EventHandler(this.menuViewCustomList_Click);
			// 
			// menuViewShapeTextList
			// 
			this.menuViewShapeTextList.Name = "menuViewShapeTextList";
			this.menuViewShapeTextList.Size = new System.Drawing.Size(286, 34);
			this.menuViewShapeTextList.Text = "シェイプテキスト一覧(&T)...";
			this.menuViewShapeTextList.Click += new System.EventHandler(this.menuViewShapeTextList_Click);
			// 
			// menuShape
			// 
			this.menuShape.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuShapeSelect,
			this.menuShapeLines,
			this.menuShapeCurve,
			this.menuShapePolygon,
			this.menuShapeClosedCurve,
			this.menuShapeRect,
			this.menuShapeEllipse,
			this.menuShapeTextRect,
			this.menuShapeTextLine});
			this.menuShape.Enabled = false;
			this.menuShape.Name = "menuShape";
			this.menuShape.Size = new System.Drawing.Size(84, 29);
			this.menuShape.Text = "図形(&S)";
			this.menuShape.Visible = false;
			// 
			// menuShapeSelect
			// 
			this.menuShapeSelect.Name = "menuShapeSelect";
			this.menuShapeSelect.Size = new System.Drawing.Size(231, 34);
			this.menuShapeSelect.Text = "選択(&S)";
			this.menuShapeSelect.Click += new System.EventHandler(this.menuShapeSelect_Click);
			// 
			// menuShapeLines
			// 
			this.menuShapeLines.Name = "menuShapeLines";
			this.menuShapeLines.Size = new System.Drawing.Size(231, 34);
			this.menuShapeLines.Text = "直線・連続線(&L)";
			this.menuShapeLines.Click += new System.EventHandler(this.menuShapeLines_Click);
			// 
			// menuShapeCurve
			// 
			this.menuShapeCurve.Name = "menuShapeCurve";
			this.menuShapeCurve.Size = new System.Drawing.Size(231, 34);
			this.menuShapeCurve.Text = "曲線(&C)";
			this.menuShapeCurve.Click += new System.EventHandler(this.menuShapeCurve_Click);
			// 
			// menuShapePolygon
			// 
			this.menuShapePolygon.Name = "menuShapePolygon";
			this.menuShapePolygon.Size = new System.Drawing.Size(231, 34);
			this.menuShapePolygon.Text = "多角形(&P)";
			this.menuShapePolygon.Click += new System.EventHandler(this.menuShapePolygon_Click);
			// 
			// menuShapeClosedCurve
			// 
			this.menuShapeClosedCurve.Name = "menuShapeClosedCurve";
			this.menuShapeClosedCurve.Size = new System.Drawing.Size(231, 34);
			this.menuShapeClosedCurve.Text = "閉曲線(&C)";
			this.menuShapeClosedCurve.Click += new System.EventHandler(this.menuShapeClosedCurve_Click);
			// 
			// menuShapeRect
			// 
			this.menuShapeRect.Name = "menuShapeRect";
			this.menuShapeRect.Size = new System.Drawing.Size(231, 34);
			this.menuShapeRect.Text = "矩形(&R)";
			this.menuShapeRect.Click += new System.EventHandler(this.menuShapeRect_Click);
			// 
			// menuShapeEllipse
			// 
			this.menuShapeEllipse.Name = "menuShapeEllipse";
			this.menuShapeEllipse.Size = new System.Drawing.Size(231, 34);
			this.menuShapeEllipse.Text = "楕円(&E)";
			this.menuShapeEllipse.Click += new System.EventHandler(this.menuShapeEllipse_Click);
			// 
			// menuShapeTextRect
			// 
			this.menuShapeTextRect.Name = "menuShapeTextRect";
			this.menuShapeTextRect.Size = new System.Drawing.Size(231, 34);
			this.menuShapeTextRect.Text = "テキスト(&T)";
			this.menuShapeTextRect.Click += new System.EventHandler(this.menuShapeTextRect_Click);
			// 
			// menuShapeTextLine
			// 
			this.menuShapeTextLine.Name = "menuShapeTextLine";
			this.menuShapeTextLine.Size = new System.Drawing.Size(231, 34);
			this.menuShapeTextLine.Text = "回転テキスト(&T)";
			this.menuShapeTextLine.Click += new System.EventHandler(this.menuShapeTextLine_Click);
			// 
			// menuTool
			// 
			this.menuTool.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuToolImportPdf,
			this.toolStripMenuItem9,
			this.menuToolEnvironment,
			this.menuToolKeySetting});
			this.menuTool.Name = "menuTool";
			this.menuTool.Size = new System.Drawing.Size(87, 30);
			this.menuTool.Text = "ツール(&T)";
			this.menuTool.DropDownOpening += new System.EventHandler(this.menuXXX_DropDownOpening_TextBoxEnable);
			// 
			// menuToolImportPdf
			// 
			this.menuToolImportPdf.Name = "menuToolImportPdf";
			this.menuToolImportPdf.Size = new System.Drawing.Size(217, 34);
			this.menuToolImportPdf.Text = "PDF挿入(&P)...";
			this.menuToolImportPdf.Click += new System.EventHandler(this.menuToolImportPdf_Click);
			// 
			// toolStripMenuItem9
			// 
			this.toolStripMenuItem9.Name = "toolStripMenuItem9";
			this.toolStripMenuItem9.Size = new System.Drawing.Size(214, 6);
			// 
			// menuToolEnvironment
			// 
			this.menuToolEnvironment.Name = "menuToolEnvironment";
			this.menuToolEnvironment.Size = new System.Drawing.Size(217, 34);
			this.menuToolEnvironment.Text = "環境設定(&E)...";
			this.menuToolEnvironment.Click += new System.EventHandler(this.menuToolEnvironment_Click);
			// 
			// menuToolKeySetting
			// 
			this.menuToolKeySetting.Name = "menuToolKeySetting";
			this.menuToolKeySetting.Size = new System.Drawing.Size(217, 34);
			this.menuToolKeySetting.Text = "キー設定(&K)...";
			this.menuToolKeySetting.Click += new System.EventHandler(this.menuToolKeySetting_Click);
			// 
			// menuHelp
			// 
			this.menuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuHelpVer});
			this.menuHelp.Name = "menuHelp";
			this.menuHelp.Size = new System.Drawing.Size(95, 30);
			this.menuHelp.Text = "ヘルプ(&H)";
			this.menuHelp.DropDownOpening += new System.EventHandler(this.menuXXX_DropDownOpening_TextBoxEnable);
			// 
			// menuHelpVer
			// 
			this.menuHelpVer.Name = "menuHelpVer";
			this.menuHelpVer.Size = new System.Drawing.Size(249, 34);
			this.menuHelpVer.Text = "バージョン情報(&V)...";
			this.menuHelpVer.Click += new System.EventHandler(this.menuHelpVer_Click);
			// 
			// toolStripContainer1
			// 
			// 
			// toolStripContainer1.ContentPanel
			// 
			this.toolStripContainer1.ContentPanel.Controls.Add(this.drawingGridView1);
			this.toolStripContainer1.ContentPanel.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
			this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(635, 314);
			this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// toolStripContainer1.LeftToolStripPanel
			// 
			this.toolStripContainer1.LeftToolStripPanel.Controls.Add(this.toolStripTmpl);
			this.toolStripContainer1.Location = new System.Drawing.Point(0, 36);
			this.toolStripContainer1.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
			this.toolStripContainer1.Name = "toolStripContainer1";
			this.toolStripContainer1.Size = new System.Drawing.Size(675, 352);
			this.toolStripContainer1.TabIndex = 2;
			this.toolStripContainer1.Text = "toolStripContainer1";
			// 
			// toolStripContainer1.TopToolStripPanel
			// 
			this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStripStd);
			// 
			// toolStripTmpl
			// 
			this.toolStripTmpl.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStripTmpl.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.toolStripTmpl.Location = new System.Drawing.Point(0, 4);
			this.toolStripTmpl.Name = "toolStripTmpl";
			this.toolStripTmpl.Size = new System.Drawing.Size(27, 116);
			this.toolStripTmpl.TabIndex = 0;
			// 
			// toolStripStd
			// 
			this.toolStripStd.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStripStd.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.toolStripStd.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolFileOpen,
			this.toolFileSave,
			this.toolStripSeparator1,
			this.toolEditCut,
			this.toolEditCopy,
			this.toolEditPaste,
			this.toolStripSeparator2,
			this.toolViewZoomIn,
			this.toolViewZoomOut,
			this.toolViewGridPos});
			this.toolStripStd.Location = new System.Drawing.Point(4, 0);
			this.toolStripStd.Name = "toolStripStd";
			this.toolStripStd.Size = new System.Drawing.Size(348, 38);
			this.toolStripStd.TabIndex = 0;
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 38);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 38);
			// 
			// printDocument1
			// 
			this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
			// 
			// printPreviewDialog1
			// 
			this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
			this.printPreviewDialog1.Document = this.printDocument1;
			this.printPreviewDialog1.Enabled = true;
			this.printPreviewDialog1.Name = "printPreviewDialog1";
			this.printPreviewDialog1.Visible = false;
			// 
			// cmenuStripSelConvertPolygon
			// 
			this.cmenuStripSelConvertPolygon.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.cmenuStripSelConvertPolygon.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.cmenuSelCut,
			this.cmenuSelCopy,
			this.cmenuSelPaste,
			this.toolStripMenuItem7,
			this.cmenuSelMoveFront,
			this.cmenuSelMoveBack,
			this.toolStripMenuItem6,
			this.cmenuSelDrawProp,
			this.cmenuSelCustomData,
			this.cmenuSelConvertPolygon});
			this.cmenuStripSelConvertPolygon.Name = "contextMenuStripSel";
			this.cmenuStripSelConvertPolygon.Size = new System.Drawing.Size(250, 272);
			// 
			// cmenuSelCut
			// 
			this.cmenuSelCut.Name = "cmenuSelCut";
			this.cmenuSelCut.Size = new System.Drawing.Size(249, 32);
			this.cmenuSelCut.Text = "切り取り(&T)";
			this.cmenuSelCut.Click += new System.EventHandler(this.menuEditCut_Click);
			// 
			// cmenuSelCopy
			// 
			this.cmenuSelCopy.Name = "cmenuSelCopy";
			this.cmenuSelCopy.Size = new System.Drawing.Size(249, 32);
			this.cmenuSelCopy.Text = "コピー(&C)";
			this.cmenuSelCopy.Click += new System.EventHandler(this.menuEditCopy_Click);
			// 
			// cmenuSelPaste
			// 
			this.cmenuSelPaste.Name = "cmenuSelPaste";
			this.cmenuSelPaste.Size = new System.Drawing.Size(249, 32);
			this.cmenuSelPaste.Text = "貼り付け(&P)";
			this.cmenuSelPaste.Click += new System.EventHandler(this.menuEditPaste_Click);
			// 
			// toolStripMenuItem7
			// 
			this.toolStripMenuItem7.Name = "toolStripMenuItem7";
			this.toolStripMenuItem7.Size = new System.Drawing.Size(246, 6);
			// 
			// cmenuSelMoveFront
			// 
			this.cmenuSelMoveFront.Name = "cmenuSelMoveFront";
			this.cmenuSelMoveFront.Size = new System.Drawing.Size(249, 32);
			this.cmenuSelMoveFront.Text = "最前面へ移動(&F)";
			this.cmenuSelMoveFront.Click += new System.EventHandler(this.menuEditShapeToFront_Click);
			// 
			// cmenuSelMoveBack
			// 
			this.cmenuSelMoveBack.Name = "cmenuSelMoveBack";
			this.cmenuSelMoveBack.Size = new System.Drawing.Size(249, 32);
			this.cmenuSelMoveBack.Text = "最背面へ移動(&B)";
			this.cmenuSelMoveBack.Click += new System.EventHandler(this.menuEditShapeToBack_Click);
			// 
			// toolStripMenuItem6
			// 
			this.toolStripMenuItem6.Name = "toolStripMenuItem6";
			this.toolStripMenuItem6.Size = new System.Drawing.Size(246, 6);
			// 
			// cmenuSelDrawProp
			// 
			this.cmenuSelDrawProp.Name = "cmenuSelDrawProp";
			this.cmenuSelDrawProp.Size = new System.Drawing.Size(249, 32);
			this.cmenuSelDrawProp.Text = "描画設定(&S)...";
			this.cmenuSelDrawProp.Click += new System.EventHandler(this.menuEditShapeProp_Click);
			// 
			// cmenuSelCustomData
			// 
			this.cmenuSelCustomData.Name = "cmenuSelCustomData";
			this.cmenuSelCustomData.Size = new System.Drawing.Size(249, 32);
			this.cmenuSelCustomData.Text = "カスタムデータ設定(&G)...";
			this.cmenuSelCustomData.Click += new System.EventHandler(this.menuEditCustomData_Click);
			// 
			// cmenuSelConvertPolygon
			// 
			this.cmenuSelConvertPolygon.Name = "cmenuSelConvertPolygon";
			this.cmenuSelConvertPolygon.Size = new System.Drawing.Size(249, 32);
			this.cmenuSelConvertPolygon.Text = "ポリゴンへ変換(&H)";
			this.cmenuSelConvertPolygon.Click += new System.EventHandler(this.menuEditConvertPolygon_Click);
			// 
			// contextMenuStripNoSel
			// 
			this.contextMenuStripNoSel.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.contextMenuStripNoSel.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.cmenuNoSelPaste});
			this.contextMenuStripNoSel.Name = "contextMenuStripNoSel";
			this.contextMenuStripNoSel.Size = new System.Drawing.Size(167, 36);
			// 
			// cmenuNoSelPaste
			// 
			this.cmenuNoSelPaste.Name = "cmenuNoSelPaste";
			this.cmenuNoSelPaste.Size = new System.Drawing.Size(166, 32);
			this.cmenuNoSelPaste.Text = "貼り付け(&P)";
			this.cmenuNoSelPaste.Click += new System.EventHandler(this.menuEditPaste_Click);
			// 
			// menuViewGridPos
			// 
			this.menuViewGridPos.Name = "menuViewGridPos";
			this.menuViewGridPos.Size = new System.Drawing.Size(286, 34);
			this.menuViewGridPos.Text = "グリッド位置合わせ";
			this.menuViewGridPos.Click += new System.EventHandler(this.menuViewGridPos_Click);
			// 
			// drawingGridView1
			// 
			this.drawingGridView1.AllowDrop = true;
			this.drawingGridView1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.drawingGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.drawingGridView1.Location = new System.Drawing.Point(0, 0);
			this.drawingGridView1.Margin = new System.Windows.Forms.Padding(8, 6, 8, 6);
			this.drawingGridView1.Name = "drawingGridView1";
			this.drawingGridView1.PageArea = new System.Drawing.Rectangle(0, 0, 29700, 21000);
			this.drawingGridView1.Size = new System.Drawing.Size(635, 314);
			this.drawingGridView1.TabIndex = 0;
			this.drawingGridView1.DragDrop += new System.Windows.Forms.DragEventHandler(this.drawingGridView1_DragDrop);
			this.drawingGridView1.DragEnter += new System.Windows.Forms.DragEventHandler(this.drawingGridView1_DragEnter);
			// 
			// toolFileOpen
			// 
			this.toolFileOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolFileOpen.Image = global::WelmeRex.Beldavia.BeldaviaDrawTool.Properties.Resources.file_open;
			this.toolFileOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolFileOpen.Name = "toolFileOpen";
			this.toolFileOpen.Size = new System.Drawing.Size(34, 33);
			this.toolFileOpen.Text = "開く";
			this.toolFileOpen.Click += new System.EventHandler(this.menuFileOpen_Click);
			// 
			// toolFileSave
			// 
			this.toolFileSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolFileSave.Image = global::WelmeRex.Beldavia.BeldaviaDrawTool.Properties.Resources.file_save;
			this.toolFileSave.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolFileSave.Name = "toolFileSave";
			this.toolFileSave.Size = new System.Drawing.Size(34, 33);
			this.toolFileSave.Text = "保存";
			this.toolFileSave.Click += new System.EventHandler(this.menuFileSave_Click);
			// 
			// toolEditCut
			// 
			this.toolEditCut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolEditCut.Image = global::WelmeRex.Beldavia.BeldaviaDrawTool.Properties.Resources.edit_cut;
			this.toolEditCut.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolEditCut.Name = "toolEditCut";
			this.toolEditCut.Size = new System.Drawing.Size(34, 33);
			this.toolEditCut.Text = "切り取り";
			this.toolEditCut.Click += new System.EventHandler(this.menuEditCut_Click);
			// 
			// toolEditCopy
			// 
			this.toolEditCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolEditCopy.Image = global::WelmeRex.Beldavia.BeldaviaDrawTool.Properties.Resources.edit_copy;
			this.toolEditCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolEditCopy.Name = "toolEditCopy";
			this.toolEditCopy.Size = new System.Drawing.Size(34, 33);
			this.toolEditCopy.Text = "コピー";
			this.toolEditCopy.Click += new System.EventHandler(this.menuEditCopy_Click);
			// 
			// toolEditPaste
			// 
			this.toolEditPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolEditPaste.Image = global::WelmeRex.Beldavia.BeldaviaDrawTool.Properties.Resources.edit_paste;
			this.toolEditPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolEditPaste.Name = "toolEditPaste";
			this.toolEditPaste.Size = new System.Drawing.Size(34, 33);
			this.toolEditPaste.Text = "貼り付け";
			this.toolEditPaste.Click += new System.EventHandler(this.menuEditPaste_Click);
			// 
			// toolViewZoomIn
			// 
			this.toolViewZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolViewZoomIn.Image = global::WelmeRex.Beldavia.BeldaviaDrawTool.Properties.Resources.zoom_in;
			this.toolViewZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolViewZoomIn.Name = "toolViewZoomIn";
			this.toolViewZoomIn.Size = new System.Drawing.Size(34, 33);
			this.toolViewZoomIn.Text = "拡大";
			this.toolViewZoomIn.Click += new System.EventHandler(this.menuViewZoomIn_Click);
			// 
			// toolViewZoomOut
			// 
			this.toolViewZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolViewZoomOut.Image = global::WelmeRex.Beldavia.BeldaviaDrawTool.Properties.Resources.zoom_out;
			this.toolViewZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolViewZoomOut.Name = "toolViewZoomOut";
			this.toolViewZoomOut.Size = new System.Drawing.Size(34, 33);
			this.toolViewZoomOut.Text = "縮小";
			this.toolViewZoomOut.Click += new System.EventHandler(this.menuViewZoomOut_Click);
			// 
			// toolViewGridPos
			// 
			this.toolViewGridPos.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolViewGridPos.Image = global::WelmeRex.Beldavia.BeldaviaDrawTool.Properties.Resources.view_gridpos;
			this.toolViewGridPos.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolViewGridPos.Name = "toolViewGridPos";
			this.toolViewGridPos.Size = new System.Drawing.Size(34, 33);
			this.toolViewGridPos.Text = "グリッド位置合わせ";
			this.toolViewGridPos.Click += new System.EventHandler(this.menuViewGridPos_Click);
			// 
			// MainForm
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 18F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(675, 410);
			this.Controls.Add(this.toolStripContainer1);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.menuStrip1);
			this.MainMenuStrip = this.menuStrip1;
			this.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.WindowsDefaultBounds;
			this.Text = "アイエスドローツール";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.MainForm_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.MainForm_DragEnter);
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.toolStripContainer1.ContentPanel.ResumeLayout(false);
			this.toolStripContainer1.LeftToolStripPanel.ResumeLayout(false);
			this.toolStripContainer1.LeftToolStripPanel.PerformLayout();
			this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
			this.toolStripContainer1.TopToolStripPanel.PerformLayout();
			this.toolStripContainer1.ResumeLayout(false);
			this.toolStripContainer1.PerformLayout();
			this.toolStripStd.ResumeLayout(false);
			this.toolStripStd.PerformLayout();
			this.cmenuStripSelConvertPolygon.ResumeLayout(false);
			this.contextMenuStripNoSel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripContainer toolStripContainer1;
		private System.Windows.Forms.ToolStrip toolStripStd;
		private WelmeRex.GuiLib.DrawingGrids.DrawingGridView drawingGridView1;
		private System.Windows.Forms.ToolStripMenuItem menuFile;
		private System.Windows.Forms.ToolStripMenuItem menuFileNew;
		private System.Windows.Forms.ToolStripMenuItem menuFileOpen;
		private System.Windows.Forms.ToolStripMenuItem menuFileSave;
		private System.Windows.Forms.ToolStripMenuItem menuFileSaveAs;
		private System.Windows.Forms.ToolStripMenuItem menuEdit;
		private System.Windows.Forms.ToolStripMenuItem menuEditUndo;
		private System.Windows.Forms.ToolStripMenuItem menuEditRedo;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem menuEditCut;
		private System.Windows.Forms.ToolStripMenuItem menuEditCopy;
		private System.Windows.Forms.ToolStripMenuItem menuEditPaste;
		private System.Windows.Forms.ToolStripMenuItem menuEditDelete;
		private System.Windows.Forms.ToolStripMenuItem menuShape;
		private System.Windows.Forms.ToolStripMenuItem menuShapeSelect;
		private System.Windows.Forms.ToolStripMenuItem menuShapeLines;
		private System.Windows.Forms.ToolStripMenuItem menuShapeCurve;
		private System.Windows.Forms.ToolStripMenuItem menuShapePolygon;
		private System.Windows.Forms.ToolStripMenuItem menuShapeClosedCurve;
		private System.Windows.Forms.ToolStripMenuItem menuShapeRect;
		private System.Windows.Forms.ToolStripMenuItem menuShapeEllipse;
		private System.Windows.Forms.ToolStripMenuItem menuShapeTextRect;
		private System.Windows.Forms.ToolStripMenuItem menuShapeTextLine;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem menuEditShapeToFront;
		private System.Windows.Forms.ToolStripMenuItem menuEditShapeToBack;
		private System.Windows.Forms.ToolStripMenuItem menuEditShapeProp;
		private System.Windows.Forms.ToolStripMenuItem menuEditCopyMetafile;
		private System.Windows.Forms.ToolStripMenuItem menuEditPasteAs;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
		private System.Windows.Forms.ToolStripMenuItem menuFilePrintPreview;
		private System.Windows.Forms.ToolStripMenuItem menuFilePrint;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
		private System.Windows.Forms.ToolStripMenuItem menuFileExit;
		private System.Windows.Forms.ToolStripMenuItem menuView;
		private System.Windows.Forms.ToolStripMenuItem menuViewZoomIn;
		private System.Windows.Forms.ToolStripMenuItem menuViewZoomOut;
		private System.Windows.Forms.ToolStripMenuItem menuTool;
		private System.Windows.Forms.ToolStripMenuItem menuHelp;
		private System.Windows.Forms.ToolStripMenuItem menuToolEnvironment;
		private System.Windows.Forms.ToolStripMenuItem menuFileDocSize;
		private System.Drawing.Printing.PrintDocument printDocument1;
		private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
		private System.Windows.Forms.ToolStrip toolStripTmpl;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
		private System.Windows.Forms.ToolStripMenuItem menuViewToolbar;
		private System.Windows.Forms.ToolStripMenuItem menuViewToolbarStd;
		private System.Windows.Forms.ToolStripMenuItem menuViewToolbarShape;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelMsg;
		private System.Windows.Forms.ContextMenuStrip cmenuStripSelConvertPolygon;
		private System.Windows.Forms.ToolStripMenuItem cmenuSelDrawProp;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
		private System.Windows.Forms.ToolStripMenuItem cmenuSelCut;
		private System.Windows.Forms.ToolStripMenuItem cmenuSelCopy;
		private System.Windows.Forms.ToolStripMenuItem cmenuSelPaste;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem7;
		private System.Windows.Forms.ToolStripMenuItem cmenuSelMoveFront;
		private System.Windows.Forms.ToolStripMenuItem cmenuSelMoveBack;
		private System.Windows.Forms.ContextMenuStrip contextMenuStripNoSel;
		private System.Windows.Forms.ToolStripMenuItem cmenuNoSelPaste;
		private System.Windows.Forms.ToolStripButton toolFileOpen;
		private System.Windows.Forms.ToolStripButton toolFileSave;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton toolEditCut;
		private System.Windows.Forms.ToolStripButton toolEditCopy;
		private System.Windows.Forms.ToolStripButton toolEditPaste;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripButton toolViewZoomIn;
		private System.Windows.Forms.ToolStripButton toolViewZoomOut;
		private System.Windows.Forms.ToolStripMenuItem menuEditCustomData;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8;
		private System.Windows.Forms.ToolStripMenuItem menuViewCustomList;
		private System.Windows.Forms.ToolStripMenuItem menuHelpVer;
		private System.Windows.Forms.ToolStripMenuItem cmenuSelCustomData;
		private System.Windows.Forms.ToolStripMenuItem menuToolKeySetting;
		private System.Windows.Forms.ToolStripMenuItem menuToolImportPdf;
		private System.Windows.Forms.ToolStripMenuItem menuViewShapeTextList;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem9;
		private System.Windows.Forms.ToolStripMenuItem menuEditConvertPolygon;
		private System.Windows.Forms.ToolStripMenuItem cmenuSelConvertPolygon;
		private System.Windows.Forms.ToolStripButton toolViewGridPos;
		private System.Windows.Forms.ToolStripMenuItem menuViewGridPos;
	}
}
