namespace WelmeRex.ShapeLib.VEShapes
{
    /// <summary>
    /// VEV（Draw体系バージョンSTD）の定数
    /// </summary>
    public static class VEShapeConst
    {
        /// <summary>
        /// 位置移動操作種類
        /// </summary>
        public enum PosOP
        {
            NormalMove,         //通常の移動操作
            EditMove,           //編集中での移動
            ShapeMove           //図形セット全体を移動する 
        }
    }
}
