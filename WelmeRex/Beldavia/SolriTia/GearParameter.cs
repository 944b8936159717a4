/*
 * Builds the outline of a gear-shaped polygon from a radius, a tooth depth, a tooth count and four
 * step counts, and also serializes, clones and compares those settings. GetTops splits a circle
 * into NumOfTeeth times the step total and walks two concentric point sets, one at Radius and one
 * at Radius + TeethSize. For each tooth it takes outer and inner vertices from them. GetCircleTops
 * makes each point set, with scaling and rotation applied. GetPolygon moves the result to a center
 * point, and Write and Read keep the same field order after version 1.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

using WelmeRex.StdLib.ExIOs;


namespace WelmeRex.Beldavia.SolriTia
{
	/// <summary>
	/// 歯車型の図形を描くためのパラメータ
	/// </summary>
	public class GearParameter : ICloneable
	{
		public int Radius { get; set; }

		public int TeethSize { get; set; }

		public int NumOfTeeth { get; set; }

		//
		// 配置順は外側の上(0), ..., 内側の上(n/2-1), ...内側の下(n/2), .., 外側の下(n-1)
		//

		/// <summary>
		/// 外側にいくつ頂点をおくか
		/// </summary>
		public int OuterStep { get; set; }

		public int OutToInStep { get; set; }

		public int InnerStep { get; set; }

		public int InToOutStep { get; set; }

		public double ScaleX { get; set; }

		public double ScaleY { get; set; }

		public double RotationDegree { get; set; }

		public bool IsCurve { get; set; }

		public GearParameter()
		{
		}

		//
		// public メソッド
		//
		
		/// <summary>
		/// 各ポイントの座標を得る
		/// </summary>
		/// <returns></returns>
		public Point[] GetTops()
		{
			// n is the number of circle divisions each tooth uses; if the steps sum to zero or
			// less, the shape becomes a plain circle of NumOfTeeth points.
			int n = OuterStep + OutToInStep + InnerStep + InToOutStep;
			if(n <= 0)
			{
				return GetCircleTops(NumOfTeeth, Radius);
			}

			// Example: 8 teeth with all four steps at 1 gives n = 4 and nn = 32 points per circle,
			// and wk_start ends at 32, which wraps back to slot 0.
			int nn = NumOfTeeth * n;
			Point[] p_inner = GetCircleTops(nn, Radius);
			// This circle uses Radius + TeethSize, so points taken from p_outer lie on the larger
			// circle and points from p_inner lie on Radius.
			Point[] p_outer = GetCircleTops(nn, Radius + TeethSize);
			
			// Capacity is 4 per tooth because each tooth adds at most four points.
			List<Point> ret_pts = new List<Point>(NumOfTeeth * 4);
			int ct = 0;
			int wk_start = 0;
			// Each tooth adds an outer start point and an inner point, plus an outer end point
			// when OuterStep > 0 and an inner end point when InnerStep > 0; InToOutStep only
			// advances the index toward the next tooth.
			for(int i = 0; i < NumOfTeeth; i++)
			{
				// The modulo keeps the index inside both arrays even though wk_start keeps
				// growing.
				ret_pts.Add(p_outer[wk_start % nn]);
				ct++;
				if(OuterStep > 0)
				{
					wk_start += OuterStep;
					ret_pts.Add(p_outer[wk_start % nn]);
					ct++;
				}

				wk_start += OutToInStep;
				ret_pts.Add(p_inner[wk_start % nn]);
				ct++;

				if(InnerStep > 0)
				{
					wk_start += InnerStep;
					ret_pts.Add(p_inner[wk_start % nn]);
					ct++;
				}

				wk_start += InToOutStep;
			}

			return ret_pts.ToArray();
		}

		/// <summary>
		/// 円周上に ntops 個の頂点を作成し、それらを返す
		/// </summary>
		/// <param name="ntops"></param>
		/// <returns></returns>
		public Point[] GetCircleTops(int ntops, int r)
		{
			Point[] ret = new Point[ntops];
			// Converts degrees to radians.
			double theta_rad = RotationDegree / 360 * Math.PI * 2;
			for(int i = 0; i < ntops; i++)
			{
				// Index 0 is at the top, (0, -r*ScaleY), and points advance clockwise on screen
				// where y grows downward; with 4 points, r = 10 and unit scale, the points are
				// (0,-10), (10,0), (0,10), (-10,0).
				double rad = 2 * Math.PI / ntops * i;
				double y1 = ( - Math.Cos(rad)) * r * ScaleY;
				double x1 = (Math.Sin(rad)) * r * ScaleX;

				// Rotates by RotationDegree after scaling, so ScaleX and ScaleY stretch along the
				// unrotated axes.
				double x = x1 * Math.Cos(theta_rad) - y1 * Math.Sin(theta_rad);
				double y = x1 * Math.Sin(theta_rad) + y1 * Math.Cos(theta_rad);

				// Rounding to integers can merge neighbouring points when the radius is small.
				Point p = new Point((int)Math.Round(x), (int)Math.Round(y));
				ret[i] = p;
			}
			return ret;
		}

		/// <summary>
		/// ポリゴンに使う Point の配列を得る
		/// </summary>
		/// <returns></returns>
		public Point[] GetPolygon(Point centerPoint)
		{
			Point[] pts = GetTops();
			List<Point> pts2 = new List<Point>(pts.Length);
			for(int i = 0; i < pts.Length; i++)
			{
				// GetTops returns points around the origin, so each one is shifted by the center.
				pts2.Add(new Point(pts[i].X + centerPoint.X, pts[i].Y + centerPoint.Y));
			}
			return pts2.ToArray();
		}


		//
		// 入出力
		//

		public void Write(BinaryWriter w)
		{
			// Read accepts only version 1, so the fields must keep this order and these types.
			int ver = 1;
			w.Write(ver);

			w.Write(Radius);
			w.Write(TeethSize);
			w.Write(NumOfTeeth);
			
			w.Write(OuterStep);
			w.Write(OutToInStep);
			w.Write(InnerStep);
			w.Write(InToOutStep);

			w.Write(ScaleX);
			w.Write(ScaleY);
			w.Write(RotationDegree);
			w.Write(IsCurve);
		}

		public void Read(BinaryReader r)
		{
			int ver = r.ReadInt32();
			// The version check runs before any field is assigned, so a mismatch leaves this
			// object unchanged.
			if(ver != 1) throw new VerException(typeof(GearParameter));
			Radius = r.ReadInt32();
			TeethSize = r.ReadInt32();
			NumOfTeeth = r.ReadInt32();

			OuterStep = r.ReadInt32();
			OutToInStep = r.ReadInt32();
			InnerStep = r.ReadInt32();
			InToOutStep = r.ReadInt32();

			ScaleX = r.ReadDouble();
			ScaleY = r.ReadDouble();
			RotationDegree = r.ReadDouble();
			IsCurve = r.ReadBoolean();
		}

		public static GearParameter ReadCreate(BinaryReader r)
		{
			GearParameter obj = new GearParameter();
			obj.Read(r);
			return obj;
		}

		//
		// クローン
		//

		public object Clone()
		{
			return new GearParameter()
			{
				Radius = this.Radius,
				TeethSize = this.TeethSize,
				NumOfTeeth = this.NumOfTeeth,
				OuterStep = this.OuterStep,
				OutToInStep = this.OutToInStep,
				InnerStep = this.InnerStep,
				InToOutStep = this.InToOutStep,
				ScaleX = this.ScaleX,
				ScaleY = this.ScaleY,
				RotationDegree = this.RotationDegree,
				IsCurve = this.IsCurve,
			};
		}


		//
		// 等価判定
		//

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			if(obj == null) return false;
			// Requires the exact same runtime type, so an instance of a derived class never equals
			// a base instance.
			if(this.GetType() != obj.GetType()) return false;

			return equals_impl(obj);
		}

		protected bool equals_impl(object obj)
		{
			if(obj is GearParameter == false) return false;
			GearParameter obj2 = (GearParameter)obj;

			if(this.Radius != obj2.Radius) return false;
			if(this.TeethSize != obj2.TeethSize) return false;
			if(this.NumOfTeeth != obj2.NumOfTeeth) return false;

			if(this.OuterStep != obj2.OuterStep) return false;
			if(this.OutToInStep != obj2.OutToInStep) return false;
			if(this.InnerStep != obj2.InnerStep) return false;
			if(this.InToOutStep != obj2.InToOutStep) return false;

			// Doubles are compared exactly, with no tolerance.
			if(this.ScaleX != obj2.ScaleX) return false;
			if(this.ScaleY != obj2.ScaleY) return false;
			if(this.RotationDegree != obj2.RotationDegree) return false;
			if(this.IsCurve != obj2.IsCurve) return false;

			return true;
		}
	}
}
