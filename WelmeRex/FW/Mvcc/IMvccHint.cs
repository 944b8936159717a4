namespace WelmeRex.FW.Mvcc {
    /// <summary>
    /// MVCC ヒント用インタフェース
    /// について、モデルの更新情報（ヒント）を定義している。
    /// 必要に応じて、このIHintを継承して更新範囲を表現する。
    /// c.f. 高水準ドリルダウン
    /// </summary>
    public interface IMvccHint {
        /// <summary>
        /// MVCCでViewがモデルにアクセス時の情報
        /// </summary>
        object SourceView { get; set; }
    }
}
