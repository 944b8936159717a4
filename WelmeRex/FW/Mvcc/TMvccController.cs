using System;
using System.Collections.Generic;

namespace WelmeRex.FW.Mvcc {

    /// <summary>
    /// MVCC 汎用コントローラクラス
    /// </summary>
    public class TMvccController<Tmodel> : IMvccController {
        /// <summary>
        /// MVCC Undo用
        /// </summary>
        protected LinkedList<IMvccCommand> hist;
        /// <summary>
        /// MVCC Undo用
        /// </summary>
        protected LinkedList<IMvccCommand> redoes;
        /// <summary>
        /// 登録済みのModel
        /// </summary>
        protected Tmodel ref_model;

        /// <summary>
        /// Modelに処理を追加した時イベント
        /// </summary>
        public event MvccControllerEventHandler OnExecuteCommand;
        /// <summary>
        /// Undo時イベント
        /// </summary>
        public event MvccControllerEventHandler OnUndo;
        /// <summary>
        /// Redo時イベント
        /// </summary>
        public event MvccControllerEventHandler OnRedo;

        /// <summary>
        /// Undoの可能回数
        /// </summary>
        protected int undo_num = 100;
        /// <summary>
        /// 登録済みのModel
        /// </summary>
        public Tmodel RefModel { get { return ref_model; } }
        /// <summary>
        /// Undoの可能回数
        /// </summary>
        public int UndoNum {
            set { undo_num = value; }
            get { return undo_num; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TMvccController(Tmodel m) {
            ref_model = m;
            hist = new LinkedList<IMvccCommand>();
            redoes = new LinkedList<IMvccCommand>();
            OnExecuteCommand = null;
            OnUndo = null;
            OnRedo = null;
        }
        /// <summary>
        /// Modelにコマンドを追加する
        /// コマンドUndo可能
        /// </summary>
        public void ExecuteCommand(IMvccCommand com) {
            // Execute runs before the command is recorded, so a command that throws is never added
            // to the history and the redo list is kept.
            com.Execute();
            hist.AddLast(com);
            //redoバッファクリア
            redoes.Clear();
            //undo無効な古いコマンドを削除
            while (hist.Count > UndoNum) {
                hist.RemoveFirst();
            }
            //イベント通知
            if (null != OnExecuteCommand) {
                // Handlers receive the registered model, not the command's own target, and run
                // only after the history and redo list are updated.
                OnExecuteCommand(ref_model, com);
            }
        }
        /// <summary>
        /// Undoできるか(read only)
        /// </summary>
        public bool IsUndoable {
            get {
                return (0 < hist.Count) ? true : false;
            }
        }
        /// <summary>
        /// Undo
        /// </summary>
        public void Undo() {
            //Undo可能かどうかチェック（念のため）
            if (false == IsUndoable) {
                return;
            }
            //最後に追加されたコマンドオブジェクトを取得
            IMvccCommand com = hist.Last.Value;
            //Undo実行
            com.Undo();
            //現在のバッファ最後のコマンドの削除
            hist.RemoveLast();
            //Redoバッファに追加する
            redoes.AddLast(com);
            //イベント通知
            if (null != OnUndo) {
                OnUndo(ref_model, com);
            }
        }
        /// <summary>
        /// Redoできるか（read only)
        /// </summary>
        public bool IsRedoable {
            get {
                return (0 < redoes.Count) ? true : false;
            }
        }
        /// <summary>
        /// Redo
        /// </summary>
        public void Redo() {
            //redo可能かどうかチェック（念のため）
            if (false == IsRedoable) {
                return;
            }
            //最後のコマンドオブジェクトを取得
            IMvccCommand com = redoes.Last.Value;
            //実行
            com.Execute();
            //最後のコマンドオブジェクトをredoバッファから削除する
            redoes.RemoveLast();
            //実行済みのバッファに追加する
            hist.AddLast(com);
            //イベント通知
            if (null != OnRedo) {
                OnRedo(ref_model, com);
            }
        }

        /// <summary>
        /// Undo バッファクリアする
        /// </summary>
        public void ClearUndoBuffer() {
            // Only the history is cleared; commands waiting in the redo list can still be redone
            // afterwards.
            hist.Clear();
        }

        /// <summary>
        /// Modelに処理を追加した時イベント用デリゲート
        /// </summary>
        public delegate void MvccControllerEventHandler(Tmodel m, IMvccCommand com);
    }
}
