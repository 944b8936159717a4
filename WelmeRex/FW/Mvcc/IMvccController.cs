namespace WelmeRex.FW.Mvcc {
    /// <summary>
    /// MVCC インタフェース コントローラ用
    /// </summary>
    public interface IMvccController {
        /// <summary>
        /// MVCC用
        /// </summary>
        void ExecuteCommand(IMvccCommand com);
        /// <summary>
        /// MVCC用
        /// </summary>
        bool IsUndoable { get; }
        /// <summary>
        /// MVCC用
        /// </summary>
        void Undo();
        /// <summary>
        /// MVCC用
        /// </summary>
        bool IsRedoable { get; }
        /// <summary>
        /// MVCC用
        /// </summary>
        void Redo();
    }
}
