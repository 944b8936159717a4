namespace WelmeRex.DrawUtil.GdiUtils
{
    /// <summary>
    /// パラメータから GDI オブジェクトを作成する。作成されたオブジェクトは呼び出し側が解放する。
    /// </summary>
    /// <typeparam name="T">作成する GDI オブジェクトの型</typeparam>
    public interface IGdiObjectCreator<T>
    {
        /// <summary>
        /// GDI オブジェクトを作成する。
        /// </summary>
        /// <returns>作成された GDI オブジェクト</returns>
        T CreateGdiObject();
    }
}
