namespace WelmeRex.FW.Mvcc {
    /// <summary>
    /// MVCC の Common 定義
    /// </summary>
    public static class MvccConst {
        /// <summary>
        /// MvccModelにおいて、Saveの結果（複数あるのはViewの数だけ結果があるので、drill down)
        /// </summary>
        public enum SaveResults {
            /// <summary>
            /// Viewで未変更で、Saveしなくてよい
            /// </summary>
            NotNeed = 0,
            /// <summary>
            /// Save成功
            /// </summary>
            Success,
            /// <summary>
            /// Save失敗
            /// </summary>
            Failuer,
            /// <summary>
            /// Saveキャンセル
            /// </summary>
            Cancel
        }
    }
}
