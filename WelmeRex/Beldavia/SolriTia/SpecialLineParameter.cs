/*
 * Turns a polyline into vertex lists for decorative special lines in wave, coil, pulse and
 * cross-tick styles, and stores the style, Width and Distance that shape them. Each public
 * Get…Tops method normalizes the input through LineChecker.NormalizeLines. It then builds one
 * vertex list per consecutive point pair by calling a private per-segment overload. Those
 * overloads share one guard: a segment that is too short, a Distance of zero, or no perpendicular
 * direction gives just the two endpoints. Otherwise they scale the perpendicular vector by Width
 * and step along the segment in units of Distance. Write and Read mirror one versioned binary
 * layout, and Clone, Equals and GetHashCode cover the same three properties.
 */
using WelmeRex.DrawUtil.DrawUtils;
using WelmeRex.StdLib.ExIOs;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace WelmeRex.Beldavia.SolriTia {
    /// <summary> 破線特殊線パラメータ </summary>
    public class SpecialLineParameter : ICloneable {
        /// <summary>
        /// Chooses which Get…Tops method SpecialLinesEdgeDrawer calls; the geometry methods here
        /// never read it, so it only matters for dispatch, serialization and equality.
        /// </summary>
        public BeldaviaShapeConst.SpecialLineTypes SpecialLineType { get; set; }

        /// <summary> 特殊線幅(mm) </summary>
        public int Width { get; set; }
        /// <summary> 特殊線間隔(mm) </summary>
        public int Distance { get; set; }

        /// <summary> 初期化 </summary>
        public SpecialLineParameter() {
        }

        /// <summary> pts(2以上)を処理して、pts.Length-1個の波線をとりだす </summary>
        public List<List<Point>> GetWaveTops(Point[] argPts) {
            // Segments are taken from the normalized array, so the number of lists returned is
            // that array's length minus one, which can differ from argPts.Length; fewer than two
            // normalized points give an empty result.
            Point[] pts = LineChecker.NormalizeLines(argPts);
            if (pts.Length < 2) {
                return new List<List<Point>>();
            } else {
                List<List<Point>> ret = new List<List<Point>>();
                // Each i pairs pts[i-1] with pts[i], and every segment is computed independently,
                // so neighbouring lists share an endpoint.
                for (int i = 1; i < pts.Length; i++) {
                    Point sp = pts[i - 1];
                    Point ep = pts[i];
                    List<Point> lst = GetWaveTops(sp, ep);
                    ret.Add(lst);
                }
                return ret;
            }
        }

        /// <summary> 始点(sp)から終点(ep)にいく波形の頂点座標を求める </summary>
        private List<Point> GetWaveTops(Point sp, Point ep) {
            //距離をはかる

            double len = WelmeRex.DrawUtil.DrawUtils.PointUtil.Distance(sp, ep);
            // The short-segment check also means Distance of zero is never used as a divisor on
            // this path; such a segment is returned plain before the division.
            if (len < Distance || this.Distance == 0) {
                //十分短い場合はsp->epの直線
                return new List<Point>() { sp, ep };
            }

            //(sp->ep)に垂直なベクトル
            if (!PointUtil.CrossDirection(sp, ep, out PointF vec)) {
                // When CrossDirection reports no perpendicular direction, the segment is returned
                // plain, just like a short one.
                return new List<Point>() { sp, ep };
            }
            // swid and ewid are the two opposite side offsets, Width times the perpendicular
            // direction; the wave alternates between them.
            PointF swid = new PointF(vec.X * this.Width, vec.Y * this.Width);
            PointF ewid = new PointF(-swid.X, -swid.Y);

            // The cast binds to len before the division, so this is integer division: len 99.9
            // with Distance 20 gives 99 / 20 = 4 periods, and the guard above keeps num at least
            // 1.
            int num = (int)len / this.Distance;
            // Capacity matches the exact count: start point, two vertices per period, end point.
            List<Point> ret = new List<Point>(num * 2 + 2);
            ret.Add(sp);

            double dx = ep.X - sp.X;
            double dy = ep.Y - sp.Y;

            for (int i = 0; i < num; i++) {
                //タイク位置(ベクトル始点からみて相対座標)
                double rto1 = (i + 0.25) / num;
                // Each period puts one peak a quarter of the way in on the swid side and the other
                // three quarters in on the ewid side; with len 100, Distance 20 (num 5) and i 0
                // the ratios are 0.05 and 0.15 of the segment.
                double rto2 = (i + 0.75) / num;
                double tx1 = dx * rto1;
                double ty1 = dy * rto1;
                double tx2 = dx * rto2;
                double ty2 = dy * rto2;

                //ウェーブ
                Point ptU = new Point((int)(tx1 + swid.X), (int)(ty1 + swid.Y));
                // Offsets are relative to sp and truncated toward zero by the int casts; sp is
                // added back when the points are stored.
                Point ptD = new Point((int)(tx2 + ewid.X), (int)(ty2 + ewid.Y));

                ret.Add(new Point(ptU.X + sp.X, ptU.Y + sp.Y));
                ret.Add(new Point(ptD.X + sp.X, ptD.Y + sp.Y));
            }
            // Closing on ep makes the list end exactly at the segment end, whatever rounding the
            // intermediate vertices had.
            ret.Add(ep);

            return ret;
        }

        /// <summary> pts(2以上)を処理して、pts.Length-1個のコイル線をとりだす </summary>
        public List<List<Point>> GetCoilTops(Point[] argPts) {
            // Only the last segment goes to GetCoilTops2, whose shape settles back onto the base
            // line; with exactly two normalized points the loop never runs and the single list
            // comes from GetCoilTops2.
            Point[] pts = LineChecker.NormalizeLines(argPts);
            if (pts.Length < 2) {
                return new List<List<Point>>();
            } else {
                List<List<Point>> ret = new List<List<Point>>();
                int i;
                for (i = 1; i < pts.Length - 1; i++) {
                    Point sp = pts[i - 1];
                    Point ep = pts[i];
                    List<Point> lst = GetCoilTops(sp, ep);
                    ret.Add(lst);
                }
                // n is the last index, so this block handles the final pair pts[n-1]→pts[n] where
                // the loop stopped.
                int n = pts.Length - 1;
                {
                    Point sp = pts[n - 1];
                    Point ep = pts[n];
                    List<Point> lst = GetCoilTops2(sp, ep);
                    ret.Add(lst);
                }
                return ret;
            }
        }

        /// <summary> 始点(sp)から終点(ep)にいくコイル形状の頂点座標を求める </summary>
        private List<Point> GetCoilTops(Point sp, Point ep) {
            //距離をはかる
            double len = WelmeRex.DrawUtil.DrawUtils.PointUtil.Distance(sp, ep);
            // Coils need at least three Distance units; since 3 * Distance is an integer, len ≥ 3
            // * Distance also makes the truncated num below at least 3.
            if (len < this.Distance * 3 || this.Distance == 0) {
                //十分短い場合はsp->epの直線
                return new List<Point>() { sp, ep };
            }

            //(sp->ep)に垂直なベクトル
            if (!PointUtil.CrossDirection(sp, ep, out PointF vec)) {
                return new List<Point>() { sp, ep };
            }
            PointF swid = new PointF(vec.X * this.Width, vec.Y * this.Width);
            PointF ewid = new PointF(-swid.X, -swid.Y);
            //内側への幅のベクトル
            PointF swid2 = new PointF(vec.X * (this.Width / 2), vec.Y * (this.Width / 2));
            // The inner offsets use integer arithmetic before scaling: Width 10 gives Width / 2 =
            // 5 and Width / 4 * 3 = 2 * 3 = 6, not 7.5, while Width below 2 makes swid2 zero and
            // Width below 4 makes vec2 zero.
            PointF ewid2 = new PointF(-swid2.X, -swid2.Y);
            //次のコイル始点用
            PointF vec2 = new PointF(vec.X * (this.Width / 4 * 3), vec.Y * (this.Width / 4 * 3));

            //距離/間隔 より、そのコイルの個数 1個は(O)をかならずだす
            int num = (int)len / this.Distance;
            // num counts turns by the same integer division as the wave; the list has 2 + 6 × (num
            // − 1) + 5 + 1 entries.
            List<Point> ret = new List<Point>();
            ret.Add(sp);

            double dx = ep.X - sp.X;
            double dy = ep.Y - sp.Y;

            //始点をO点としたときのタイクO座標
            double rtQ0 = 0.3500000000000001 / num;
            // The lead-in vertex sits 0.35 of one turn along the segment, offset by vec2 (three
            // quarters of Width), so the path rises from sp toward the first top.
            Point pQ0 = new Point((int)(rtQ0 * dx + vec2.X), (int)(rtQ0 * dy + vec2.Y));
            ret.Add(new Point(pQ0.X + sp.X, pQ0.Y + sp.Y));

            // Runs num − 1 turns; with len 100 and Distance 30, num is 3 and i takes 0 and 1.
            for (int i = 0; i < num - 1; i++) {

                //タイク位置(比率)
                double rto1 = ((double)(i + 1)) / num;//(O)
                // Within turn i the vertices go forward to top O at (i+1)/num on the +Width side.
                // They continue to Q and S at (i+1.8)/num and (i+1.9)/num, crossing from +Width/2
                // to −Width/2. Then they come back to T at (i+1.5)/num on −Width, and to U and W
                // at (i+1.1)/num and (i+1.2)/num, so the path runs backward before the next turn's
                // O.
                double rto2 = (i + 1.9 - 0.1) / num;//(Q)
                double rto3 = (i + 1.9) / num;//(S)
                double rto4 = (i + 1.5) / num;//(T)
                double rto5 = (i + 1.1) / num;//(U)
                double rto6 = (i + 1.1 + 0.1) / num;//(W)

                //タイク
                Point ptO = new Point((int)(rto1 * dx + swid.X), (int)(rto1 * dy + swid.Y));
                Point ptQ = new Point((int)(rto2 * dx + swid2.X), (int)(rto2 * dy + swid2.Y));
                Point ptS = new Point((int)(rto3 * dx + ewid2.X), (int)(rto3 * dy + ewid2.Y));
                Point ptT = new Point((int)(rto4 * dx + ewid.X), (int)(rto4 * dy + ewid.Y));
                Point ptU = new Point((int)(rto5 * dx + ewid2.X), (int)(rto5 * dy + ewid2.Y));
                Point ptW = new Point((int)(rto6 * dx + swid2.X), (int)(rto6 * dy + swid2.Y));

                ret.Add(new Point(ptO.X + sp.X, ptO.Y + sp.Y));
                ret.Add(new Point(ptQ.X + sp.X, ptQ.Y + sp.Y));
                ret.Add(new Point(ptS.X + sp.X, ptS.Y + sp.Y));
                ret.Add(new Point(ptT.X + sp.X, ptT.Y + sp.Y));
                ret.Add(new Point(ptU.X + sp.X, ptU.Y + sp.Y));
                ret.Add(new Point(ptW.X + sp.X, ptW.Y + sp.Y));
            }

            {
                //タイク位置(比率)
                double rto1 = ((double)(num)) / num;//(O)
                // The last turn puts O at ratio 1, the station of ep, and Q, S, T and U use
                // (num+0.8), (num+0.9), (num+0.5) and (num+0.1) over num, all above 1, so they lie
                // beyond ep along the segment before the list closes on ep.
                double rto2 = (num - 1 + 1.9 - 0.1) / num;//(Q)
                double rto3 = (num - 1 + 1.9) / num;//(S)
                double rto4 = (num + 0.5) / num;//(T)
                double rto5 = (num - 1 + 1.1) / num;//(U)

                //タイク
                Point ptO = new Point((int)(rto1 * dx + swid.X), (int)(rto1 * dy + swid.Y));
                Point ptQ = new Point((int)(rto2 * dx + swid2.X), (int)(rto2 * dy + swid2.Y));
                Point ptS = new Point((int)(rto3 * dx + ewid2.X), (int)(rto3 * dy + ewid2.Y));
                Point ptT = new Point((int)(rto4 * dx + ewid.X), (int)(rto4 * dy + ewid.Y));
                Point ptU = new Point((int)(rto5 * dx + ewid2.X), (int)(rto5 * dy + ewid2.Y));

                ret.Add(new Point(ptO.X + sp.X, ptO.Y + sp.Y));
                ret.Add(new Point(ptQ.X + sp.X, ptQ.Y + sp.Y));
                ret.Add(new Point(ptS.X + sp.X, ptS.Y + sp.Y));
                ret.Add(new Point(ptT.X + sp.X, ptT.Y + sp.Y));
                ret.Add(new Point(ptU.X + sp.X, ptU.Y + sp.Y));
            }

            ret.Add(ep);

            return ret;
        }

        /// <summary> 始点(sp)から終点(ep)にいくコイル形状の頂点座標を求める </summary>
        private List<Point> GetCoilTops2(Point sp, Point ep) {
            //距離をはかる
            double len = WelmeRex.DrawUtil.DrawUtils.PointUtil.Distance(sp, ep);
            // Same guard and offset setup as GetCoilTops, so num is again at least 3 here.
            if (len < this.Distance * 3 || this.Distance == 0) {
                //十分短い場合はsp->epの直線
                return new List<Point>() { sp, ep };
            }

            //(sp->ep)に垂直なベクトル
            if (!PointUtil.CrossDirection(sp, ep, out PointF vec)) {
                return new List<Point>() { sp, ep };
            }
            PointF swid = new PointF(vec.X * this.Width, vec.Y * this.Width);
            PointF ewid = new PointF(-swid.X, -swid.Y);
            //内側への幅のベクトル
            PointF swid2 = new PointF(vec.X * (this.Width / 2), vec.Y * (this.Width / 2));
            PointF ewid2 = new PointF(-swid2.X, -swid2.Y);
            //次のコイル始点用
            PointF vec2 = new PointF(vec.X * (this.Width / 4 * 3), vec.Y * (this.Width / 4 * 3));

            //距離/間隔 より、そのコイルの個数 1個は(O)をかならずだす
            int num = (int)len / this.Distance;
            List<Point> ret = new List<Point>();
            ret.Add(sp);

            double dx = ep.X - sp.X;
            double dy = ep.Y - sp.Y;

            //始点をO点としたときのタイクO座標
            double rtQ0 = 0.3500000000000001 / num;
            Point pQ0 = new Point((int)(rtQ0 * dx + vec2.X), (int)(rtQ0 * dy + vec2.Y));
            ret.Add(new Point(pQ0.X + sp.X, pQ0.Y + sp.Y));

            // One turn fewer than GetCoilTops, num − 2, leaving the final unit to the closing
            // block; num 3 runs a single turn, and the list has 2 + 6 × (num − 2) + 2 + 1 entries.
            for (int i = 0; i < num - 2; i++) {
                //タイク位置(比率)
                double rto1 = ((double)(i + 1)) / num;//(O)
                double rto2 = (i + 1.9 - 0.1) / num;//(Q)
                double rto3 = (i + 1.9) / num;//(S)
                double rto4 = (i + 1.5) / num;//(T)
                double rto5 = (i + 1.1) / num;//(U)
                double rto6 = (i + 1.1 + 0.1) / num;//(W)

                //タイク
                Point ptO = new Point((int)(rto1 * dx + swid.X), (int)(rto1 * dy + swid.Y));
                Point ptQ = new Point((int)(rto2 * dx + swid2.X), (int)(rto2 * dy + swid2.Y));
                Point ptS = new Point((int)(rto3 * dx + ewid2.X), (int)(rto3 * dy + ewid2.Y));
                Point ptT = new Point((int)(rto4 * dx + ewid.X), (int)(rto4 * dy + ewid.Y));
                Point ptU = new Point((int)(rto5 * dx + ewid2.X), (int)(rto5 * dy + ewid2.Y));
                Point ptW = new Point((int)(rto6 * dx + swid2.X), (int)(rto6 * dy + swid2.Y));

                ret.Add(new Point(ptO.X + sp.X, ptO.Y + sp.Y));
                ret.Add(new Point(ptQ.X + sp.X, ptQ.Y + sp.Y));
                ret.Add(new Point(ptS.X + sp.X, ptS.Y + sp.Y));
                ret.Add(new Point(ptT.X + sp.X, ptT.Y + sp.Y));
                ret.Add(new Point(ptU.X + sp.X, ptU.Y + sp.Y));
                ret.Add(new Point(ptW.X + sp.X, ptW.Y + sp.Y));
            }

            {
                //タイク位置(比率)
                double rto1 = ((double)(num - 1)) / num;//(O)
                // This resolves to (num − 0.35)/num, mirroring the 0.35 lead-in at the start, and
                // it uses the vec2 offset. Together with O at (num−1)/num, this keeps every vertex
                // inside the segment as it settles onto ep.
                double rto6 = (num - 2 + 1.9 - 0.25) / num;//(W)

                //タイク
                Point ptO = new Point((int)(rto1 * dx + swid.X), (int)(rto1 * dy + swid.Y));
                Point ptW = new Point((int)(rto6 * dx + vec2.X), (int)(rto6 * dy + vec2.Y));

                ret.Add(new Point(ptO.X + sp.X, ptO.Y + sp.Y));
                ret.Add(new Point(ptW.X + sp.X, ptW.Y + sp.Y));
            }

            ret.Add(ep);

            return ret;
        }

        /// <summary> pts(2以上)を処理して、pts.Length-1個のパルス線をとりだす </summary>
        public List<List<Point>> GetPulseTops(Point[] argPts) {
            // Same normalization and per-pair split as GetWaveTops.
            Point[] pts = LineChecker.NormalizeLines(argPts);
            if (pts.Length < 2) {
                return new List<List<Point>>();
            } else {
                List<List<Point>> ret = new List<List<Point>>();
                for (int i = 1; i < pts.Length; i++) {
                    Point sp = pts[i - 1];
                    Point ep = pts[i];
                    List<Point> lst = GetPulseTops(sp, ep);
                    ret.Add(lst);
                }
                return ret;
            }
        }

        /// <summary> 始点(sp)から終点(ep)にいくパルス線の頂点座標を求める </summary>
        private List<Point> GetPulseTops(Point sp, Point ep) {
            //距離をはかる
            double len = WelmeRex.DrawUtil.DrawUtils.PointUtil.Distance(sp, ep);
            if (len < this.Distance || this.Distance == 0) {
                //十分短い場合はsp->epの直線
                return new List<Point>() { sp, ep };
            }

            //(sp->ep)に垂直なベクトル
            if (!PointUtil.CrossDirection(sp, ep, out PointF vec)) {
                return new List<Point>() { sp, ep };
            }
            PointF swid = new PointF(vec.X * this.Width, vec.Y * this.Width);
            PointF ewid = new PointF(-swid.X, -swid.Y);

            int num = (int)len / this.Distance;

            //回数が奇数の場合偶数に変えている(書き側と表示側で一致させたいため)
            if (num % 2 == 1) {
                // Rounding up keeps high and low plateaus equal in number: len 100 with Distance
                // 30 gives num 3, raised to 4, so each step is len / 4 = 25 rather than Distance.
                num++;
            }

            List<Point> ret = new List<Point>(num * 2 + 2);
            ret.Add(sp);

            double dx = ep.X - sp.X;
            double dy = ep.Y - sp.Y;

            for (int i = 0; i < num; i++) {
                //間隔距離
                double tempdD1 = len / num * i;
                double tempdD2 = len / num * (i + 1);
                // tempdD1 / len reduces to i / num, so each step spans one num-th of the segment.
                double tempRtio1 = tempdD1 / len;
                double tempRtio2 = tempdD2 / len;
                double tx1 = dx * tempRtio1;
                double ty1 = dy * tempRtio1;
                double tx2 = dx * tempRtio2;
                double ty2 = dy * tempRtio2;

                //ウェーブ
                Point ptU1 = new Point((int)(tx1 + swid.X), (int)(ty1 + swid.Y));
                Point ptU2 = new Point((int)(tx2 + swid.X), (int)(ty2 + swid.Y));
                Point ptD1 = new Point((int)(tx1 + ewid.X), (int)(ty1 + ewid.Y));
                Point ptD2 = new Point((int)(tx2 + ewid.X), (int)(ty2 + ewid.Y));

                // Even steps run along the +Width side and odd ones along −Width. Since step 0
                // starts at ratio 0, the first vertex sits perpendicular to sp, and because num is
                // even the last step lies on the −Width side before the list returns to ep.
                if (i % 2 == 0) {
                    //偶数
                    ret.Add(new Point(ptU1.X + sp.X, ptU1.Y + sp.Y));
                    ret.Add(new Point(ptU2.X + sp.X, ptU2.Y + sp.Y));
                } else {
                    //奇数
                    ret.Add(new Point(ptD1.X + sp.X, ptD1.Y + sp.Y));
                    ret.Add(new Point(ptD2.X + sp.X, ptD2.Y + sp.Y));
                }
            }
            ret.Add(ep);

            return ret;
        }

        /// <summary> pts(2以上)を処理して、pts.Length-1個の寸違い切断線をとりだす </summary>
        public List<List<Point>> GetCrossTops(Point[] argPts) {
            Point[] pts = LineChecker.NormalizeLines(argPts);
            if (pts.Length < 2) {
                return new List<List<Point>>();
            } else {
                List<List<Point>> ret = new List<List<Point>>();
                for (int i = 1; i < pts.Length; i++) {
                    Point sp = pts[i - 1];
                    Point ep = pts[i];
                    List<Point> lst = GetCrossTops(sp, ep);
                    ret.Add(lst);
                }
                return ret;
            }
        }

        /// <summary> 始点(sp)から終点(ep)にいく寸違い切断線の頂点座標を求める </summary>
        private List<Point> GetCrossTops(Point sp, Point ep) {
            //距離をはかる
            double len = WelmeRex.DrawUtil.DrawUtils.PointUtil.Distance(sp, ep);
            if (len < this.Distance || this.Distance == 0) {
                //十分短い場合はsp->epの直線
                return new List<Point>() { sp, ep };
            }

            //(sp->ep)に垂直なベクトル
            if (!PointUtil.CrossDirection(sp, ep, out PointF vec)) {
                return new List<Point>() { sp, ep };
            }
            PointF swid = new PointF(vec.X * this.Width, vec.Y * this.Width);
            PointF ewid = new PointF(-swid.X, -swid.Y);

            int num = (int)len / this.Distance;
            List<Point> ret = new List<Point>(num * 2 + 2);
            ret.Add(sp);

            // Ticks are Distance apart and centred on the segment: with len 100 and Distance 30,
            // num is 3, allDistLen 60 and slen 20, so ticks stand at 20, 50 and 80.
            int allDistLen = this.Distance * (num - 1);
            double slen = (len - allDistLen) / 2;

            double dx = ep.X - sp.X;
            double dy = ep.Y - sp.Y;

            for (int i = 0; i < num; i++) {
                //タイク位置(ベクトル始点からみて相対座標)
                double dDist = slen + this.Distance * i;
                double rto = dDist / len;
                double tx = dx * rto;
                double ty = dy * rto;

                //ウェーブ
                Point pt1 = new Point((int)(tx + swid.X), (int)(ty + swid.Y));
                // Each tick adds a pair at the same station, one at +Width and one at −Width;
                // SpecialLinesEdgeDrawer draws each pair as its own segment rather than the list
                // as a polyline.
                Point pt2 = new Point((int)(tx + ewid.X), (int)(ty + ewid.Y));

                ret.Add(new Point(pt1.X + sp.X, pt1.Y + sp.Y));
                ret.Add(new Point(pt2.X + sp.X, pt2.Y + sp.Y));
            }
            ret.Add(ep);

            return ret;
        }

        /// <summary>
        /// Layout is four Int32 values in this order: version 1, the line type as its integer,
        /// Width, Distance; Read expects exactly this order.
        /// </summary>
        public void Write(BinaryWriter w) {
            const int Ver = 1;
            w.Write(Ver);

            int n = (int)SpecialLineType;
            w.Write(n);
            w.Write(this.Width);
            w.Write(this.Distance);
        }

        public void Read(BinaryReader r) {
            // Any version other than 1 throws VerException before the remaining fields are read,
            // leaving the properties as they were.
            if (r.ReadInt32() != 1) { throw new VerException(typeof(SpecialLineParameter)); }

            int n = r.ReadInt32();
            // The integer is cast back as stored; a value with no matching case reaches the
            // drawer's default branch, which draws nothing.
            this.SpecialLineType = (BeldaviaShapeConst.SpecialLineTypes)(n);
            this.Width = r.ReadInt32();
            this.Distance = r.ReadInt32();
        }

        /// <summary>
        /// On a version mismatch the exception propagates and no instance is returned.
        /// </summary>
        public static SpecialLineParameter ReadCreate(BinaryReader r) {
            SpecialLineParameter ret = new SpecialLineParameter();
            ret.Read(r);
            return ret;
        }

        /// <summary>
        /// All three properties are value types, so the copy shares no state with the original.
        /// </summary>
        public object Clone() {
            var ret = new SpecialLineParameter() {
                Width = this.Width, Distance = this.Distance, SpecialLineType = this.SpecialLineType
            };
            return ret;
        }

        public override int GetHashCode() {
            unchecked {
                // unchecked lets the multiplications wrap on overflow instead of throwing in a
                // checked build; it hashes the same three properties that equals_impl compares, so
                // equal objects get equal hashes.
                return (((int)this.SpecialLineType * 397) ^ this.Width) * 397 ^ this.Distance;
            }
        }

        public override bool Equals(object obj) {
            if (ReferenceEquals(this, obj)) {
                return true;
            }
            // Requiring the exact runtime type means an instance of a derived class never equals a
            // base instance, even with matching properties.
            if (obj == null || this.GetType() != obj.GetType()) {
                return false;
            }
            return this.equals_impl(obj);
        }

        protected bool equals_impl(object obj) {
            // Equals has already matched the type, so this false branch matters only when
            // equals_impl is called directly.
            if (!(obj is SpecialLineParameter that)) {
                return false;
            }

            return
                this.SpecialLineType == that.SpecialLineType &&
                this.Width == that.Width &&
                this.Distance == that.Distance;
        }
    }//c;
}
