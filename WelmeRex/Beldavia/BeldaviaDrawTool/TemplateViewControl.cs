/*
 * Fills a list view with one template of each shape type and its icon, and starts a copy drag when
 * an item is dragged. Each item's Tag holds a template shape. The drag handler serializes that
 * shape through ShapeData, so the drop side receives bytes rather than the template object.
 */
using System.Windows.Forms;

using WelmeRex.Beldavia.BeldaviaShapes;
using WelmeRex.Beldavia.SolriTia;

namespace WelmeRex.Beldavia.BeldaviaDrawTool
{
	// ドラッグ・ドロップ用テンプレート表示用
	public partial class TemplateViewControl : UserControl
	{
		// コンストラクタ
		public TemplateViewControl ()
		{
			InitializeComponent();
			// SetupImage needs the list view and image list that InitializeComponent creates, so
			// it must come after it.
			SetupImage();
			// Index 0 is the only entry the designer puts in the combo box.
			this.comboBox1.SelectedIndex = 0;
		}

		// 追加図形
		public void SetupImage()
		{
			// 線
			var shpLines = ShapeLines.CreateShape();
			// Each item's image index must equal its icon's position in imageList1. The images are
			// therefore added in the same order as the indices 0 to 11.
			imageList1.Images.Add(ShapeLines.IconObj);
			listView1.Items.Add(ShapeLines.ShapeTypeName, 0).Tag = shpLines;
			// 曲線
			var shpCurve = ShapeCurve.CreateShape();
			imageList1.Images.Add(ShapeCurve.IconObj);
			listView1.Items.Add(ShapeCurve.ShapeTypeName, 1).Tag = shpCurve;
			// 四角形
			var shpRectangle = ShapeRectangle.CreateShape();
			imageList1.Images.Add(ShapeRectangle.IconObj);
			listView1.Items.Add(ShapeRectangle.ShapeTypeName, 2).Tag = shpRectangle;
			// 楕円
			var shpEllipse = ShapeEllipse.CreateShape();
			imageList1.Images.Add(ShapeEllipse.IconObj);
			listView1.Items.Add(ShapeEllipse.ShapeTypeName, 3).Tag = shpEllipse;
			// 多角形
			var shpPolygon = ShapePolygon.CreateShape();
			imageList1.Images.Add(ShapePolygon.IconObj);
			listView1.Items.Add(ShapePolygon.ShapeTypeName, 4).Tag = shpPolygon;
			// 閉曲線
			var shpClosedCurve = ShapeClosedCurve.CreateShape();
			imageList1.Images.Add(ShapeClosedCurve.IconObj);
			listView1.Items.Add(ShapeClosedCurve.ShapeTypeName, 5).Tag = shpClosedCurve;
			// テキスト矩形
			var shpTextRect = ShapeTextRect.CreateShape();
			imageList1.Images.Add(ShapeTextRect.IconObj);
			listView1.Items.Add(ShapeTextRect.ShapeTypeName, 6).Tag = shpTextRect;
			// テキスト線
			var shpTextLine = ShapeTextLine.CreateShape();
			imageList1.Images.Add(ShapeTextLine.IconObj);
			listView1.Items.Add(ShapeTextLine.ShapeTypeName, 7).Tag = shpTextLine;
			// 星形
			var shpStarPolygon = ShapeStarPolygon.CreateShape();
			imageList1.Images.Add(ShapeStarPolygon.IconObj);
			listView1.Items.Add(ShapeStarPolygon.ShapeTypeName, 8).Tag = shpStarPolygon;
			// 歯車
			var shpGear = ShapeGear.CreateShape();
			imageList1.Images.Add(ShapeGear.IconObj);
			listView1.Items.Add(ShapeGear.ShapeTypeName, 9).Tag = shpGear;
			// 特殊線
			var shpSpecialLines = ShapeSpecialLines.CreateShape();
			imageList1.Images.Add(ShapeSpecialLines.IconObj);
			listView1.Items.Add(ShapeSpecialLines.ShapeTypeName, 10).Tag = shpSpecialLines;
			// カレンダー
			var shpCalendar = ShapeCalendar.CreateShape();
			imageList1.Images.Add(ShapeCalendar.IconObj);
			listView1.Items.Add(ShapeCalendar.ShapeTypeName, 11).Tag = shpCalendar;
		}

		// 図形のドラッグ開始
		private void listView1_ItemDrag(object sender, ItemDragEventArgs e) {
			if (! (e.Item is ListViewItem) ) {
				return;
			}
			var sel = (ListViewItem)e.Item;
			var data = new ShapeData();
			// If serialization fails, CreateFromShape returns false and no drag starts. On success
			// the drag offers only the Copy effect.
			if (data.CreateFromShape((ShapeBase)sel.Tag)) {
				listView1.DoDragDrop(data, DragDropEffects.Copy);
			}
		}
	}// end class
}
