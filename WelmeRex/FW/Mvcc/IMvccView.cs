namespace WelmeRex.FW.Mvcc {
    /// <summary>
    /// MVCC Viewインタフェース
    /// </summary>
    public interface IMvccView<Tmodel> {
        /// <summary>
        /// Modelから更新要求が来た時に呼ばれるイベントハンドラ
        /// </summary>
        void OnUpdateModel(IMvccHint hint);
        /// <summary>
        /// すでにどこかのModelに結びついているか（read only)
        /// </summary>
        bool IsConnectedModel { get; }
        /// <summary>
        /// MVCCでこのViewが結びついているModel
        /// </summary>
        Tmodel Model { get; set; }
        /// <summary>
        /// Viewの破棄処理
        /// </summary>
        void Destroy();
    }
}
