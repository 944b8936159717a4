namespace WelmeRex.ShapeLib.VEShapes
{
    using System.Drawing;
    using StdLib.BaseUtil;
    using ShapeLib.VEShapeCommons;

    /// <summary>
    /// VEGetVertsExtend の拡張頂点操作
    /// </summary>
    public interface IVEExtendableVertex
    {
        /// <summary>
        /// オブジェクト生成時に矢印開始終了位置を明示する場合によるtrue
        /// </summary>
        bool IsFixed
        {
            get;
            set;
        }

        /// <summary>
        /// 許容する最小絶対頂点数
        /// </summary>
        int MinVertexNum
        {
            get;
            set;
        }

        /// <summary>
        /// 許容する最大頂点数
        /// </summary>
        int MaxVertexNum
        {
            get;
            set;
        }

        /// <summary>
        /// 拡張で頂点を追加できるかどうかの取得
        /// </summary>
        bool IsExtendableAdd
        {
            get;
        }

        /// <summary>
        /// 拡張で頂点を削除できるかどうかの取得
        /// </summary>
        bool IsExtendableRemove
        {
            get;
        }

        /// <summary>
        /// 拡張頂点の追加
        /// </summary>
        bool ExtendVertexAdd(int idx, string add_vert_id);

        /// <summary>
        /// 拡張頂点挿入
        /// </summary>
        bool ExtendVertexInsert(int idx, string add_vert_id);

        /// <summary>
        /// 拡張頂点の削除
        /// </summary>
        bool ExtendVertexRemove(int idx);

        /// <summary>
        /// 拡張頂点の取得
        /// </summary>
        Point[] ExtendVertexGetPoints(IVEShape shp, int idx);
    }
}
