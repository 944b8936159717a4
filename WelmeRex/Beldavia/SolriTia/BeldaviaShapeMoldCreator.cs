using WelmeRex.DrawUtil.DrawFW;
using WelmeRex.DrawUtil.LogicalScalings;
using WelmeRex.ShapeLib.VEShapeMolds;
using System.Windows.Forms;

namespace WelmeRex.Beldavia.SolriTia
{
		/// <summary>
		/// 図形型板を作成するクラス。基本的にはVEShapeMoldCreatorと同じ定義を行う
		/// </summary>
		public class BeldaviaShapeMoldCreator : VEShapeMoldCreator
		{
				/// <summary>
				/// 初期化
				/// </summary>
				public BeldaviaShapeMoldCreator()
				{
						// Swapping in the BELDAVIA edge mold creator lets extension edges such as the
						// calendar get molds.
						em_creator = new BeldaviaEdgeMoldCreator();
				}

				/// <summary>
				/// Graphics的パスのプールを積んでおくためのオブジェクト
				/// </summary>
				public PathPool RefPool
				{
						// The pool lives on the edge mold creator; callers set it before creating
						// molds and clear it after disposing the pool.
						get => em_creator.RefPool;
						set => em_creator.RefPool = value;
				}
		}
}
