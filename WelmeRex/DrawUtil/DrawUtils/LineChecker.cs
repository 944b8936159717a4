/*
 * Cleans a polyline's point list by dropping each point that equals the one kept just before it.
 */
using System.Collections.Generic;
using System.Drawing;

namespace WelmeRex.DrawUtil.DrawUtils
{
    /// <summary>
    /// 折れ線の点列の検査
    /// </summary>
    public static class LineChecker
    {
        /// <summary>
        /// 連続する同じ点を取り除き、どの線分も長さを持つようにする。
        /// 空でない点列からは少なくとも1点が返る。
        /// </summary>
        /// <param name="pts">点列</param>
        /// <returns>正規化された点列</returns>
        public static Point[] NormalizeLines(Point[] pts)
        {
            var ret = new List<Point>(pts.Length);
            foreach (var p in pts)
            {
                // Only neighbours are compared: {A, A, B, A} gives {A, B, A}, and an empty array
                // gives an empty one.
                if (ret.Count == 0 || ret[ret.Count - 1] != p)
                {
                    ret.Add(p);
                }
            }
            return ret.ToArray();
        }
    }
}
