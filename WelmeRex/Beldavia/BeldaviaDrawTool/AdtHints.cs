/*
 * Hint classes that the document sends to its views through UpdateAllViews, each telling the views
 * what changed. Every hint passes an Invalid_Option to the AdtHint base. HintShapeID carries a
 * list of IDs, HintMoldDestroy carries one ID, and the rest carry none.
 */
using System.Collections.Generic;

namespace WelmeRex.Beldavia.BeldaviaDrawTool
{
	/// <summary>
	/// 図形の表示領域が変わったことを通知する。ビューはこれらの図形の領域を再描画する。
	/// </summary>
	internal class HintShapeID : AdtHint
	{
		public HintShapeID(object v) : base(v, Invalid_Option.trust_receiver)
		{
			ShapeIDs = new List<string>();
		}

		public List<string> ShapeIDs { get; }

		public static HintShapeID Create(string id)
		{
			// Create builds a hint with a null first argument and a single ID; the list can take
			// more IDs afterward, since it is mutable.
			HintShapeID h = new HintShapeID(null);
			h.ShapeIDs.Add(id);
			return h;
		}
	}

	/// <summary>
	/// 図形の表示形状(モールド)を破棄させる。次に必要になった時に作り直される。
	/// </summary>
	internal class HintMoldDestroy : AdtHint
	{
		public HintMoldDestroy(object v, string id) : base(v, Invalid_Option.no_invalid)
		{
			ShapeID = id;
		}

		public string ShapeID { get; }

		public static HintMoldDestroy Create(string id)
		{
			return new HintMoldDestroy(null, id);
		}
	}

	/// <summary>
	/// アンドゥ・リドゥ後。ビューは選択を解除して全体を再描画する。
	/// </summary>
	internal class HintUndoRedo : AdtHint
	{
		public HintUndoRedo(object v) : base(v, Invalid_Option.force_invalid)
		{
		}
	}

	/// <summary>
	/// ページサイズ・余白が変わった。ビューはページ領域を更新して再描画する。
	/// </summary>
	internal class HintPageSet : AdtHint
	{
		public HintPageSet(object v) : base(v, Invalid_Option.force_invalid)
		{
		}
	}

	/// <summary>
	/// すべての図形の表示形状を破棄させる（新規文書）。
	/// </summary>
	internal class HintMoldDestroyAll : AdtHint
	{
		public HintMoldDestroyAll() : base(null, Invalid_Option.no_invalid)
		{
		}
	}

	/// <summary>
	/// すべての図形の表示形状を作成させる（ファイルを開いた後）。
	/// </summary>
	internal class HintMoldCreateAll : AdtHint
	{
		public HintMoldCreateAll() : base(null, Invalid_Option.no_invalid)
		{
		}
	}
}
