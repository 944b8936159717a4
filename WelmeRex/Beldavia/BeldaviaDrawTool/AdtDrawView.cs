/*
 * Turns mouse input, clipboard data and drag-and-drop into edits of the shape document, and paints
 * that document with the current selection on top. The selection is kept as a list of shape IDs
 * and resolved against the document each time it is read. Display molds are cached per shape ID
 * and built on demand through GetMold. A mouse press picks one of three trackers (range select,
 * move, vertex drag) and stores it in curr_tracker; mouse moves and the paint pass are forwarded
 * to it, and the release commits its result through RefController and then clears it. Changes made
 * through the controller come back in OnUpdateModel as hints, which repaint regions or rebuild
 * molds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using WelmeRex.Beldavia.BeldaviaDataUIs;
using WelmeRex.Beldavia.SolriTia;
using WelmeRex.Beldavia.BeldaviaShapes;
using WelmeRex.DrawUtil;
using WelmeRex.DrawUtil.DrawFW;
using WelmeRex.DrawUtil.DrawUtils;
using WelmeRex.DrawUtil.GdiUtils;
using WelmeRex.DrawUtil.LogicalScalings;
using WelmeRex.DrawUtil.MetafileTools;
using WelmeRex.FW.Mvcc;
using WelmeRex.GuiLib.DrawingGrids;
using WelmeRex.GuiLib.PropertySheets;
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.ShapeLib.VEShapeMolds;
using WelmeRex.ShapeLib.VEShapes;
using WelmeRex.StdLib.ExIOs;

namespace WelmeRex.Beldavia.BeldaviaDrawTool
{
    /// <summary>
    /// AIES描画ビュー
    /// </summary>
    public class AdtDrawView : AdtView
    {
        /// <summary>描画操作</summary>
        public enum DrawOperations
        {
            /// <summary>図形選択</summary>
            Select,
            /// <summary>２点線分</summary>
            Lines,
            /// <summary>２次ベジェ曲線</summary>
            Curve,
            /// <summary>多角形</summary>
            Polygon,
            /// <summary>自動閉多角形</summary>
            ClosedCurve,
            /// <summary>矩形</summary>
            Rectangle,
            /// <summary>楕円</summary>
            Ellipse,
            /// <summary>文字入れ矩形</summary>
            TextRect,
            /// <summary>２点文字入れ線分</summary>
            TextLine
        }

        /// <summary>描画操作</summary>
        public DrawOperations Operation { get; set; }

        /// <summary>参照グリッドビュー</summary>
        protected DrawingGridView ref_ctrl;

        /// <summary>図形型ごとの表示形状生成器</summary>
        protected BeldaviaShapeMoldCreator smold_creator;

        /// <summary>図形ピッカー</summary>
        protected BeldaviaShapePicker shape_picker;

        /// <summary>頂点ピッカー</summary>
        protected BeldaviaVertexPicker vert_picker;

        /// <summary>現在のトラッカー</summary>
        protected BeldaviaTracker curr_tracker;

        /// <summary>図形選択トラッカー</summary>
        protected BeldaviaSelectShapeTracker select_tracker;

        /// <summary>図形移動トラッカー</summary>
        protected BeldaviaShapeMoveTracker move_tracker;

        /// <summary>頂点トラッカー</summary>
        protected BeldaviaVertexTracker vertex_tracker;

        /// <summary>トラッキング中か</summary>
        protected bool is_tracking;

        /// <summary>マウスダウン位置</summary>
        protected Point mdown_pt;

        /// <summary>マウス移動位置</summary>
        protected Point mmove_pt;

        /// <summary>描画ビュー</summary>
        public DrawingGridView DrawView { get { return ref_ctrl; } }

        /// <summary>描画制御</summary>
        public DrawingGridControl DrawCtrl { get { return ref_ctrl.DrawingControl; } }

        /// <summary>論理単位系</summary>
        public LogicalUnitScalingBase LogicalUnit { get { return ref_ctrl.LogicalUnitScaling; } }

        /// <summary>図形型ごとの表示形状辞書</summary>
        protected Dictionary<string, VEShapeCompositeMold> shape_molds = new Dictionary<string, VEShapeCompositeMold>();

        /// <summary>図形型ごとの表示形状辞書</summary>
        public Dictionary<string, VEShapeCompositeMold> ShapeMolds { get { return shape_molds; } }

        /// <summary>選択された図形ID群</summary>
        protected List<string> sel_shape_ids = new List<string>();

        /// <summary>選択された図形ID群</summary>
        public List<string> SelectShapeIDs { get { return sel_shape_ids; } }

        /// <summary>選択された図形群</summary>
        protected List<VEShape> sel_shapes = new List<VEShape>();

        /// <summary>選択された図形群</summary>
        public List<VEShape> SelectedShape
        {
            // Rebuilds the shared sel_shapes list from the ID list on every read and returns that
            // same instance, so a list obtained earlier is cleared and refilled by the next read
            // of this property. IDs whose shapes are no longer in the document are skipped but
            // stay in sel_shape_ids. For example, after a delete the stale ID remains in the list
            // and simply resolves to nothing.
            get
            {
                sel_shapes.Clear();
                if (SelectShapeIDs == null) { return sel_shapes; }
                if (SelectShapeIDs.Count == 0) { return sel_shapes; }

                foreach (string sid in sel_shape_ids)
                {
                    if (ref_doc.DocShapes.Dic.ContainsKey(sid))
                    {
                        sel_shapes.Add(ref_doc.DocShapes.Dic[sid]);
                    }
                }

                return sel_shapes;
            }
        }

        /// <summary>図形選択中か</summary>
        public bool IsSelectingShape { get { return (SelectedShape.Count > 0); } }

        /// <summary>単一図形選択中か</summary>
        public bool IsSelectingSingleShape { get { return (SelectedShape.Count == 1); } }

        /// <summary>多角形に変換可能か</summary>
        public bool IsConvertablePolygon
        {
            // Allows conversion only for exactly one selected shape of the three types that
            // ConvertPolygon handles. Each check reads SelectedShape again, which rebuilds the
            // list each time.
            get
            {
                if (IsSelectingSingleShape == false) { return false; }
                if (SelectedShape[0] is ShapeStarPolygon) { return true; }
                if (SelectedShape[0] is ShapeGear) { return true; }
                if (SelectedShape[0] is ShapeCalendar) { return true; }
                return false;
            }
        }

        /// <summary>参照する実行環境</summary>
        public EnvironmentData RefEnvironment { get; set; }

        /// <summary>頂点サイズ(LP)</summary>
        public int VertexSizeLP { get { return LogicalUnit.DP2LPVec(VertexSize); } }

        /// <summary>選択枠のマージン(DP)</summary>
        public int SelectMargin { get { if (RefEnvironment == null) { return 3; } return RefEnvironment.SelectMargin; } }

        /// <summary>頂点サイズ(DP)</summary>
        public int VertexSize { get { if (RefEnvironment == null) { return 3; } return RefEnvironment.VertexSize; } }

        /// <summary>デフォルト線幅(DP)</summary>
        public int DefaultEdgeSize { get; set; }

        /// <summary>選択枠線幅(DP)</summary>
        public int SelectEdgeWidthDP { get; set; }

        /// <summary>図形エッジ描画サイズ+１(DP)</summary>
        public int InflateSize
        {
            // The largest of the vertex handle size, the selection edge width and the default edge
            // width, so an invalidated region covers whichever decoration reaches furthest. With
            // no environment and the constructor defaults this is max(3, max(1, 5)) = 5, and
            // callers inflate by one more pixel on top of it.
            get
            {
                return Math.Max(VertexSize, Math.Max(SelectEdgeWidthDP, DefaultEdgeSize));
            }
        }

        /// <summary>位置表示用のステータスバーのコンポーネント</summary>
        public ToolStripStatusLabel RefStatusMsg { get; set; }

        /// <summary>
        /// 描画ビュー初期化
        /// </summary>
        /// <param name="grid">参照するグリッドビュー</param>
        public AdtDrawView(DrawingGridView grid)
        {
            // Starts in selection mode with a default edge width of 5 and a selection edge width
            // of 1, both in device pixels.
            Operation = DrawOperations.Select;

            ref_ctrl = grid;

            DefaultEdgeSize = 5;
            SelectEdgeWidthDP = 1;

            smold_creator = new BeldaviaShapeMoldCreator();
            // The edge mold creator needs the drawing control. This same creator is handed to all
            // three trackers below, so their previews are built the same way as the view's own
            // molds.
            smold_creator.EdgeMoldCreator.RefControl = DrawCtrl;

            // The shape picker looks shapes up through GetMold, so picking a shape that has no
            // cached mold yet creates and caches one.
            shape_picker = new BeldaviaShapePicker(GetMold);
            vert_picker = new BeldaviaVertexPicker();

            select_tracker = new BeldaviaSelectShapeTracker(shape_picker);
            select_tracker.Init(ref_ctrl.DrawingControl, smold_creator);
            select_tracker.CreateGDIs();

            move_tracker = new BeldaviaShapeMoveTracker();
            move_tracker.Init(ref_ctrl.DrawingControl, smold_creator);
            move_tracker.CreateGDIs();

            vertex_tracker = new BeldaviaVertexTracker();
            vertex_tracker.Init(ref_ctrl.DrawingControl, smold_creator);

            // Leaving the text box, resizing the control, zooming and scrolling all end an
            // in-place text edit through the TextBox_Leave overloads. The box is sized and placed
            // in device pixels when the edit starts, so it would no longer line up with its shape
            // after any of these. Destroy removes exactly these four handlers.
            DrawView.TextBoxDynamic.Leave += (TextBox_Leave);
            DrawCtrl.Resize += (TextBox_Leave);
            DrawView.ViewScaleChanged += (TextBox_Leave);
            DrawView.ViewScrolled += (TextBox_Leave);
        }

        /// <summary>
        /// ページ領域の更新
        /// </summary>
        public void UpdatePageArea()
        {
            // Does nothing until a model is connected.
            if (Model != null)
            {
                // Sets which coordinate range the grid, the ruler and the scroll bars are measured
                // against, before the page itself is applied.
                ref_ctrl.PageParam.GridOffset = DGridPageParams.CoordinateModes.DrawRange;
                ref_ctrl.PageParam.RulerOffset = DGridPageParams.CoordinateModes.DrawRange;
                ref_ctrl.PageParam.ScrollOffset = DGridPageParams.CoordinateModes.DocumentAndPageRange;

                ref_ctrl.PageParam.DocAreaInflateSize = new System.Drawing.Size(1000, 1000);

                // The page rectangle and margin come from the model. The document size, the scroll
                // size and the layout are then recomputed in that order from the new page
                // parameters.
                ref_ctrl.PageParam.SetPageAndMarginBaseDraw(Model.PageSize.PageRect, Model.PageSize.Margin);
                ref_ctrl.UpdateDocumentSize();
                ref_ctrl.UpdateScrollSize();
                ref_ctrl.UpdateLayout();
            }
        }

        /// <summary>
        /// コピー
        /// </summary>
        public void Copy()
        {
            // The clipboard layout is a file header, then the shape count as a 32-bit integer,
            // then each shape as written by the serializer for the header's version.
            // PasteDrawToolData reads it back in the same order, so the two must change together.
            // Nothing is copied when the selection is empty.
            List<VEShape> shp_list = SelectedShape;

            if (shp_list.Count == 0) { return; }

            try
            {
                using (MemoryStream stm = new MemoryStream())
                {
                    using (BinaryWriter w = new BinaryWriter(stm))
                    {
                        AdtFileHeader clip_header = new AdtFileHeader();
                        clip_header.WriteHeader(w);

                        w.Write(shp_list.Count);
                        BeldaviaShapeSerializer ssr = new BeldaviaShapeSerializer(clip_header.VerID);
                        // Each selected shape is cast to ShapeBase. A shape of any other type
                        // throws, and the catch below reports it; since SetData comes after the
                        // loop, nothing reaches the clipboard in that case.
                        shp_list.ForEach(shp => ssr.WriteShape(w, (ShapeBase)shp));
                        // GetBuffer returns the stream's whole backing array, which can be longer
                        // than what was written. The reader stops after the counted shapes, so any
                        // trailing bytes are never read.
                        System.Windows.Forms.Clipboard.SetData(MainForm.ClipBoardFormatName, stm.GetBuffer());
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message,
                    "コピーでエラーが発生しました",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 貼り付け可能状態か
        /// </summary>
        public bool CanPaste()
        {
            IDataObject cbdata;
            // Mono's X11 clipboard throws on what another program offers and it cannot convert (an
            // image read as a string): such a clipboard has nothing to paste.
            try { cbdata = Clipboard.GetDataObject(); }
            catch (ExecutionEngineException) { return false; }
            // An empty clipboard gives null (always so under Mono until something is copied).
            if (cbdata == null) { return false; }
            string[] cb_formats = cbdata.GetFormats();
            string[] cb_formats2 = cbdata.GetFormats(true);

            // ドローツールデータ
            if (cbdata.GetDataPresent(MainForm.ClipBoardFormatName) == true) { return true; }

            // エンハンスドメタファイル
            if (cbdata.GetDataPresent(DataFormats.EnhancedMetafile) == true) { return true; }

            // ビットマップ (PasteBitmap takes a "PNG" stream first; under Mono only that format reaches the clipboard)
            if (cbdata.GetDataPresent(DataFormats.Bitmap) == true || cbdata.GetDataPresent("PNG") == true) { return true; }

            // The formats are checked in the same order Paste uses, so a true result means Paste
            // will find one of them.
            return false;
        }

        /// <summary>
        /// 貼り付け
        /// </summary>
        public void Paste(IntPtr hwnd)
        {
            // Formats are tried in priority order and only the first one present is pasted:
            // drawing-tool data, then an enhanced metafile, then a bitmap or PNG. If none is
            // present nothing happens. The hwnd argument is used only by the metafile path.
            IDataObject cbdata = Clipboard.GetDataObject();

            // ドローツールデータ
            if (cbdata.GetDataPresent(MainForm.ClipBoardFormatName) == true)
            {
                PasteDrawToolData();
                return;
            }

            // エンハンスドメタファイル
            if (cbdata.GetDataPresent(DataFormats.EnhancedMetafile) == true)
            {
                PasteEnhMetafile(hwnd);
                return;
            }

            // ビットマップ
            if (cbdata.GetDataPresent(DataFormats.Bitmap) == true || cbdata.GetDataPresent("PNG") == true)
            {
                PasteBitmap();
                return;
            }
        }
        /// <summary>
        /// ドローツールからの貼り付け
        /// </summary>
        public void PasteDrawToolData()
        {
            // Fetches the data object again rather than receiving it from Paste, so this method
            // can also be called on its own. It returns quietly when the format is absent.
            IDataObject cbdata = Clipboard.GetDataObject();

            if (cbdata.GetDataPresent(MainForm.ClipBoardFormatName) == false) { return; }

            try
            {
                byte[] bin = (byte[])cbdata.GetData(MainForm.ClipBoardFormatName);

                List<ShapeBase> shp_list = null;

                using (MemoryStream stm = new MemoryStream(bin))
                {
                    using (BinaryReader r = new BinaryReader(stm))
                    {
                        AdtFileHeader clip_header = new AdtFileHeader();
                        // A header that cannot be read, or one whose read result is anything other
                        // than Success, stops the paste with a warning before any shape is decoded
                        // or added.
                        if (clip_header.ReadHeader(r) == false)
                        {
                            MessageBox.Show(
                                "貼り付けでエラーが発生しました",
                                "ドローツール",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                            return;
                        }

                        CustomFileHeader.ReadHeaderResult res = clip_header.GetResult();
                        if (res != CustomFileHeader.ReadHeaderResult.Success)
                        {
                            MessageBox.Show(
                                "貼り付けでエラーが発生しました",
                                "ドローツール",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                            return;
                        }

                        int shp_count = r.ReadInt32();

                        shp_list = new List<ShapeBase>(shp_count);
                        // The serializer is built for the version recorded in the clipboard header
                        // (ReadedVerID), so decoding follows the version the writer stored.
                        BeldaviaShapeSerializer ssr = new BeldaviaShapeSerializer(clip_header.ReadedVerID);
                        for (int i = 0; i < shp_count; i++)
                        {
                            ShapeBase shp = (ShapeBase)ssr.ReadShape(r);
                            shp_list.Add(shp);
                        }

                        Point p_lt = LogicalUnit.Position;
                        Size size = LogicalUnit.DP2LPVec(DrawCtrl.ClientSize);
                        // This is the center of the visible area in logical units: the top-left
                        // scroll position plus half the client size converted to LP. For example,
                        // a position of (1000, 2000) and a client size of (8000, 6000) LP gives
                        // (5000, 5000).
                        Point ptNow = new Point(p_lt.X + size.Width / 2, p_lt.Y + size.Height / 2);

                        // 貼り付ける図形群の中心点
                        Rectangle rectC = VEShape.GetShapeRange(shp_list);
                        // The offset moves the center of the pasted group's combined range onto
                        // the view center.
                        Point ptShape = new Point(rectC.X + rectC.Width / 2, rectC.Y + rectC.Height / 2);
                        Point offset = new Point(ptNow.X - ptShape.X, ptNow.Y - ptShape.Y);

                        // Adding 100, then dividing by 200 and multiplying by 200, snaps the
                        // offset to a multiple of 200: 350 becomes 400 and 250 becomes 200.
                        // Integer division truncates toward zero, so an offset of -350 becomes
                        // -200.
                        offset.X += 100;
                        offset.Y += 100;
                        offset.X /= 200;
                        offset.Y /= 200;
                        offset.X *= 200;
                        offset.Y *= 200;

                        foreach (ShapeBase shp in shp_list)
                        {
                            // Every shape is shifted by the same offset, which keeps the group's
                            // relative layout. Pasted copies arrive unlocked, whatever their lock
                            // state was when they were copied.
                            shp.MoveIndexed(offset,true);
                            shp.IsLocked = false;
                        }

                        // If the controller rejects the add it returns null, and the current
                        // selection stays as it was. Otherwise the old selection's area is
                        // invalidated before its IDs are cleared, so its highlight is repainted,
                        // and the new IDs become the selection.
                        List<string> ids = RefController.ShapeAdd(shp_list);
                        if (ids == null) { return; }
                        ShapeInvalid(SelectedShape, true);
                        SelectShapeIDs.Clear();

                        foreach(string uid in ids)
                        {
                            SelectShapeIDs.Add(uid);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message,
                    "貼り付けでエラーが発生しました",
                    MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }


        /// <summary>
        /// エンハンスドメタファイルからの貼り付け
        /// </summary>
        public void PasteEnhMetafile(IntPtr hwnd)
        {
            try
            {
                // The metafile is taken from the clipboard through the window handle passed to
                // Paste and becomes the image of a new metafile shape.
                Metafile mfile = MetafileTool.GetEMFFromClipboard(hwnd);

                ShapeMetafile shp = ShapeMetafile.CreateShape();
                shp.GetEdgeMain().MetafileImage = mfile;

                int w = LogicalUnit.DP2LPVec(mfile.Width);
                int h = LogicalUnit.DP2LPVec(mfile.Height);

                // The final width and height used for the shape are the metafile's
                // PhysicalDimension values, rounded to whole units.
                w =(int)Math.Round(mfile.PhysicalDimension.Width);
                h = (int)Math.Round(mfile.PhysicalDimension.Height);

                int w2 = w / 2;
                int h2 = h / 2;

                // The start and end vertices are placed at minus and plus half the size, so the
                // shape is centered on the origin. Integer halving drops an odd unit: a width of
                // 101 gives -50 to 50, which is 100 wide. Moving the shape by the view center then
                // centers it in the view.
                shp.GetVertexSP().SetPos(shp, new Point(-w2, -h2), true);
                shp.GetVertexEP().SetPos(shp, new Point(w2, h2), true);

                Point p_lt = LogicalUnit.Position;
                Size size = LogicalUnit.DP2LPVec(DrawCtrl.ClientSize);

                Point ptNow = new Point(p_lt.X + size.Width / 2, p_lt.Y + size.Height / 2);

                shp.MoveIndexed(ptNow,true);

                string uid = RefController.ShapeAdd(shp);
                if (uid == null) { return; }
                ShapeInvalid(SelectedShape, true);
                SelectShapeIDs.Clear();
                SelectShapeIDs.Add(uid);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message,
                    "貼り付けでエラーが発生しました",
                    MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// ビットマップからの貼り付け
        /// </summary>
        public void PasteBitmap()
        {
            try
            {
                // A PNG stream is tried first. If the clipboard has no PNG, or holds something
                // other than a MemoryStream under that name, the as-cast gives null and the Bitmap
                // format is tried instead.
                System.IO.MemoryStream strm = Clipboard.GetData("PNG") as System.IO.MemoryStream;

                if (strm != null)
                {
                    // The stream is left open: GDI+ needs it for the image's lifetime.
                    Bitmap bmp = new Bitmap(strm);
                    AddBitmapShape(bmp);
                    return;
                }

                // Missing clipboard data, a missing Bitmap entry, or an object that is not an
                // Image ends the paste without a message.
                IDataObject cbdata = Clipboard.GetDataObject();

                if (cbdata == null) { return; }
                object cbobj = cbdata.GetData(DataFormats.Bitmap);
                if (cbobj == null) { return; }
                if (cbobj is Image == false) { return; }

                // The image is cloned, so the shape holds its own bitmap rather than the object
                // handed out by the clipboard. If the Image is not a Bitmap, the cast throws and
                // the catch reports it.
                Bitmap bmp2 = (Bitmap)((Image)cbobj).Clone();

                AddBitmapShape(bmp2);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message,
                    "貼り付けでエラーが発生しました",
                    MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// ビットマップ図形を挿入
        /// </summary>
        /// <param name="bmp">ビットマップ</param>
        /// <returns>成功したか</returns>
        private bool AddBitmapShape(Bitmap bmp)
        {
            ShapeBitmap b2 = ShapeBitmap.CreateShape();
            b2.GetEdgeMain().BitmapImage = bmp;

            // Dividing the pixel count by the resolution in dots per inch gives the size in
            // inches. Multiplying by 2540 turns inches into hundredths of a millimetre, the same
            // logical unit ImportPDF uses. For example, 300 pixels at 96 dpi is 3.125 inches,
            // which truncates to 7937 units.
            double wi = (double)bmp.Width / bmp.HorizontalResolution;
            double he = (double)bmp.Height / bmp.VerticalResolution;

            int w = (int)(wi * 2540);
            int h = (int)(he * 2540);

            int w2 = w / 2;
            int h2 = h / 2;

            // As in the metafile paste, the vertices straddle the origin, so moving the shape by
            // the center point centers the image there.
            b2.GetVertexSP().SetPos(b2, new Point(-w2, -h2), true);
            b2.GetVertexEP().SetPos(b2, new Point(w2, h2), true);

            Point p_lt = LogicalUnit.Position;
            Size size = LogicalUnit.DP2LPVec(DrawCtrl.ClientSize);

            Point ptNow = new Point(p_lt.X + size.Width / 2, p_lt.Y + size.Height / 2);

            // The view center is passed through TrimPosition before the shape is moved to it.
            ptNow = DrawCtrl.TrimPosition(ptNow);

            b2.MoveIndexed(ptNow,true);

            string uid = RefController.ShapeAdd(b2);
            // Returns false and leaves the selection unchanged when the controller rejects the
            // shape. On success the new shape alone becomes the selection.
            if (uid == null) { return false; }
            ShapeInvalid(SelectedShape, true);
            SelectShapeIDs.Clear();
            SelectShapeIDs.Add(uid);

            return true;
        }
        /// <summary>
        /// ビットマップからの貼り付け
        /// </summary>
        public void PasteBitmap_rect_sp_ep()
        {
            // Places the image the same way as AddBitmapShape, but reads only the Bitmap clipboard
            // format and uses the untrimmed view center.
            try
            {
                IDataObject cbdata = Clipboard.GetDataObject();

                if (cbdata == null) { return; }
                object cbobj = cbdata.GetData(DataFormats.Bitmap);
                if (cbobj == null) { return; }
                if (cbobj is Image == false) { return; }

                Bitmap bmp = (Bitmap)((Image)cbobj).Clone();

                ShapeBitmap b2 = ShapeBitmap.CreateShape();
                b2.GetEdgeMain().BitmapImage = bmp;

                // Uses the same inches-to-units conversion as AddBitmapShape: the pixel count over
                // the dpi, times 2540.
                double wi = (double)bmp.Width / bmp.HorizontalResolution;
                double he = (double)bmp.Height / bmp.VerticalResolution;

                int w = (int)(wi * 2540);
                int h = (int)(he * 2540);

                int w2 = w / 2;
                int h2 = h / 2;

                b2.GetVertexSP().SetPos(b2, new Point(-w2, -h2), true);
                b2.GetVertexEP().SetPos(b2, new Point(w2, h2), true);

                Point p_lt = LogicalUnit.Position;
                Size size = LogicalUnit.DP2LPVec(DrawCtrl.ClientSize);

                Point ptNow = new Point(p_lt.X + size.Width / 2, p_lt.Y + size.Height / 2);

                b2.MoveIndexed(ptNow,true);

                string uid = RefController.ShapeAdd(b2);
                if (uid == null) { return; }
                ShapeInvalid(SelectedShape, true);
                SelectShapeIDs.Clear();
                SelectShapeIDs.Add(uid);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message,
                    "貼り付けでエラーが発生しました",
                    MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// PDFの挿入
        /// </summary>
        /// <param name="dat">PDFファイルデータ</param>
        /// <param name="w">挿入サイズ幅(mm)</param>
        /// <param name="h">挿入サイズ高(mm)</param>
        /// <param name="pageno">ページ番号(0以上で使用)</param>
        public void ImportPDF(byte[] dat,double w,double h,int pageno)
        {
            try
            {
                // CreatePdfDoc receives the raw PDF bytes, the target size in millimetres and the
                // page number.
                ShapePdf shp = ShapePdf.CreateShape();
                shp.GetEdgeMain().CreatePdfDoc(dat, w, h, pageno);

                // Width and height arrive in millimetres (PdfPageSelectDlg.PdfWidthMM/PdfHeightMM);
                // multiplying by 100 gives logical units of 0.01 mm, so 100 mm becomes 10000.
                int wi = (int)(w * 100);
                int he = (int)(h * 100);

                // Halving puts the start and end vertices at equal distances on either side of the
                // origin, so a width of 10000 becomes -5000 to 5000.
                int wi2 = wi / 2;
                int he2 = he / 2;

                shp.GetVertexSP().SetPos(shp, new Point(-wi2, -he2), true);
                shp.GetVertexEP().SetPos(shp, new Point(wi2, he2), true);

                Point p_lt = LogicalUnit.Position;
                Size size = LogicalUnit.DP2LPVec(DrawCtrl.ClientSize);

                Point ptNow = new Point(p_lt.X + size.Width / 2, p_lt.Y + size.Height / 2);

                // As with the bitmap paste, the inserted page is centered on the trimmed view
                // center and becomes the only selected shape.
                ptNow = DrawCtrl.TrimPosition(ptNow);

                shp.MoveIndexed(ptNow, true);

                string uid = RefController.ShapeAdd(shp);
                if (uid == null) { return; }
                ShapeInvalid(SelectedShape, true);
                SelectShapeIDs.Clear();
                SelectShapeIDs.Add(uid);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message,
                    "PDF挿入でエラーが発生しました",
                    MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 多角形に変換
        /// </summary>
        public void ConvertPolygon()
        {
            // Works only on a single selected shape, and handles the same three types that
            // IsConvertablePolygon accepts.
            List<VEShape> shp_list = SelectedShape;

            if (shp_list.Count != 1) { return; }

            VEShape shp = shp_list[0];

            if (shp is ShapeStarPolygon)
            {
                List<ShapeBase> lstp = ShapeStarPolygonConverter.ToShapePolygon((ShapeStarPolygon)shp);

                // ShapeReplace swaps the original shape for the converted shapes in one controller
                // call and returns their IDs, which become the new selection. A null result leaves
                // the selection alone.
                IReadOnlyList<string> new_ids = RefController.ShapeReplace(lstp, (ShapeBase)shp);
                if (new_ids == null) { return; }
                ShapeInvalid(SelectedShape, true);

                SelectShapeIDs.Clear();

                foreach(string nid in new_ids)
                {
                    SelectShapeIDs.Add(nid);
                }
            }

            if (shp is ShapeGear)
            {
                // The gear converter yields a single shape rather than a list, so it goes through
                // the ShapeReplace overload that takes one replacement.
                ShapeBase shpGear = ShapeGearConverter.ToShapePolygon((ShapeGear)shp);

                IReadOnlyList<string> new_ids = RefController.ShapeReplace(shpGear, (ShapeBase)shp);
                if (new_ids == null) { return; }
                ShapeInvalid(SelectedShape, true);

                SelectShapeIDs.Clear();

                SelectShapeIDs.AddRange( new_ids);
            }

            if (shp is ShapeCalendar)
            {
                List<ShapeBase> lstp = ShapeCalendarConverter.ToShapePolygon((ShapeCalendar)shp);

                IReadOnlyList<string> new_ids = RefController.ShapeReplace(lstp, (ShapeBase)shp);
                if (new_ids == null) { return; }
                ShapeInvalid(SelectedShape, true);

                SelectShapeIDs.Clear();

                SelectShapeIDs.AddRange(new_ids);
            }
        }

        /// <summary>
        /// 表示形状を得る
        /// </summary>
        public IVEShapeMold GetMold(string sid)
        {
            // Returns the cached mold for the ID, and builds and caches one when none is cached.
            if (ShapeMolds.ContainsKey(sid))
            {
                return ShapeMolds[sid];
            }
            else
            {
                return CreateMold(sid);
            }
        }
        /// <summary>
        /// 表示形状を得る
        /// </summary>
        public IVEShapeMold GetMold(VEShape shp)
        {
            if (ShapeMolds.ContainsKey(shp.Uid))
            {
                return ShapeMolds[shp.Uid];
            }
            else
            {
                return CreateMold(shp.Uid);
            }
        }

        /// <summary>
        /// 表示型の生成
        /// </summary>
        public IVEShapeMold CreateMold(string sid)
        {
            // The ID must be present in the document's dictionary, because the indexer throws for
            // an unknown key.
            VEShape shp = ref_doc.DocShapes.Dic[sid];
            using (PathPool pool = new PathPool())
            {
                // The creator borrows this pool only while it builds the mold. Its reference is
                // cleared before the pool is disposed at the end of the using block.
                smold_creator.RefPool = pool;

                IVEShapeMold ret = smold_creator.CreateMold(shp);

                smold_creator.RefPool= null;

                ShapeMolds[sid] = (VEShapeCompositeMold)ret;

                // When AddDocRect reports that the new mold's area changed the document rectangle,
                // the scroll range and layout are refreshed so the shape can be scrolled to.
                if (DrawView.PageParam.AddDocRect(ret.RectArea) == true)
                {
                    DrawView.UpdateScrollSize();
                    DrawView.UpdateLayout();
                }

                return ret;
            }
        }

        /// <summary>
        /// 表示型の削除
        /// </summary>
        public void DestroyMold(string sid)
        {
            // Unknown IDs are ignored. The mold is removed from the cache before it is destroyed,
            // so no later lookup can return a destroyed mold.
            if (ShapeMolds.ContainsKey(sid) == false) { return; }

            VEShapeCompositeMold mold = ShapeMolds[sid];
            ShapeMolds.Remove(sid);
            mold.DestroyMold();
        }

        /// <summary>
        /// 表示型の生成
        /// </summary>
        public void CreateMoldAll()
        {
            // Clears every cached mold first, then rebuilds one mold per document shape while
            // accumulating the union of their areas.
            DestroyMoldAll();

            Rectangle? area = default(Rectangle?);
            using (PathPool pool = new PathPool())
            {
                smold_creator.RefPool = pool;

                foreach (VEShape shp in Model.DocShapes.Seq)
                {
                    IVEShapeMold ret = smold_creator.CreateMold(shp);
                    ShapeMolds[shp.Uid] = (VEShapeCompositeMold)ret;

                    // The first mold seeds the area and later ones are unioned in. For example,
                    // areas (0, 0, 100, 100) and (200, 50, 100, 100) give a union of (0, 0, 300,
                    // 150).
                    if (area.HasValue == false)
                    {
                        area = ret.RectArea;
                    }
                    else
                    {
                        area = Rectangle.Union(area.Value, ret.RectArea);
                    }
                }
                smold_creator.RefPool = null;
            }

            // The document rectangle is reset before the union is added, so shapes removed since
            // the last rebuild no longer widen it. With no shapes, the rectangle simply stays
            // cleared.
            DrawView.PageParam.ClearDocRect();
            if (area.HasValue)
            {
                if (DrawView.PageParam.AddDocRect(area.Value) == true)
                {
                    DrawView.UpdateScrollSize();
                    DrawView.UpdateLayout();
                }
            }
        }

        /// <summary>
        /// 表示型の削除
        /// </summary>
        public void DestroyMoldAll()
        {
            foreach (VEShapeCompositeMold mold in ShapeMolds.Values)
            {
                mold.DestroyMold();
            }
            ShapeMolds.Clear();
        }

        /// <summary>
        /// Drag=>DPの選択領域の得る
        /// </summary>
        public Rectangle GetShpaeAreaDP(IEnumerable<VEShape> shps)
        {
            // Unions the logical areas of the given shapes' molds, creating any mold not yet
            // cached, then converts the result to device pixels and pads each side by InflateSize
            // + 1. With an InflateSize of 5, the rectangle grows by 6 pixels per side, or 12 in
            // width and height. An empty input gives Rectangle.Empty.
            Rectangle area = Rectangle.Empty;

            foreach(VEShape shp in shps)
            {
                Rectangle one = GetMold(shp).RectArea;
                if (area.IsEmpty)
                {
                    area = one;
                }
                else
                {
                    area = Rectangle.Union(area, one);
                }
            }

            if (area.IsEmpty == false)
            {
                area = LogicalUnit.LP2DP(area);
                area.Inflate(InflateSize + 1, InflateSize + 1);
                return area;
            }

            return Rectangle.Empty;
        }

        /// <summary>
        /// Drag=>DPの選択領域の得る
        /// </summary>
        public Rectangle GetShapeCtrlHandleAreaDP(VEShape shp)
        {
            // Bounds only the vertices whose Controllable value is above zero.
            Point ptMin = new Point(0, 0);
            Point ptMax = new Point(0, 0);
            bool isEmpty = true;

            shp.Vertexes.ForEach(delegate (IVEVertex v)
            {
                if (v.Controllable > 0)
                {
                    if (isEmpty)
                    {
                        // The first controllable vertex seeds both corners, with the maximum one
                        // unit past it, so a lone vertex still gives a 1-by-1 rectangle. A vertex
                        // at (10, 20) gives (10, 20) to (11, 21).
                        ptMin = v.GetPos(shp);
                        ptMax = v.GetPos(shp);
                        ptMax.X += 1;
                        ptMax.Y += 1;
                        isEmpty = false;
                    }
                    else
                    {
                        Point pt = v.GetPos(shp);
                        ptMin.X = Math.Min(ptMin.X, pt.X);
                        ptMin.Y = Math.Min(ptMin.Y, pt.Y);
                        ptMax.X = Math.Max(ptMax.X, pt.X);
                        ptMax.Y = Math.Max(ptMax.Y, pt.Y);
                    }
                }
            });

            // With no controllable vertex there is nothing to bound, and an empty rectangle is
            // returned.
            if (isEmpty == true) { return Rectangle.Empty; }

            Rectangle rect = Rectangle.FromLTRB(ptMin.X, ptMin.Y, ptMax.X, ptMax.Y);

            rect = LogicalUnit.LP2DP(rect);
            rect.Inflate(InflateSize + 1, InflateSize + 1);

            return rect;
        }

        /// <summary>
        /// 図形群が変更された
        /// </summary>
        public void ShapeInvalid(List<VEShape> shps, bool isSelect)
        {
            // Invalidates the union of the shapes' areas, and adds the handle area only for a
            // single shape with isSelect set. Callers pass the current selection before clearing
            // its IDs, so the old highlight is erased.
            Rectangle area = GetShpaeAreaDP(shps);

            if (area.IsEmpty == false)
            {
                DrawCtrl.Invalidate(area);
            }

            if (isSelect && (shps.Count == 1))
            {
                Rectangle rect = GetShapeCtrlHandleAreaDP(shps[0]);
                DrawCtrl.Invalidate(rect);
            }
        }

        /// <summary>
        /// 図形群が変更された
        /// </summary>
        public void ShapeInvalid(List<string> shp_ids)
        {
            // Resolves the IDs to shapes so the same area calculation as the list overload can be
            // applied.
            List<VEShape> shps = new List<VEShape>(shp_ids.Count);

            foreach (string uid in shp_ids)
            {
                if (ref_doc.DocShapes.Dic.ContainsKey(uid)) { shps.Add(ref_doc.DocShapes.Dic[uid]); }
                else
                {
                    // 見つからない場合、データベースが変更されたとして
                    // 全体を再描画する
                    DrawCtrl.Invalidate();
                    return;
                }
            }

            Rectangle area = GetShpaeAreaDP(shps);

            if (area.IsEmpty == false)
            {
                DrawCtrl.Invalidate(area);
            }

            // Unlike the list overload, the handle area of a single shape is always included here;
            // there is no isSelect flag.
            if (shp_ids.Count == 1)
            {
                Rectangle rect = GetShapeCtrlHandleAreaDP(shps[0]);
                DrawCtrl.Invalidate(rect);
            }
        }

        /// <summary>
        /// 描画
        /// </summary>
        public Exception Draw(Graphics g)
        {
            // Returns any exception instead of throwing it, so the paint handler can report it.
            // With no connected model nothing is drawn and null is returned. RefEnvironment must
            // be set, because its smoothing and text modes are applied to the Graphics.
            if (IsConnectedModel == false) { return null; }

            g.SmoothingMode = RefEnvironment.DrawMode;
            g.TextRenderingHint = RefEnvironment.DrawTextMode;

            try
            {
                using (PoolGdis pgdi = new PoolGdis())
                {
                    using (Matrix mat = LogicalUnit.MakePaintMatrix(g))
                    {
                        using (new WelmeRex.DrawUtil.DrawUtils.MatrixReleaser(g, mat))
                        {
                            // The selection edge width is converted from device pixels to logical
                            // units, because the drawers below work under the logical paint
                            // matrix.
                            float select_wLP = LogicalUnit.DP2LPVec(SelectEdgeWidthDP);

                            // 通常図形の表示
                            using (BeldaviaShapeDrawer drawer = BeldaviaShapeDrawer.CreateDefault(g, pgdi, DefaultEdgeSize))
                            {
                                // Every document shape is drawn first. The selected shapes are
                                // then drawn a second time with a selection drawer, so their
                                // highlight appears above the other shapes.
                                Model.DocShapes.ForEach(drawer.Draw);
                            }

                            // 選択図形の表示
                            List<VEShape> shps = SelectedShape;
                            // Several selected shapes get the multi-selection style. A single one
                            // gets the single-selection style, which also takes the vertex size in
                            // logical units.
                            if (shps.Count > 1)
                            {
                                using (BeldaviaShapeDrawer drawer = BeldaviaShapeDrawer.CreateSelectMulti(g, pgdi, DefaultEdgeSize, select_wLP))
                                {
                                    shps.ForEach(drawer.Draw);
                                }
                            }
                            else if (shps.Count == 1)
                            {
                                VEShape shp = shps[0];
                                using (BeldaviaShapeDrawer drawer = BeldaviaShapeDrawer.CreateSelectSingle(
                                    g, pgdi, DefaultEdgeSize, VertexSizeLP, select_wLP))
                                {
                                    drawer.Draw(shp);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                return ex;
            }

            return null;
        }

        /// <summary>
        /// ペイントイベント
        /// </summary>
        public Exception Paint(object sender, PaintEventArgs e)
        {
            // The document is painted before the tracker overlay, so a rubber band or drag preview
            // appears on top. If drawing the document fails, its exception is returned and the
            // tracker is not painted.
            Exception ex = Draw(e.Graphics);
            if (ex != null) { return ex; }

            try
            {
                if (curr_tracker != null)
                {
                    curr_tracker.OnPaint(sender, e);
                }
            }
            catch (Exception ex2)
            {
                return ex2;
            }

            return null;
        }

        /// <summary>
        /// 印刷用描画
        /// </summary>
        public void Print(Graphics g)
        {
            // Draws every shape with the print drawer and sets no transform of its own, so it uses
            // whatever transform the given Graphics already carries.
            using (PoolGdis pgdi = new PoolGdis())
            {
                using (BeldaviaShapeDrawer ps = BeldaviaShapeDrawer.CreatePrint(g, pgdi, DefaultEdgeSize))
                {
                    Model.DocShapes.ForEach(ps.Draw);
                }
            }
        }

        /// <summary>
        /// 全図面のメタファイルコピー
        /// </summary>
        public void MetafileAllCopy(Graphics g)
        {
            // DPIスケールの作成
            using (PoolGdis pgdi = new PoolGdis())
            {
                // The scale comes from the target Graphics' DPI for Himetric logical units, and a
                // translation is added afterwards from the PDF shapes' smallest vertex
                // coordinates.
                using (Matrix mat = new Matrix())
                {
                    SizeF sf = LogicalUnitScalingBase.MakeLogicalUnitScaleFromDpi(
                        g.DpiX, g.DpiY, LogicalUnitScalingBase.LogicalUnit.Himetric);
                    mat.Scale(sf.Width, sf.Height);

                    // Only ShapePdf vertices are scanned for the smallest X and Y. When the
                    // document holds no PDF shape, both minima stay at int.MaxValue and are reset
                    // to 0, which leaves no translation.
                    int min_x = int.MaxValue;
                    int min_y = int.MaxValue;
                    Model.DocShapes.ForEach(delegate (VEShape s)
                    {
                        if (s is ShapePdf)
                        {
                            s.Vertexes.ForEach(delegate (IVEVertex v)
                            {
                                Point p = v.GetPos(s);
                                min_x = min_x > p.X ? p.X : min_x;
                                min_y = min_y > p.Y ? p.Y : min_y;
                            });
                        }
                    });

                    min_x = min_x == int.MaxValue ? 0 : min_x;
                    min_y = min_y == int.MaxValue ? 0 : min_y;

                    // Matrix.Translate prepends by default, so the shift is applied in logical
                    // units before the scale. For example, a PDF corner at (500, 800) lands at the
                    // origin.
                    mat.Translate(-min_x, -min_y);

                    using (new WelmeRex.DrawUtil.DrawUtils.MatrixReleaser(g, mat))
                    {
                        // 描画単位をピクセルにする
                        g.PageUnit = GraphicsUnit.Pixel;
                        // Pixel page units keep GDI+ from adding its own page scaling on top of
                        // the matrix, which already turns logical units into pixels.
                        g.Transform = mat;
                        using (BeldaviaShapeDrawer ps = BeldaviaShapeDrawer.CreateMetafile(g, pgdi, DefaultEdgeSize))
                        {
                            Model.DocShapes.ForEach(ps.Draw);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 選択図形のメタファイルコピー
        /// </summary>
        public void MetafileSelectCopy(Graphics g)
        {
            // Uses the same transform as MetafileAllCopy, but only the selected shapes are scanned
            // and drawn. Nothing is drawn for an empty selection.
            List<VEShape> shps = SelectedShape;

            if (shps.Count == 0) { return; }

            // DPIスケールの作成
            using (PoolGdis pgdi = new PoolGdis())
            {
                using (Matrix mat = new Matrix())
                {
                    SizeF sf = LogicalUnitScalingBase.MakeLogicalUnitScaleFromDpi(
                        g.DpiX, g.DpiY, LogicalUnitScalingBase.LogicalUnit.Himetric);
                    mat.Scale(sf.Width, sf.Height);

                    int min_x = int.MaxValue;
                    int min_y = int.MaxValue;

                    shps.ForEach(delegate (VEShape s)
                    {
                        if (s is ShapePdf)
                        {
                            s.Vertexes.ForEach(delegate (IVEVertex v)
                            {
                                Point p = v.GetPos(s);
                                min_x = min_x > p.X ? p.X : min_x;
                                min_y = min_y > p.Y ? p.Y : min_y;
                            });
                        }
                    });

                    min_x = min_x == int.MaxValue ? 0 : min_x;
                    min_y = min_y == int.MaxValue ? 0 : min_y;

                    mat.Translate(-min_x, -min_y);

                    using (new WelmeRex.DrawUtil.DrawUtils.MatrixReleaser(g, mat))
                    {
                        // 描画単位をピクセルにする
                        g.PageUnit = GraphicsUnit.Pixel;
                        g.Transform = mat;
                        using (BeldaviaShapeDrawer ps = BeldaviaShapeDrawer.CreateMetafile(g, pgdi, DefaultEdgeSize))
                        {
                            shps.ForEach(ps.Draw);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ドロップ完了
        /// </summary>
        public void OnDragDrop(object sender, DragEventArgs e)
        {
            // Only ShapeData drops are handled. The drop point arrives in screen coordinates; it
            // is converted to control pixels, then to logical units, then trimmed, and the data
            // builds its shapes at that point.
            if (e.Data.GetDataPresent(typeof(ShapeData)))
            {
                ShapeData data = (ShapeData)e.Data.GetData(typeof(ShapeData));

                Point ptScreen = new Point(e.X, e.Y);
                Point ptClient = DrawCtrl.PointToClient(ptScreen);

                Point ptDot = LogicalUnit.DP2LP(ptClient);
                ptDot = DrawCtrl.TrimPosition(ptDot);

                List<ShapeBase> shps = data.GetShapes(ptDot);
                // A null shape list or a rejected add stops here. Otherwise the dropped shapes
                // replace the selection.
                if (shps == null) { return; }

                List<string> ids = RefController.ShapeAdd(shps);
                if (ids == null) { return; }
                ShapeInvalid(SelectedShape, true);
                SelectShapeIDs.Clear();

                foreach(string uid in ids)
                {
                    SelectShapeIDs.Add(uid);
                }
            }
        }

        /// <summary>
        /// ドロップ開始
        /// </summary>
        public void OnDragEnter(object sender, DragEventArgs e)
        {
            // Any other data keeps the incoming effect value.
            if (e.Data.GetDataPresent(typeof(ShapeData)))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// マウスダウン
        /// </summary>
        public bool MouseDown(object sender, MouseEventArgs e)
        {
            // The press position is stored for every button, but only the left button starts an
            // operation and returns true.
            mdown_pt = e.Location;

            if (e.Button == MouseButtons.Left)
            {
                switch (Operation)
                {
                    // In selection mode the press may start a vertex drag, a move or a selection,
                    // as ShapeSelectOrMove decides. The two-point tools start a vertex drag on a
                    // new shape. Polygon and closed curve instead drag a template shape, placed at
                    // the pointer, with the move tracker.
                    case DrawOperations.Select:
                        ShapeSelectOrMove(e.Location);
                        break;
                    case DrawOperations.Lines:
                        ShapeLines shp0 = ShapeLines.CreateShape();
                        addShapeTracking(shp0, e.Location);
                        break;
                    case DrawOperations.Curve:
                        ShapeCurve shp1 = ShapeCurve.CreateShape();
                        addShapeTracking(shp1, e.Location);
                        break;
                    case DrawOperations.Polygon:
                        {
                            ShapeBase shp2 = ShapePolygon.CreateShape();
                            Point pt = LogicalUnit.DP2LP(e.Location);
                            // The template is moved to the pointer's logical position and its area
                            // is invalidated so it is painted at once. MouseUp adds a fresh shape
                            // at the release point rather than this template.
                            shp2.MoveIndexed(pt,true);
                            move_tracker.StartTracking(e.Location, shp2);
                            Rectangle wnd_area = move_tracker.CalcShapeAreaDP();
                            DrawCtrl.Invalidate(wnd_area);
                            curr_tracker = move_tracker;
                        }
                        break;
                    case DrawOperations.ClosedCurve:
                        {
                            ShapeBase shp3 = ShapeClosedCurve.CreateShape();
                            Point pt = LogicalUnit.DP2LP(e.Location);
                            shp3.MoveIndexed(pt,true);
                            move_tracker.StartTracking(e.Location, shp3);
                            Rectangle wnd_area = move_tracker.CalcShapeAreaDP();
                            DrawCtrl.Invalidate(wnd_area);
                            curr_tracker = move_tracker;
                        }
                        break;
                    case DrawOperations.Rectangle:
                        ShapeRectangle shp5 = ShapeRectangle.CreateShape();
                        addShapeTracking(shp5, e.Location);
                        break;
                    case DrawOperations.Ellipse:
                        ShapeEllipse shp6 = ShapeEllipse.CreateShape();
                        addShapeTracking(shp6, e.Location);
                        break;
                    case DrawOperations.TextRect:
                        ShapeTextRect shp7 = ShapeTextRect.CreateShape();
                        addShapeTracking(shp7, e.Location);
                        break;
                    case DrawOperations.TextLine:
                        ShapeTextLine shp8 = ShapeTextLine.CreateShape();
                        addShapeTracking(shp8, e.Location);
                        break;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 図形描画トラッキングの生成、設定
        /// </summary>
        /// <param name="shp">描画する図形</param>
        /// <param name="ptDP">開始位置(DP)</param>
        protected void addShapeTracking(ShapeBase shp, Point ptDP)
        {
            // 既存の選択を解除
            ShapeInvalid(SelectedShape, true);
            // Any previous selection is repainted and dropped before the new shape is tracked. The
            // new shape is not in the document until MouseUp adds it.
            SelectShapeIDs.Clear();

            // The start vertex gets the tracker's start position and the end vertex follows the
            // pointer.
            VEVertex vSP = shp.GetVertexSP();
            VEVertex vNow = shp.GetVertexEP();

            // 頂点はトラックから操作する
            vertex_tracker.StartTracking(ptDP, shp, vNow);

            // Both vertices take their positions from the tracker after StartTracking, so the
            // shape spans the tracker's logical start and current positions.
            vSP.SetPos(shp, vertex_tracker.StartPosLP, true);
            vNow.SetPos(shp, vertex_tracker.NowPosLP, true);

            // From here on, MouseMove and Paint go to the vertex tracker until MouseUp clears
            // curr_tracker.
            curr_tracker = vertex_tracker;
        }

        /// <summary>
        /// 図形選択/移動
        /// </summary>
        protected void ShapeSelectOrMove(Point ptDP)
        {
            // Vertex and move handling apply only when something is selected and the multi-select
            // key is not held. In every other case, and whenever nothing below is hit, the press
            // starts a selection.
            if ((IsSelectingShape == true) && (IsMoreSelect() == false))
            {
                // The hit rectangle is the press point grown by SelectMargin device pixels, then
                // converted to logical units for the pickers.
                Rectangle rectDP = RectUtil.Point2Rect(ptDP, SelectMargin);
                Rectangle rectLP = LogicalUnit.DP2LP(rectDP);

                List<VEShape> shps = SelectedShape;

                if (shps.Count == 1)
                {
                    // ロック中の場合は選択のみ
                    if (ShapeBase.IsLockedShape(shps[0]) == true)
                    {
                        ShapeSelect(ptDP);
                        return;
                    }

                    // ModifierKeys must equal Control exactly, so Ctrl combined with Shift or Alt
                    // falls to the vertex-move branch. With Ctrl alone, a vertex is inserted at a
                    // hit extendable vertex; otherwise a hit vertex is dragged.
                    if (System.Windows.Forms.Control.ModifierKeys == Keys.Control)
                    {
                        if (VertexAdd(shps[0], rectLP, ptDP) == true) { return; }
                    }
                    else
                    {
                        if (VertexMove(shps[0], rectLP, ptDP) == true) { return; }
                    }
                }

                // If no vertex was taken, a press on any selected shape moves the unlocked ones.
                // If all of them are locked, ShapeMove returns false and a selection starts
                // instead.
                shape_picker.Setup(rectLP);
                shps.ForEach(shape_picker.Pick);

                if (shape_picker.Results.Count > 0)
                {
                    if (ShapeMove(ptDP) == true) { return; }
                }
            }

            ShapeSelect(ptDP);
        }

        /// <summary>
        /// 複数選択か
        /// </summary>
        protected bool IsMoreSelect()
        {
            // Keys.None turns multi-select off. Otherwise the held modifiers must equal the
            // configured key exactly. RefEnvironment must be set here.
            if (RefEnvironment.MoreSelectShapeModKey == Keys.None) { return false; }
            
            return System.Windows.Forms.Control.ModifierKeys == RefEnvironment.MoreSelectShapeModKey;
        }

        /// <summary>
        /// 単図形選択
        /// </summary>
        protected void ShapeSelect(Point ptDP)
        {
            ShapeInvalid(SelectedShape, true);

            // Only the tracker starts here. The selection IDs change in ShapeSelected when the
            // button is released.
            select_tracker.Margin = RefEnvironment.SelectMargin;
            select_tracker.StartTracking(ptDP, Model.DocShapes.Seq);

            curr_tracker = select_tracker;
        }

        /// <summary>
        /// 単図形移動
        /// </summary>
        protected bool ShapeMove(Point ptDP)
        {
            if (SelectedShape.Count == 0) { return false; }

            // Locked shapes are left out of the move. SelectedShape is read again for the count
            // and for the loop, and its list is rebuilt each time.
            List<VEShape> shps = new List<VEShape>(SelectedShape.Count);
            foreach (VEShape shp in SelectedShape)
            {
                if (ShapeBase.IsLockedShape(shp) == false)
                {
                    shps.Add(shp);
                }
            }

            if (shps.Count == 0) { return false; }

            // The document is changed through the controller only in ShapesMoved, using the
            // tracker's delta.
            move_tracker.StartTracking(ptDP, shps);

            curr_tracker = move_tracker;

            return true;
        }

        /// <summary>
        /// 頂点移動
        /// </summary>
        protected bool VertexMove(VEShape shp, Rectangle rectLP, Point ptDP)
        {
            // Whether Alt alone is held is passed to the picker as its third argument.
            VEVertex v = vert_picker.PickupVertex(shp, rectLP, (System.Windows.Forms.Control.ModifierKeys == Keys.Alt));

            if (v == null) { return false; }

            // The drag edits a clone, and the clone's vertex is found by the same Uid. The
            // document shape stays untouched until VertexMoved passes the edited clone to the
            // controller; a cancelled drag just drops the clone.
            VEShape shpClone = (VEShape)shp.Clone();
            VEVertex vClone = (VEVertex)shpClone.Vertexes.GetByID(v.Uid);

            vertex_tracker.StartTracking(ptDP, shpClone, vClone);
            curr_tracker = vertex_tracker;

            return true;
        }

        /// <summary>
        /// 頂点追加
        /// </summary>
        protected bool VertexAdd(VEShape shp, Rectangle rectLP, Point ptDP)
        {
            VEVertex v = vert_picker.PickupVertex(shp, rectLP, false);

            if (v == null) { return false; }

            // Insertion needs an extendable shape that accepts extension at the hit vertex. If
            // either check fails, false is returned and the caller tries a shape move instead.
            if ((shp is ShapeBaseExtendable) == false) { return false; }
            if (((ShapeBaseExtendable)shp).IsExtendableVertex(v) == false) { return false; }

            ShapeBaseExtendable shpClone = (ShapeBaseExtendable)shp.Clone();

            // ExtendVertex on the clone returns the inserted vertex, which the tracker then drags
            // like any other vertex.
            VEVertex ev = shpClone.ExtendVertex(v.Uid);

            vertex_tracker.StartTracking(ptDP, shpClone, ev);
            curr_tracker = vertex_tracker;

            return true;
        }

        /// <summary>
        /// マウスムーブ
        /// </summary>
        public bool MouseMove(object sender, MouseEventArgs e)
        {
            // While a tracker is active, every move goes to it and true is returned. Otherwise the
            // cursor and status text are set to hint at what a press would do, and false is
            // returned.
            if (curr_tracker != null)
            {
                curr_tracker.OnMouseMove(sender, e);
                return true;
            }
            else
            {
                List<VEShape> shps = SelectedShape;

                // Hover priority runs as follows. With several selected shapes, a hit on any of
                // them shows the move cursor. With one selected shape, a vertex hit takes
                // precedence over a body hit. Failing those, any document shape under the pointer
                // gives the click-to-select hint, and empty space gives the range-select hint.
                if (shps.Count > 1)
                {
                    // The pointer rectangle is inflated by the SelectMargin read directly from
                    // RefEnvironment, which must be set, as must RefStatusMsg.
                    Rectangle rect_dp = RectUtil.Point2Rect(e.Location, 0);
                    rect_dp.Inflate(RefEnvironment.SelectMargin, RefEnvironment.SelectMargin);
                    Rectangle rect_lp = LogicalUnit.DP2LP(rect_dp);

                    shape_picker.Setup(rect_lp);
                    shps.ForEach(delegate (VEShape shp)
                    {
                        shape_picker.Pick(shp);
                    });

                    if (shape_picker.Results.Count > 0)
                    {
                        RefStatusMsg.Text = "マウスドラッグで移動";
                        DrawCtrl.Cursor = MainForm.AppCursors.SizeAllWhite;
                        return false;
                    }
                }
                else if (shps.Count == 1)
                {
                    VEShape shp = shps[0];
                    Rectangle rect_dp = RectUtil.Point2Rect(e.Location, 0);
                    rect_dp.Inflate(RefEnvironment.SelectMargin, RefEnvironment.SelectMargin);
                    Rectangle rect_lp = LogicalUnit.DP2LP(rect_dp);

                    vert_picker.Setup(rect_lp);
                    shp.Vertexes.ForEach(v => vert_picker.Pick(shp, v));
                    if (vert_picker.Results.Count > 0)
                    {
                        // The first vertex hit decides the cursor from its CursorType and supplies
                        // its own help text for the status bar. Unlisted types fall back to the
                        // black arrow.
                        VEVertex ve = (VEVertex)vert_picker.Results[0];

                        switch (ve.CursorType)
                        {
                            case VEConst.CursorTypes.Dir4: DrawCtrl.Cursor = MainForm.AppCursors.SizeAllBlack; break;
                            case VEConst.CursorTypes.DirLR: DrawCtrl.Cursor = Cursors.SizeWE; break;
                            case VEConst.CursorTypes.DirUD: DrawCtrl.Cursor = Cursors.SizeNS; break;
                            case VEConst.CursorTypes.Select: DrawCtrl.Cursor = MainForm.AppCursors.AllowBlack; break;
                            default: DrawCtrl.Cursor = MainForm.AppCursors.AllowBlack; break;
                        }
                        
                        RefStatusMsg.Text = ve.HelpMsg;

                        return false;
                    }

                    shape_picker.Setup(rect_lp);
                    shape_picker.Pick(shp);
                    if (shape_picker.Results.Count > 0)
                    {
                        DrawCtrl.Cursor = MainForm.AppCursors.SizeAllWhite;
                        RefStatusMsg.Text = "マウスドラッグで移動";
                        return false;
                    }
                }

                // 全図形要素に対して処理
                Rectangle rect_dpF = RectUtil.Point2Rect(e.Location, 0);
                // Every document shape is tested on each mouse move that has no tracker. An empty
                // hit list means the pointer is over free space.
                rect_dpF.Inflate(RefEnvironment.SelectMargin, RefEnvironment.SelectMargin);
                Rectangle rect_lpF = LogicalUnit.DP2LP(rect_dpF);

                shape_picker.Setup(rect_lpF);
                Model.DocShapes.ForEach(shp => shape_picker.Pick(shp));

                if (shape_picker.Results.Count > 0)
                {
                    RefStatusMsg.Text = "クリックで選択。マウスドラッグで範囲選択";
                    DrawCtrl.Cursor = MainForm.AppCursors.AllowBlack;
                    return false;
                }

                RefStatusMsg.Text = "マウスドラッグで範囲選択";
                DrawCtrl.Cursor = MainForm.AppCursors.AllowWhite;
            }

            return false;
        }

        /// <summary>
        /// マウスアップ
        /// </summary>
        public bool MouseUp(object sender, MouseEventArgs e)
        {
            if (curr_tracker != null)
            {
                // The tracker handles the release first, so its click, cancel and position values
                // are final before the operation decides what to commit.
                curr_tracker.OnMouseUp(sender, e);

                // トラッキング終了判定
                switch (Operation)
                {
                    // In selection mode, the tracker that just finished tells which action ran: a
                    // range or click selection, a vertex drag, or a shape move.
                    case DrawOperations.Select:
                        if (curr_tracker == select_tracker) { ShapeSelected(); }
                        else if (curr_tracker == vertex_tracker) { VertexMoved(); }
                        else if (curr_tracker == move_tracker) { ShapesMoved(); }
                        break;

                    case DrawOperations.Lines:
                        // A real drag that was not cancelled adds the tracked shape as drawn. A
                        // plain click adds a freshly created shape of the same type, with
                        // CreateShape's default geometry, moved to the release point. A cancel
                        // adds nothing. The later two-point cases follow the same rule.
                        if ((vertex_tracker.IsClickedLP == false) && (vertex_tracker.IsCancel == false))
                        {
                            DropShape((ShapeBase)vertex_tracker.Shape);
                        }
                        else if (vertex_tracker.IsCancel == false)
                        {
                            ShapeBase shp = ShapeLines.CreateShape();
                            shp.MoveIndexed(vertex_tracker.NowPosLP,true);
                            DropShape(shp);
                        }
                        break;
                    case DrawOperations.Curve:
                        if ((vertex_tracker.IsClickedLP == false) && (vertex_tracker.IsCancel == false))
                        {
                            DropShape((ShapeBase)vertex_tracker.Shape);
                        }
                        else if (vertex_tracker.IsCancel == false)
                        {
                            ShapeBase shp = ShapeCurve.CreateShape();
                            shp.MoveIndexed(vertex_tracker.NowPosLP,true);
                            DropShape(shp);
                        }
                        break;
                    case DrawOperations.Polygon:
                        // The polygon template is not reused. Unless the move was cancelled, a new
                        // polygon moved to the tracker's final position is added.
                        if (move_tracker.IsCancel == false)
                        {
                            ShapeBase shp = ShapePolygon.CreateShape();
                            shp.MoveIndexed(move_tracker.NowPosLP,true);
                            DropShape(shp);
                        }
                        break;
                    case DrawOperations.ClosedCurve:
                        if (move_tracker.IsCancel == false)
                        {
                            ShapeBase shp = ShapeClosedCurve.CreateShape();
                            shp.MoveIndexed(move_tracker.NowPosLP, true);
                            DropShape(shp);
                        }
                        break;
                    case DrawOperations.Rectangle:
                        if ((vertex_tracker.IsClickedLP == false) && (vertex_tracker.IsCancel == false))
                        {
                            DropShape((ShapeBase)vertex_tracker.Shape);
                        }
                        else if (vertex_tracker.IsCancel == false)
                        {
                            ShapeBase shp = ShapeRectangle.CreateShape();
                            shp.MoveIndexed(vertex_tracker.NowPosLP, true);
                            DropShape(shp);
                        }
                        break;
                    case DrawOperations.Ellipse:
                        if ((vertex_tracker.IsClickedLP == false) && (vertex_tracker.IsCancel == false))
                        {
                            DropShape((ShapeBase)vertex_tracker.Shape);
                        }
                        else if (vertex_tracker.IsCancel == false)
                        {
                            ShapeBase shp = ShapeEllipse.CreateShape();
                            shp.MoveIndexed(vertex_tracker.NowPosLP, true);
                            DropShape(shp);
                        }
                        break;
                    case DrawOperations.TextRect:
                        if ((vertex_tracker.IsClickedLP == false) && (vertex_tracker.IsCancel == false))
                        {
                            DropShape((ShapeBase)vertex_tracker.Shape);
                        }
                        else if (vertex_tracker.IsCancel == false)
                        {
                            ShapeBase shp = ShapeTextRect.CreateShape();
                            shp.MoveIndexed(vertex_tracker.NowPosLP, true);
                            DropShape(shp);
                        }
                        break;
                    case DrawOperations.TextLine:
                        if ((vertex_tracker.IsClickedLP == false) && (vertex_tracker.IsCancel == false))
                        {
                            DropShape((ShapeBase)vertex_tracker.Shape);
                        }
                        else if (vertex_tracker.IsCancel == false)
                        {
                            ShapeBase shp = ShapeTextLine.CreateShape();
                            shp.MoveIndexed(vertex_tracker.NowPosLP, true);
                            DropShape(shp);
                        }
                        break;
                }

                // Tracking ends on every release that had a tracker, so the next MouseMove goes
                // back to hover feedback.
                curr_tracker = null;
            }

            return false;
        }

        /// <summary>
        /// 論理表示領域に図形を挿入する
        /// </summary>
        /// <param name="shp">挿入したい図形</param>
        protected void DropShape(ShapeBase shp)
        {
            // A rejected add leaves everything as it was. The old selection is repainted and
            // cleared only when it is non-empty, and then the new shape becomes the only selected
            // one.
            string uid = RefController.ShapeAdd(shp);
            if (uid == null) { return; }

            if(SelectShapeIDs.Count>0)
            {
                ShapeInvalid(SelectedShape, true);
                SelectShapeIDs.Clear();
            }

            SelectShapeIDs.Add(uid);
        }

        /// <summary>
        /// 図形が選択された
        /// </summary>
        protected void ShapeSelected()
        {
            // A cancelled selection changes nothing. A click hands the hit shapes to
            // ShapeSelectSingle. A drag replaces the selection with the tracker's shapes, or adds
            // them when the multi-select key is held, skipping IDs already present.
            if (select_tracker.IsCancel) { return; }

            if (select_tracker.IsClicked)
            {
                ShapeSelectSingle(select_tracker.Selecting);
            }
            else
            {
                ShapeInvalid(SelectedShape, true);

                if (IsMoreSelect() == false)
                {
                    SelectShapeIDs.Clear();
                }

                foreach (VEShape shp in select_tracker.Selecting)
                {
                    addSelectShapeID(shp.Uid);
                }

                ShapeInvalid(SelectedShape, true);
            }
        }

        /// <summary>
        /// 選択図形に追加
        /// </summary>
        protected bool addSelectShapeID(string uid)
        {
            // Returns false for an ID that is already selected, so the list never holds
            // duplicates.
            if (sel_shape_ids.Contains(uid)) { return false; }
            sel_shape_ids.Add(uid);
            return true;
        }
        /// <summary>
        /// 選択図形から除外
        /// </summary>
        protected bool removeSelectShapeID(string uid)
        {
            // Returns false when the ID was not selected.
            if (sel_shape_ids.Contains(uid)==false) { return false; }
            sel_shape_ids.Remove(uid);
            return true;
        }

        /// <summary>
        /// 図形が単選択で選択された
        /// </summary>
        protected void ShapeSelectSingle(List<VEShape> shps)
        {
            // A click on empty space clears the selection.
            if (shps.Count == 0)
            {
                ShapeInvalid(SelectedShape, true);
                SelectShapeIDs.Clear();
            }
            else if (shps.Count == 1)
            {
                ShapeInvalid(SelectedShape, true);

                if (IsMoreSelect() == false)
                {
                    SelectShapeIDs.Clear();
                }

                // Without the multi-select key the IDs were just cleared, so the add succeeds and
                // the shape becomes the only selection. With the key held, clicking an already
                // selected shape fails the add and removes it instead, toggling it off.
                if (addSelectShapeID(shps[0].Uid) == false)
                {
                    removeSelectShapeID(shps[0].Uid);
                }

                ShapeInvalid(SelectedShape, true);
            }
            else
            {
                // 選択図形のインデックスを探す
                int hit_index = -1;
                // With several shapes under the click, the first one in list order that is already
                // selected is found. The shape before it is chosen next, wrapping to the last, and
                // the last is chosen when none is selected. For A, B, C with B selected, A comes
                // next; with A selected, C; with none selected, C. Repeated clicks therefore cycle
                // through overlapping shapes.
                for (int i = 0; i < shps.Count; i++)
                {
                    VEShape shp = shps[i];
                    if (sel_shape_ids.Contains(shp.Uid))
                    {
                        hit_index = i;
                        break;
                    }
                }

                // 次を選択用図形を決定する
                if (hit_index < 0)
                {
                    // 未選択なら末尾
                    hit_index = shps.Count - 1;
                }
                else
                {
                    hit_index--;
                    if (hit_index < 0)
                    {
                        // 一番下にある図形
                        hit_index = shps.Count - 1;
                    }
                }

                ShapeInvalid(SelectedShape, true);
                if (IsMoreSelect() == false)
                {
                    SelectShapeIDs.Clear();
                }
                addSelectShapeID(shps[hit_index].Uid);
                ShapeInvalid(SelectedShape, true);
            }
        }

        /// <summary>
        /// 頂点が移動された
        /// </summary>
        protected void VertexMoved()
        {
            if (vertex_tracker.IsClicked || vertex_tracker.IsCancel)
            { // クリックキャンセルは無視
                return;
            }

            // UpdateByVertex recomputes the clone from the moved vertex's Uid before the clone is
            // passed to ShapeUpdate.
            ShapeBase shp = (ShapeBase)vertex_tracker.Shape;

            shp.UpdateByVertex(vertex_tracker.Vertex.Uid, true);

            RefController.ShapeUpdate(shp);
        }

        /// <summary>
        /// 図形が移動された
        /// </summary>
        protected void ShapesMoved()
        {
            // クリック
            if (move_tracker.IsClicked == true)
            {
                // A press on a selected shape that is released without moving counts as a click.
                // The shapes under the release point are picked again from the whole document and
                // passed to ShapeSelectSingle, which may cycle to an overlapping shape.
                Rectangle rectDP = RectUtil.Point2Rect(move_tracker.NowPos, SelectMargin);
                Rectangle rectLP = this.LogicalUnit.DP2LP(rectDP);

                shape_picker.Setup(rectLP);

                foreach(VEShape shp in Model.DocShapes.Seq)
                {
                    shape_picker.Pick(shp);
                }

                ShapeInvalid(SelectedShape,true);
                ShapeSelectSingle(shape_picker.Results);
            }

            // クリック以外キャンセル以外
            if (move_tracker.IsClicked == false && move_tracker.IsCancel == false)
            { 
                // A completed drag sends the moved shapes and the tracker's logical delta to the
                // controller in one call. A cancel sends nothing.
                RefController.ShapeMove(move_tracker.Shapes, move_tracker.GetDeltaLP());
            }
        }

        /// <summary>
        /// 図形の削除
        /// </summary>
        public void ShapeDelete()
        {
            // Deletion, like the Z-order moves below, goes through the controller and does nothing
            // for an empty selection. The deleted IDs stay in the ID list, and SelectedShape skips
            // IDs whose shapes are no longer in the document.
            List<VEShape> shp_list = SelectedShape;

            if (shp_list.Count == 0) { return; }

            RefController.ShapeDelete(shp_list);
        }

        /// <summary>
        /// 図形Z移動(最上位)
        /// </summary>
        public void ShapeZMoveTop()
        {
            List<VEShape> shps = SelectedShape;

            if (shps.Count == 0) { return; }

            RefController.ShapeZMoveTop(shps);
        }

        /// <summary>
        /// 図形Z移動(最下位)
        /// </summary>
        public void ShapeZMoveBack()
        {
            List<VEShape> shps = SelectedShape;

            if (shps.Count == 0) { return; }

            RefController.ShapeZMoveBack(shps);
        }

        /// <summary>
        /// 図形プロパティ
        /// </summary>
        public void ShapeProperty()
        {
            List<VEShape> shps = SelectedShape;
            if (shps.Count != 1) { return; }

            PropertySheetBuilder b = new PropertySheetBuilder();

            ShapeBase shp = (ShapeBase)shps[0];
            // The ID is copied and refreshed after each Apply, because an update can give the
            // shape a new ID and later Apply calls must name the current one. The selection
            // follows the new ID, so a renamed shape stays selected.
            string suid = string.Copy(shp.Uid);

            // The sheet is built from the shape together with the document's shape dictionary, and
            // it runs modally. Its window settings are restored on Load and saved on FormClosing
            // through the environment.
            using (TPropertySheet<ShapeBase> dlg = b.CreatePropertySheet(shp, Model.DocShapes.Dic))
            {
                dlg.Apply += delegate (ShapeBase sdat, TPropertySheet<ShapeBase> ui)
                {
                    RefController.ShapeUpdate(sdat, suid);
                    SelectShapeIDs[SelectShapeIDs.IndexOf(suid)] = sdat.Uid;
                    suid = sdat.Uid;
                };
                dlg.Load += delegate (object sender, EventArgs e)
                {
                    RefEnvironment.PropShapeSetting.SetTo(dlg);
                };
                dlg.FormClosing += delegate (object sender, FormClosingEventArgs e)
                {
                    RefEnvironment.PropShapeSetting.SetFrom(dlg);
                };

                dlg.ShowDialog();
            }
        }
        /// <summary>
        /// テキストの修正を開始する
        /// </summary>
        public void EditText()
        {
            // If an edit is already open, this call commits it and returns, so invoking it again
            // finishes the edit instead of restarting it.
            if (EditTextEnd(false) == true) { return; }

            List<VEShape> shps = SelectedShape;
            if (shps.Count != 1) { return; }

            if (shps[0] is ShapeTextRect)
            {
                ShapeTextRect s = (ShapeTextRect)shps[0];

                VEEdgeTextRect e = s.GetEdgeMain();
                // The size is changed on the object returned by Clone, not on the shape's own
                // parameters. It is converted as a vector and its X component kept; at a scale of
                // 10 logical units per pixel, a size of 350 becomes 35.
                FontParameter fd = (FontParameter)e.TextParam.GdiFontParam.Clone();

                Point pt = LogicalUnit.LP2DPVec(new Point((int)fd.Size, (int)fd.Size));
                fd.Size = pt.X;

                Font fnt = fd.CreateGdiObject();

                // The text box is brought in front of the drawing control and set to multi-line
                // for a text rectangle; the text line branch below uses a single line.
                DrawView.TextBoxDynamic.BringToFront();
                DrawView.TextBoxDynamic.Multiline = true;
                DrawView.TextBoxDynamic.Font = fnt;

                // The box covers the rectangle spanned by the start and end vertices, converted to
                // device pixels and shifted by the drawing control's location. The shift is needed
                // because the box is placed in the grid view's coordinates, not the control's.
                Point ptSP = s.GetVertexSP().GetPos(s);
                Point ptEP = s.GetVertexEP().GetPos(s);
                Rectangle rectLP = RectUtil.Point2Rect(ptSP, ptEP);
                Rectangle rectDP = LogicalUnit.LP2DP(rectLP);

                rectDP.X = rectDP.X + DrawCtrl.Location.X;
                rectDP.Y = rectDP.Y + DrawCtrl.Location.Y;

                DrawView.TextBoxDynamic.Location = rectDP.Location;
                DrawView.TextBoxDynamic.Size = rectDP.Size;
                DrawView.TextBoxDynamic.Text = e.TextParam.DispText;
                DrawView.TextBoxDynamic.Enabled = true;
                DrawView.TextBoxDynamic.Visible = true;

                // Making the box the active control is what EditTextEnd checks to know that an
                // edit is open.
                DrawView.ActiveControl = DrawView.TextBoxDynamic;
            }
            else if (shps[0] is ShapeTextLine)
            {
                ShapeTextLine s = (ShapeTextLine)shps[0];

                VEEdgeTextP2 e = s.GetEdgeMain();
                FontParameter fd = (FontParameter)e.TextParam.GdiFontParam.Clone();

                Point pt = LogicalUnit.LP2DPVec(new Point((int)fd.Size, (int)fd.Size));
                fd.Size = pt.X;

                Font fnt = fd.CreateGdiObject();

                DrawView.TextBoxDynamic.BringToFront();
                DrawView.TextBoxDynamic.Multiline = false;
                DrawView.TextBoxDynamic.Font = fnt;

                Point ptSP = s.GetVertexSP().GetPos(s);
                Point ptEP = s.GetVertexEP().GetPos(s);
                Rectangle rectLP = RectUtil.Point2Rect(ptSP, ptEP);
                Rectangle rectDP = LogicalUnit.LP2DP(rectLP);

                rectDP.X = rectDP.X + DrawCtrl.Location.X;
                rectDP.Y = rectDP.Y + DrawCtrl.Location.Y;

                DrawView.TextBoxDynamic.Location = rectDP.Location;
                DrawView.TextBoxDynamic.Size = rectDP.Size;
                DrawView.TextBoxDynamic.Text = e.TextParam.DispText;
                DrawView.TextBoxDynamic.Enabled = true;
                DrawView.TextBoxDynamic.Visible = true;

                DrawView.ActiveControl = DrawView.TextBoxDynamic;
            }
        }

        /// <summary>
        /// テキストの修正を終了する
        /// </summary>
        /// <param name="bForce">true:強制終了</param>
        /// <returns>変更を適用した</returns>
        public bool EditTextEnd(bool bForce = false)
        {
            // Without force, nothing happens unless the text box is the active control, and false
            // is returned. Otherwise the box is hidden and disabled, and focus returns to the
            // drawing control.
            if (!bForce && DrawView.ActiveControl != DrawView.TextBoxDynamic) { return false; }

            DrawView.ActiveControl = DrawCtrl;
            DrawView.TextBoxDynamic.Visible = false;
            DrawView.TextBoxDynamic.Enabled = false;

            List<VEShape> shps = SelectedShape;
            // The text is committed only when exactly one shape is selected. True is still
            // returned otherwise, because the edit was closed.
            if (shps.Count != 1)
            {
                return true;
            }

            RefController.ShapeUpdateText(shps[0].Uid, DrawView.TextBoxDynamic.Text);

            return true;
        }
        /// <summary>
        /// Handles the Leave and Resize events. Enabled marks an open edit, so nothing happens when
        /// no edit is in progress.
        /// </summary>
        public void TextBox_Leave(object sender, EventArgs e)
        {
            if (DrawView.TextBoxDynamic.Enabled)
            {
                EditTextEnd(true);
            }
        }
        /// <summary>
        /// Does the same as the other overload, for the view events that pass the scaling object.
        /// </summary>
        public void TextBox_Leave(LogicalUnitScalingBase lus)
        {
            if (DrawView.TextBoxDynamic.Enabled)
            {
                EditTextEnd(true);
            }
        }

        /// <summary>
        /// カスタムデータ
        /// </summary>
        public void ShapeCustomData()
        {
            List<VEShape> shps = SelectedShape;
            if (shps.Count != 1) { return; }

            ShapeBase shp = (ShapeBase)shps[0];

            using (WelmeRex.Beldavia.BeldaviaDataUIs.CustomDataForm dlg = new WelmeRex.Beldavia.BeldaviaDataUIs.CustomDataForm())
            {
                dlg.Load += delegate (object sender, EventArgs e)
                {
                    RefEnvironment.CustomDataFormSetting.SetTo(dlg);
                };
                dlg.FormClosing += delegate (object sender, FormClosingEventArgs e)
                {
                    RefEnvironment.CustomDataFormSetting.SetFrom(dlg);
                };

                // 参照では無くコピー
                dlg.Setup(shp.CustomData, shp.Uid);

                // Only OK sends the dialog's sorted list to the controller; closing any other way
                // leaves the shape's data as it was. The window settings are restored and saved
                // through the environment.
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    SortedList<string, string> dat = dlg.GetData();
                    RefController.CustomDataUpdate(shp, dat);
                }
            }
        }

        /// <summary>
        /// モデルデータ更新通知
        /// </summary>
        public override void OnUpdateModel(IMvccHint hint)
        {
            // A null hint repaints the whole control. Known hint types are checked in turn and
            // each one ends the method; unknown types are ignored.
            if (hint == null)
            {
                DrawCtrl.Invalidate();
                return;
            }

            if (hint is HintShapeID)
            {
                HintShapeID hs = (HintShapeID)hint;
                // Repaints only the listed shapes, and falls back to a full repaint when one of
                // them is no longer in the document.
                ShapeInvalid(hs.ShapeIDs);
                return;
            }

            if(hint is HintMoldDestroy)
            {
                HintMoldDestroy hm = (HintMoldDestroy)hint;
                DestroyMold(hm.ShapeID);
                return;
            }

            if(hint is HintUndoRedo)
            {
                // After an undo or redo, the selection is dropped and the whole view is repainted.
                SelectShapeIDs.Clear();
                DrawCtrl.Invalidate();
                return;
            }

            if(hint is HintPageSet)
            {
                // A page change recomputes the page area before repainting, so the new page frame
                // and scroll range are used.
                UpdatePageArea();
                DrawCtrl.Invalidate();
                return;
            }

            if (hint is HintMoldDestroyAll)
            {
                // The mold hints map to DestroyMoldAll, DestroyMold and CreateMoldAll.
                // CreateMoldAll also resets the document rectangle from the rebuilt molds.
                DestroyMoldAll();
                return;
            }
            
            if (hint is HintMoldCreateAll)
            {
                CreateMoldAll();
                return;
            }
        }

        /// <summary>
        /// ビュー破棄
        /// </summary>
        public override void Destroy()
        {
            // Removes exactly the four handlers the constructor added, so the two lists must be
            // kept in step.
            DrawView.TextBoxDynamic.Leave -= (TextBox_Leave);
            DrawCtrl.Resize -= (TextBox_Leave);
            DrawView.ViewScaleChanged -= (TextBox_Leave);
            DrawView.ViewScrolled -= (TextBox_Leave);
        }
    }
}
