/*
 * Describes a star polygon by radius, count of tops, step between joined tops, axis scales and
 * rotation, and turns it into point lists. GetTops places the tops on an ellipse around the
 * origin. GetPolygon walks them by NextTopStep and splits the walk into separate figures, and its
 * centered overload shifts those figures to a given point. Write and Read store the seven
 * properties in a fixed order behind a version number, and Clone and Equals cover all seven.
 */
using WelmeRex.StdLib.ExIOs;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;


namespace WelmeRex.Beldavia.SolriTia {
	/// <summary>
	/// スターポリゴンを定義する。
	/// </summary>
	public class StarPolygonParameter : ICloneable {
		public int Radius { get; set; } = 0;
		public int NumOfTops { get; set; } = 0;

		/// <summary>
		/// 次の頂点を探すまでのステップ数。
		/// 1 ステップなら、隣りの点を表示。
		/// </summary>
		public int NextTopStep { get; set; } = 0;
		public double ScaleX { get; set; } = 0;
		public double ScaleY { get; set; } = 0;
		public double RotationDegree { get; set; } = 0;
		public bool IsCurve { get; set; } = false;

		public StarPolygonParameter() {
		}

		public Point[] GetTops() {
			// A NumOfTops of 0 gives an empty array, and a negative value makes this array
			// creation throw.
			var pts = new Point[this.NumOfTops];
			// Converts the rotation from degrees to radians.
			var rad = (this.RotationDegree / 360.0) * System.Math.PI * 2;

			for(int i = 0; i < this.NumOfTops; i++) {
				// Tops are spaced evenly by 2π/NumOfTops; e.g. with 4 tops and i = 1, th = π/2, so
				// x = Radius*ScaleX and y = 0, the rightmost top before rotation.
				var th	= System.Math.PI * 2 / this.NumOfTops * i;		// 角度

				// 0 時方向スタートで初頂点開始
				var y	= -System.Math.Cos(th) * this.Radius * this.ScaleY;
				var x	=  System.Math.Sin(th) * this.Radius * this.ScaleX;

				// 回転 : Y は下方向が正なので 回転した時の符号が上方向は負に合わせる
				var rx	= x * System.Math.Cos(rad) - y * System.Math.Sin(rad);
				var ry	= x * System.Math.Sin(rad) + y * System.Math.Cos(rad);

				// Coordinates are rounded to whole integers only after rotation.
				var p	= new Point((int)System.Math.Round(rx), (int)System.Math.Round(ry));
				pts[i]	= p;
			}

			return pts;
		}

		/// <summary>
		/// 2 次元 ポリゴン 、三角形などのリストを返す。
		///   星型はクロスして多角形を描く、小さな多角形へ分離する。
		/// </summary>
		/// <returns></returns>
		public List<List<Point>> GetPolygon() {
			var tops = GetTops();
			var topsPolygon = new List<Point>();
			var topsPolygons = new List<List<Point>>();

			int baseStep = 0;
			var visited = new SortedSet<int>();
			for (int i = 0; i < tops.Length; i++) {
				// Steps through tops by NextTopStep, offset by baseStep; on reaching a visited top
				// it closes the current figure and restarts one top further on. E.g. 5 tops, step
				// 2: 0,2,4,1,3 in one figure; 6 tops, step 2: 0,2,4, then 3*2%6 = 0 is visited, so
				// baseStep becomes 1 and the second figure is 1,3,5.
				int nextStep = (i * this.NextTopStep + baseStep) % tops.Length;
				if (visited.Contains(nextStep)) {
					baseStep++;
					nextStep = (i * this.NextTopStep + baseStep) % tops.Length;
					// 前に戻ったということは、多角形画終わったということ。
					topsPolygons.Add(topsPolygon);
					topsPolygon = new List<Point>();
				}
				visited.Add(nextStep);
				topsPolygon.Add(tops[nextStep]);
			}
			// Adds the last figure; with no tops the loop never runs and the result is an empty
			// list.
			if (topsPolygon.Count > 0) {
				topsPolygons.Add(topsPolygon);
			}

			return topsPolygons;
		}

		/// <summary>
		/// 中心点を特定してポリゴンを取得する
		/// </summary>
		/// <param name="centerPoint"></param>
		/// <returns></returns>
		public List<Point[]> GetPolygon(Point centerPoint) {
			var tops = GetPolygon();
			var pts = new List<Point[]>();
			
			foreach(var top in tops) {
				for(int i = 0; i < top.Count; i++) {
					// Points are shifted in place on the lists GetPolygon just built, then copied
					// into arrays.
					top[i] = new Point(top[i].X + centerPoint.X, top[i].Y + centerPoint.Y);
				}
				pts.Add(top.ToArray());
			}

			return pts;
		}

		public void Write(BinaryWriter w) {
			// Version 1 layout is three ints, three doubles, then a bool, and Read expects exactly
			// this order.
			var ver = 1;
			w.Write(ver);
			w.Write(this.Radius);
			w.Write(this.NumOfTops);
			w.Write(this.NextTopStep);
			w.Write(this.ScaleX);
			w.Write(this.ScaleY);
			w.Write(this.RotationDegree);
			w.Write(this.IsCurve);
		}

		public void Read(BinaryReader r) {
			var ver = r.ReadInt32();
			// Any other version stops the read with VerException before any property is changed.
			if (ver != 1) {
				throw new VerException(typeof(StarPolygonParameter));
			}
			this.Radius			= r.ReadInt32();
			this.NumOfTops		= r.ReadInt32();
			this.NextTopStep	= r.ReadInt32();
			this.ScaleX			= r.ReadDouble();
			this.ScaleY			= r.ReadDouble();
			this.RotationDegree	= r.ReadDouble();
			this.IsCurve		= r.ReadBoolean();
		}

		public static StarPolygonParameter ReadCreate(BinaryReader r) {
			var o = new StarPolygonParameter();
			o.Read(r);
			return o;
		}

		public object Clone() {

			return new StarPolygonParameter() {
				Radius					= this.Radius,
				NumOfTops				= this.NumOfTops,
				NextTopStep				= this.NextTopStep,
				ScaleX					= this.ScaleX,
				ScaleY					= this.ScaleY,
				RotationDegree			= this.RotationDegree,
				IsCurve					= this.IsCurve,
			};
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}
		public override bool Equals(object obj) {
			// Requires the exact same runtime type, so a subclass instance never equals a base
			// instance.
			if (obj == null || this.GetType() != obj.GetType()) {
				return false;
			}
			return this.equals_impl(obj);
		}

		protected bool equals_impl(object obj) {
			if (!(obj is StarPolygonParameter)) {
				return false;
			}

			var o = (StarPolygonParameter)obj;

			// Doubles are compared with ==, so scales or rotations that differ only by rounding
			// count as unequal.
			return (
				this.Radius == o.Radius						&&
				this.NumOfTops == o.NumOfTops				&&
				this.NextTopStep == o.NextTopStep			&&
				this.ScaleX == o.ScaleX					&&
				this.ScaleY == o.ScaleY					&&
				this.RotationDegree == o.RotationDegree			&&
				this.IsCurve == o.IsCurve);
		}
	}

}
