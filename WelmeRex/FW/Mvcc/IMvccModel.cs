using System;
using System.Collections.Generic;

namespace WelmeRex.FW.Mvcc {
    /// <summary>
    /// MVCC Modelインタフェース
    /// </summary>
    public interface IMvccModel<Tview> {
        /// <summary>
        /// Modelが所持するViewをすべて更新する
        /// </summary>
        bool UpdateAllViews(IMvccHint hint);
        /// <summary>
        /// このModelに結びついている全Viewのread only Listプロパティ
        /// </summary>
        List<Tview> Views { get; }
        /// <summary>
        /// このModelに結びついたViewを定義Listに追加する
        /// </summary>
        Int32 AddView(Tview view);
        /// <summary>
        /// このModelに結びついたViewを定義Listから削除する
        /// </summary>
        bool RemoveView(Tview view);
    }
}
