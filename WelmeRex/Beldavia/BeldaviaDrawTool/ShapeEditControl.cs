/*
 * Shows one shape's type name, uid, lock flag and main-edge vertex positions, then writes the
 * edits back. SetData must run first: it stores the original uid and the document's uid map that
 * CheckInputError compares against. It also builds the point list that the grid edits in place.
 * GetData copies the lock flag and the grid positions back to the shape and sets the uid last.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using WelmeRex.Beldavia.SolriTia;
using WelmeRex.ShapeLib.VEShapes;

namespace WelmeRex.Beldavia.BeldaviaDrawTool {
	public partial class ShapeEditControl : UserControl {
		//////////////////////////////////////////////////////////////////////////
		protected List<PointItem> _pointItems;
		/// <summary>
		/// Document shapes keyed by uid, used here only to detect a uid clash.
		/// </summary>
		protected Dictionary<string, VEShape> _refDocShapes;
		protected string _oldShapeUid;
		//////////////////////////////////////////////////////////////////////////
		public enum ErrorCodes {
			NoError,
			NeedInputUid,
			ExistUid,
		}
		//////////////////////////////////////////////////////////////////////////
		// 座標用アイテム
		public class PointItem {
			/// <summary>
			/// The grid binds its columns to X and Y by property name. ID records which vertex each
			/// row writes back to in GetData.
			/// </summary>
			public string ID { get; set; }
			public int X { get; set; }
			public int Y { get; set; }
			public Point Pos { get { return new Point( X, Y ); } }

			public PointItem() {}
			public PointItem (string argId, Point pt) {
				this.ID = argId;
				this.X = pt.X;
				this.Y = pt.Y;
			}
		}
		//////////////////////////////////////////////////////////////////////////
		public ShapeEditControl() {
			this.InitializeComponent();
			// Stops the grid from adding columns for ID and Pos, leaving only the two designer
			// columns bound to X and Y.
			this.gridPos.AutoGenerateColumns = false;
		}
		public void SetData(ShapeBase shp, Dictionary<string,VEShape> shps) {
			this.textBoxName.Text = shp.ShapeDispName;
			this.textBoxUid.Text = shp.Uid;
			this._oldShapeUid = shp.Uid;
			this.checkBoxLock.Checked = shp.IsLocked;
			_refDocShapes = shps;

			// 座標リストを作る
			var ids = shp.GetMainEdge().VertexIDs;
			this._pointItems = new List<PointItem>(ids.Count);
			foreach (string id in ids) {
				var ptAt = shp.Vertexes.GetByID(id);
				var pt = ptAt.GetPos(shp);
				var item = new PointItem(id, pt);
				this._pointItems.Add(item);
			}
			this.gridPos.DataSource = this._pointItems;

		}
		public
		ErrorCodes CheckInputError() {
			// UIDをチェック
			var uid = this.textBoxUid.Text.Trim();
			if (uid.Length == 0) {
				return ErrorCodes.NeedInputUid;
			}
			// An unchanged uid skips the lookup, because the shape's own entry is in the map. For
			// example, keeping "A" passes, while renaming to an existing "B" returns ExistUid.
			if (uid != this._oldShapeUid) {
				if (_refDocShapes.ContainsKey(uid)) {
					return ErrorCodes.ExistUid;
				}
			}
			return ErrorCodes.NoError;
		}
		public void GetData(ShapeBase shp) {
			shp.IsLocked = this.checkBoxLock.Checked;
			foreach (var pitem in this._pointItems) {
				shp.Vertexes.GetByID(pitem.ID).SetPos(shp, pitem.Pos, true);
			}

			// UIDは最後に設定（他のshpのチェックがかかるため）
			var uid = this.textBoxUid.Text.Trim();
			// GetData performs no uniqueness check of its own; the checks live in CheckInputError.
			if (uid != this._oldShapeUid) {
				shp.Uid = uid;
				shp.UpdateRefShape();
				// Storing the new uid means a second GetData with the same text leaves Uid and its
				// references alone.
				this._oldShapeUid = uid;
			}
		}
		// 座標変更エラー
		private
		void gridPos_DataError(object sender, DataGridViewDataErrorEventArgs e) {
			if (e.Exception != null) {	// 数値以外の値が入力された
				MessageBox.Show(this, string.Format("数値のみ入力できます。範囲 {0}から{1}",Int32.MinValue,Int32.MaxValue), "エラー", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				e.Cancel = false;	// 抑制
			}
		}
	}
}
