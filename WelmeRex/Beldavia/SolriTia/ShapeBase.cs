#if DEBUG
#endif

using System;
using System.Collections.Generic;
using System.Drawing;

using System.Windows.Forms;
using System.IO;

using WelmeRex.StdLib.ExIOs;
using WelmeRex.StdLib.UniqueIDs;

using WelmeRex.ShapeLib.VEShapes;
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.ShapeLib.VEShapeElements;




namespace WelmeRex.Beldavia.SolriTia
{
	/// <summary>
	/// AIESで使う全ての形の基本クラスです。
	/// </summary>
	public abstract class ShapeBase : VEIShape
	{
		/// <summary>
		/// 図形の分類
		/// </summary>
		public enum ShapeKinds
		{
			Unknown = 0,

			Lines = 1,
			Curve = 2,
			Polygon = 3,
			ClosedCurve = 4,
			Rectangle = 5,
			Ellipse = 6,
			TextRect = 7,
			TextLine = 8,
			
			Group = 100,

			MetaFile = 101,
			Bitmap = 102,
			Pdf = 103,

			StarPolygon = 104,
			Gear = 105,

			SpecialLines = 106,


			ArrowLine = 107,

			Calendar = 108,
		}

		//
		// abstract public property
		//

		/// <summary>
		/// 図形の分類番号
		/// </summary>
		public abstract int ShapeKind { get; }

		/// <summary>
		/// 図形タイプの完全名を得る
		/// </summary>
		/// <returns></returns>
		public abstract string BaseName { get; }

		/// <summary>
		/// スクリーン上に表示する文字列
		/// </summary>
		public abstract string ShapeDispName { get; }


		//
		// コンストラクタ
		//

		public ShapeBase()
		{
			this.CustomData = null;
		}


		//
		// public property
		//

		/// <summary>
		/// カスタム・データ
		/// </summary>
		public SortedList<string, string> CustomData { get; set; }

		/// <summary>
		/// 図形のロック IsLocked == false の図形は、画面の矩形ビューのドラッグ・アンド・ドロップで複製が作られる
		/// </summary>
		public bool IsLocked { get; set; }


		//
		// public method
		//

		/// <summary>
		/// 分割された各図形で、1つの頂点 vid が移動された時、
		/// 他の頂点を移動して外接長方形を維持するようにするには
		/// virtual メソッド UpdateByVertex() を override して、ここに
		/// 移動させる他の頂点処理を書きます。
		/// </summary>
		/// <param name="vid"></param>
		/// <param name="canDelete"></param>
		/// <returns></returns>
		public virtual bool UpdateByVertex(string vid, bool canDelete)
		{
			return false;
		}

		/// <summary>
		/// 独自。通常の Move と異なり、インデックスに従って動かします
		/// </summary>
		/// <param name="p"></param>
		public virtual void MoveIndexed(Point delt, bool do_disconnect = true)
		{
			this.Vertexes.ForEach((vert) =>
				{
					Point wk_pt = vert.GetPos(this);
					Point wk_pt2 = new Point(wk_pt.X + delt.X, wk_pt.Y + delt.Y);

					vert.SetPos(this, wk_pt2, false);
				}
			);
		}

		/// <summary>
		/// 開始頂点
		/// </summary>
		/// <returns></returns>
		public virtual VEVertex GetVertexSP()
		{
			return null;
		}

		/// <summary>
		/// 終点
		/// </summary>
		/// <returns></returns>
		public virtual VEVertex GetVertexEP()
		{
			return null;
		}

		/// <summary>
		/// SHAPELIB2007P7 外部
		/// 形本体を直接構成するエッジを得る。
		/// 複数のエッジと複数頂点で形が構成されている場合はオーバーライドしなくてはならない。
		/// 形がエッジにより構成されている場合、それを出力し、それ以外は null を返す
		/// 継承したクラスでオーバーライドして、このクラスに必要なエッジを返す
		/// </summary>
		/// <returns>本体の接続線。または null</returns>
		public virtual VEEdge GetMainEdge()
		{
			return null;
		}

		/// <summary>
		/// 独自仕様。本体の構成要素となる頂点を返す。
		/// </summary>
		/// <returns></returns>
		public virtual List<VEVertex> GetMainLineVertex()
		{
			return new List<VEVertex>();
		}


		/// <summary>
		/// 頂点用ｕｉｄを得る pfix には頭に付ける文字を入れる
		/// </summary>
		/// <param name="pfix"></param>
		/// <returns></returns>
		public virtual string CreateVertexUID(string pfix = null)
		{
			for(int i = 0; i < 2000000000; i++)
			{
				string uid = null;
				if(!string.IsNullOrEmpty(pfix))
				{
					uid = string.Copy(pfix);
					uid += "_";
					uid += i.ToString();
				}
				else
				{
					uid = i.ToString();
				}
				if(!verts.Dic.ContainsKey(uid))
				{
					return uid;
				}
			}
			return null;
		}

