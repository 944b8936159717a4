namespace WelmeRex.FW.Mvcc {
    /// <summary>
    /// MVCC で使用するコマンドインタフェース 簡易型 .NET2.0～４．０用
    /// </summary>
    public interface IMvccCommand {
        /// <summary>
        /// MVCC用
        /// </summary>
        void Execute();
        /// <summary>
        /// MVCC用
        /// </summary>
        void Undo();
    }
}
