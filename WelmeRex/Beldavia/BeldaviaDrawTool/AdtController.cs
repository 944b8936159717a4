/*
 * Turns each editing request into a command object, built by that command type's CreateCommand
 * factory, and runs it through the base controller's ExecuteCommand. A null command stops the
 * request: bool methods return false, ID methods return null, nothing is executed and the model is
 * not marked. After a command runs, the model is marked modified and success or the new shape IDs
 * are returned. Undo and redo share one handler that redraws all views and marks the model
 * modified.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using WelmeRex.FW.Mvcc;
using WelmeRex.StdLib.BaseUtil;
using WelmeRex.ShapeLib.VEShapes;
using WelmeRex.DrawUtil.PageSettings;
using WelmeRex.Beldavia.SolriTia;

namespace WelmeRex.Beldavia.BeldaviaDrawTool
{
	/// <summary>
	/// AdtModel用のコントローラ
	/// </summary>
	public class AdtController : TMvccController<AdtModel>
	{
		/// <summary>
		/// Undo and redo register the same handler. The execute handler adds nothing to what each
		/// public method already does.
		/// </summary>
		public AdtController(AdtModel d) : base(d)
		{
			// メソッド登録
			OnExecuteCommand += new MvccControllerEventHandler(ExecuteCommandEvt);
			OnUndo += new MvccControllerEventHandler(UndoRedoEvt);
			OnRedo += new MvccControllerEventHandler(UndoRedoEvt);
		}

		// 専用コマンドを実行した時の処理
		public void ExecuteCommandEvt(AdtModel doc, IMvccCommand com)
		{
			// Does nothing, because each public command method below marks the model modified
			// itself right after ExecuteCommand.
			return;
		}

		// アンドゥ・リドゥ時の処理
		public void UndoRedoEvt(AdtModel doc, IMvccCommand com)
		{
			// The hint carries no shape, so views must redraw from the whole model rather than a
			// single changed shape. Undo and redo change the document, so it is marked modified.
			doc.UpdateAllViews(new HintUndoRedo(null));
			doc.SetModify();
		}

		/// <summary>
		/// 図面サイズ設定の更新。
		/// </summary>
		/// <param name="pss">図面サイズ設定</param>
		public bool PageUpdate(PageSizeSetting pss)
		{
			// A null command means no change is made and false is returned. Only a non-null
			// command is executed and marks the model modified.
			CmdPageUpdate com = CmdPageUpdate.CreateCommand(RefModel, pss);
			if (com == null) return false;

			ExecuteCommand(com);
			RefModel.SetModify();

			return true;
		}

		/// <summary>
		/// 図形の追加。
		/// </summary>
		/// <param name="shp">追加用の図形</param>
		/// <returns>図形の作成に成功した場合はその図形ID、それ以外はnull。</returns>
		public string ShapeAdd(ShapeBase shp)
		{
			CmdShapeAdd com = CmdShapeAdd.CreateCommand(RefModel, shp);
			if (com == null) return null;

			ExecuteCommand(com);
			RefModel.SetModify();

			// The ID comes from the command object, not from the shp argument.
			return com.ShapeID;
		}
		
		/// <summary>
		/// 複数図形の追加。
		/// </summary>
		/// <param name="shps">追加用の図形列</param>
		/// <returns>図形の作成に成功した場合はその図形ID（逆順）、それ以外はnull。</returns>
		public List<string> ShapeAdd(List<ShapeBase> shps)
		{
			CmdShapesAdd com = CmdShapesAdd.CreateCommand(RefModel, shps);
			if (com == null) return null;

			ExecuteCommand(com);
			RefModel.SetModify();

			// Capacity matches add_shapes. Uids are copied in that list's order, so the result
			// follows the command's ordering, not necessarily the order of shps.
			List<string> ret = new List<string>(com.add_shapes.Count);

			foreach (ShapeBase s in com.add_shapes) {
				ret.Add(s.Uid);
			}

            return ret;
        }


        /// <summary>
        /// 図形の更新を行う。
        /// </summary>
        /// <param name="shp">更新用の図形</param>
        /// <returns></returns>
        public bool ShapeUpdate(ShapeBase shp)
		{
			CmdShapeUpdate com = CmdShapeUpdate.CreateCommand(RefModel, shp);
			if (com == null) return false;

			ExecuteCommand(com);
			RefModel.SetModify();

			return true;
		}

        /// <summary>
        /// 図形の更新を行う。
        /// </summary>
        /// <param name="shp">更新用の図形</param>
        /// <param name="oldUid">古い図形のUID</param>
        /// <returns></returns>
        public bool ShapeUpdate(ShapeBase shp, string oldUid)
        {
            // This follows the same flow as the single-argument overload, except that oldUid is
            // also handed to the command factory.
            CmdShapeUpdate com = CmdShapeUpdate.CreateCommand(RefModel, shp, oldUid);
            if (com == null) return false;

            ExecuteCommand(com);
            RefModel.SetModify();

            return true;
        }

        /// <summary>
        /// 図形の移動処理
        /// </summary>
        /// <param name="shps">操作対象の図形列</param>
        /// <param name="ptDelt">移動差分値。</param>
        /// <returns></returns>
        public bool ShapeMove(List<VEShape> shps, Point ptDelt)
		{
			// ptDelt is an offset, not a position: (5, -3) means a shift of 5 in X and -3 in Y.
			CmdShapeMove com =
				CmdShapeMove.CreateCommand(RefModel, shps, ptDelt);
			if (com == null) return false;

			ExecuteCommand(com);
			RefModel.SetModify();

			return true;

		}

		/// <summary>
		/// 図形の削除処理
		/// </summary>
		/// <param name="shps">操作対象の図形列</param>
		/// <returns></returns>
		public bool ShapeDelete(List<VEShape> shps)
		{
			// The whole list goes into one command, so one undo covers every listed shape.
			CmdShapesDelete com =
				CmdShapesDelete.CreateCommand(RefModel, shps);
			if (com == null) return false;

			ExecuteCommand(com);
			RefModel.SetModify();

			return true;

		}

		/// <summary>
		/// 図形のＺ順序を可能な限り最上位へ移動する。
		/// </summary>
		/// <param name="shps">図形列</param>
		/// <returns></returns>
		public bool ShapeZMoveTop(List<VEShape> shps)
		{
			// Top and back moves use the same command type and differ only in which factory is
			// called.
			CmdShapeZMove com =
				CmdShapeZMove.CreateCommandTop(RefModel, shps);
			if (com == null) return false;

			ExecuteCommand(com);
			RefModel.SetModify();

			return true;

		}

		/// <summary>
		/// 図形のＺ順序を可能な限り最下位へ移動する。
		/// </summary>
		/// <param name="shps">図形列</param>
		/// <returns></returns>
		public bool ShapeZMoveBack(List<VEShape> shps)
		{
			CmdShapeZMove com =
				CmdShapeZMove.CreateCommandBack(RefModel, shps);
			if (com == null) return false;

			ExecuteCommand(com);
			RefModel.SetModify();

			return true;

		}

		/// <summary>
		/// 図形の文字列更新を行う。
		/// </summary>
		/// <param name="sid">図形ID</param>
		/// <param name="txt">文字列</param>
		/// <returns></returns>
		public bool ShapeUpdateText(string sid, string txt)
		{
			CmdShapeTextUpdate com = CmdShapeTextUpdate.CreateCommand(RefModel, sid, txt);
			if (com == null) return false;

			ExecuteCommand(com);
			RefModel.SetModify();

			return true;
		}

		/// <summary>
		/// 複数図形の文字列更新を行う。
		/// </summary>
		/// <param name="dats">更新対象の図形ID、その図形IDに対する文字列更新データ列</param>
		/// <returns></returns>
		public bool ShapesUpdateText(List<Pack2<string, string>> dats)
		{
			// Each pair holds a shape ID and its new text. All the pairs go into one command.
			CmdShapesTextUpdate com = CmdShapesTextUpdate.CreateCommand(RefModel, dats);
			if (com == null) return false;

			ExecuteCommand(com);
			RefModel.SetModify();

			return true;
		}
		/// <summary>
		/// 図形のカスタムデータを更新する。
		/// </summary>
		/// <param name="shp">図形</param>
		/// <param name="cd">カスタムデータ</param>
		/// <returns></returns>
		public bool CustomDataUpdate(ShapeBase shp, SortedList<string, string> cd)
		{
			CmdCustomDataUpdate com =
				CmdCustomDataUpdate.CreateCommand(RefModel, shp, cd);
			if (com == null) return false;

			ExecuteCommand(com);
			RefModel.SetModify();

			return true;
		}

		/// <summary>
		/// 複数図形のカスタムデータを一括更新する。。
		/// </summary>
		/// <param name="dats">目的の図形ID、図形ID指定のカスタムデータ列。</param>
		/// <returns></returns>
		public bool CustomDatasUpdate(List<Pack2<string, SortedList<string, string>>> dats)
		{
			// One command carries every pair of shape ID and custom data, so the whole batch is
			// undone together.
			CmdCustomDatasUpdate com =
				CmdCustomDatasUpdate.CreateCommand(RefModel, dats);
			if (com == null) return false;

			ExecuteCommand(com);
			RefModel.SetModify();

			return true;
		}

		/// <summary>
		/// 複数図形の置換を行う。
		/// </summary>
		/// <param name="addShapes">置き換え後</param>
		/// <param name="deleteShapes">置き換え前</param>
		/// <returns>追加した図形IDのリスト</returns>
		public IReadOnlyList<string> ShapeReplace(IReadOnlyList<ShapeBase> addShapes, IReadOnlyList<ShapeBase> deleteShapes)
        {
			// Unlike the bool methods, failure here is reported as null rather than as an empty
			// list.
			CmdShapeReplace com = CmdShapeReplace.CreateCommand(RefModel, addShapes, deleteShapes);
			if (com == null) return null;

			ExecuteCommand(com);
			RefModel.SetModify();

			// The IDs are read from the command after it has run, not from addShapes.
			return com.GetAddedShapeIDs();
		}
		public IReadOnlyList<string> ShapeReplace(IReadOnlyList<ShapeBase> addShapes, ShapeBase deleteShape)
		{
            // Wraps the single shape in a one-element array and delegates, so every overload
            // shares one code path.
            return ShapeReplace(addShapes, new ShapeBase[] { deleteShape });
        }
		public IReadOnlyList<string> ShapeReplace(ShapeBase addShape, ShapeBase deleteShape)
		{
            // Both shapes become one-element arrays before delegating to the list overload.
            return ShapeReplace(new ShapeBase[] { addShape }, new ShapeBase[] { deleteShape });
        }

    }
}