		//
		// 入出力
		//

		public override void Write(BinaryWriter w)
		{
			base.Write(w);

			int ver = 2;
			w.Write(ver);

			this.WriteCustomData(w);

			w.Write(this.IsLocked);
		}


		public override void Read(BinaryReader r)
		{
			base.Read(r);

			if(_read_old_ver) return;

			int ver = r.ReadInt32();
			if(ver != 2) throw new VerException(typeof(ShapeBase)); // SPEC 0117 ESアイテムのタグ

			this.CustomData = ReadCustomData(r);

			this.IsLocked = r.ReadBoolean();
		}


		public static bool _read_old_ver = false;


		public void WriteCustomData(BinaryWriter w)
		{
			if(this.CustomData != null)
			{
				w.Write(true);

				w.Write(this.CustomData.Count);
				foreach(string key in this.CustomData.Keys)
				{
					string value = this.CustomData[key];
					w.Write(key);
					w.Write(value);
				}
			}
			else
			{
				w.Write(false);
			}
		}

		public static SortedList<string, string> ReadCustomData(BinaryReader r)
		{
			bool hasCustomData = r.ReadBoolean();
			if(hasCustomData)
			{
				int n_custom_data = r.ReadInt32();
				if(n_custom_data < 0) throw new InvalidDataException();
				SortedList<string, string> customData = new SortedList<string,string>();
				for(int i = 0; i < n_custom_data; i++)
				{
					string key = r.ReadString();
					string value = r.ReadString();
					customData.Add(key, value);
				}
				return customData;
			}
			else
			{
				return null;
			}
		}


		/// <summary>
		/// 仮想配置と主要データをクローンする
		/// </summary>
		/// <param name="src"></param>
		public virtual void CopyResource(VEShape src)
		{
			VEVertexes vertes = (VEVertexes)src.Vertexes;
			VEEdges edges = (VEEdges)src.Edges;

			verts = (VEVertexes)vertes.Clone();
			this.edges = (VEEdges)edges.Clone();
			this.Uid = src.Uid;

			this.Vertexes.UpdateAllRefShape(this);
			this.Edges.UpdateAllRefShape(this);

			verts.UidCreator = UidStringTool.MakeUniqueID; // SPEC0102 クローンしなおしたので設定が消えた
			this.edges.UidCreator = UidStringTool.MakeUniqueID;
		}

		/// <summary>
		/// クローンの反対処理を行う
		/// </summary>
		/// <param name="src"></param>
		/// <returns></returns>
		public override bool CopyMember(object src)
		{
			if((src is ShapeBase) == false) return false;
			base.CopyMember(src);

			ShapeBase obj2 = (ShapeBase)src;
			this.CustomData = CloneCustomData(obj2.CustomData);
			this.IsLocked = obj2.IsLocked;
			return true;
		}

		/// <summary>
		/// カスタム データをクローンする
		/// </summary>
		/// <param name="src"></param>
		/// <returns></returns>
		public static SortedList<string, string> CloneCustomData(SortedList<string, string> src)
		{
			if(src == null) return null;

			SortedList<string, string> ret = new SortedList<string,string>(src.Count);
			foreach(string key in src.Keys)
			{
				string val = src[key];
				if(val == null) val = "";
				ret.Add(string.Copy(key), string.Copy(val));
			}

			return ret;
		}


		/// <summary>
		/// 等価判定。ShapeBase 専用
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		protected override bool equals_impl(object obj)
		{
			if(obj is ShapeBase == false) return false;
			if(base.equals_impl(obj) == false) return false;
			ShapeBase obj2 = (ShapeBase)obj;

			if(IsEqualsCustomData(this.CustomData, obj2.CustomData) == false) return false;

			if(this.IsLocked != obj2.IsLocked) return false;

			return true;
		}

		public static bool IsEqualsCustomData(SortedList<string, string> obj1, SortedList<string, string> obj2)
		{
			if(obj1 == null && obj2 == null) return true;

			if(obj1 != null && obj2 != null)
			{
				if(obj1.Count != obj2.Count) return false;

				foreach(string key1 in obj1.Keys)
				{
					if(obj2.ContainsKey(key1) == false) return false;

					string val1 = obj1[key1];
					string val2 = obj2[key1];

					if(val1 != val2) return false;
				}

				return true;
			}

			return false;
		}


		public static bool IsLockedShape(IVEShape shp)
		{
			ShapeBase shp2 = shp as ShapeBase;
			if(shp2 == null) return false;

			return shp2.IsLocked;
		}
	}
}
