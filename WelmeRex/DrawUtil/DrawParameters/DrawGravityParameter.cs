/*
 * Holds one flag that, when on, turns a text angle in the upside-down range by a half turn so the
 * text reads upright. ReviseRadian and ReviseDegree share the range test in IsUpsideDown, and with
 * the flag off both return their input. Write and ReadCreate store the flag after version number
 * 1. Clone, Equals and GetHashCode treat two instances with the same flag as equal.
 */
using System;
using System.IO;

using WelmeRex.StdLib.ExIOs;

namespace WelmeRex.DrawUtil.DrawParameters
{
    /// <summary>
    /// 文字列を逆さに表示しないためのパラメータ。デフォルト値：使わない
    /// </summary>
    [Serializable]
    public class DrawGravityParameter : ICloneable
    {
        private bool use_gravity = false;

        /// <summary>
        /// 逆さになる角度の文字列を半回転させる
        /// </summary>
        public bool UseGravity
        {
            get { return use_gravity; }
            set { use_gravity = value; }
        }

        /// <summary>
        /// 角度 deg（度、画面座標で時計回り）で描いた文字が逆さになるか。
        /// 文字の上向きが下を向く 90度より大きく270度より小さい範囲が逆さ。
        /// 縦書きは呼び出し側が既に1/4回転戻した角度を渡すので、同じ範囲で判定する。
        /// </summary>
        private static bool IsUpsideDown(double deg)
        {
            // % keeps the sign of deg, so negative angles are shifted into 0 to 360: -100 becomes
            // 260, which is upside down, and ReviseDegree(-100) returns 80.
            double d = deg % 360.0;
            if (d < 0)
            {
                d += 360.0;
            }
            // Both ends are excluded: 90 and 270 are left as they are, while 100 becomes 280.
            return d > 90.0 && d < 270.0;
        }

        /// <summary>
        /// 逆さになる場合は半回転（π）加えた角度を返す。そうでなければ rad そのもの。
        /// </summary>
        /// <param name="rad">文字列の角度（ラジアン）</param>
        /// <param name="isVertical">縦書き</param>
        /// <returns>補正した角度</returns>
        public double ReviseRadian(double rad, bool isVertical)
        {
            // The result is not wrapped: rad = π gives 2π.
            if (use_gravity && IsUpsideDown(rad * 180.0 / Math.PI))
            {
                return rad + Math.PI;
            }
            return rad;
        }

        /// <summary>
        /// 逆さになる場合は180度加えた角度を返す。そうでなければ deg そのもの。
        /// </summary>
        /// <param name="deg">文字列の角度（度）</param>
        /// <param name="isVertical">縦書き</param>
        /// <returns>補正した角度</returns>
        public double ReviseDegree(double deg, bool isVertical)
        {
            if (use_gravity && IsUpsideDown(deg))
            {
                return deg + 180.0;
            }
            return deg;
        }

        /// <summary>
        /// BinaryWriter に書き込む。version, UseGravity の順。
        /// </summary>
        public void Write(BinaryWriter w)
        {
            int version = 1;
            w.Write(version);
            w.Write(use_gravity);
        }

        /// <summary>
        /// BinaryReader から作成する。
        /// </summary>
        public static DrawGravityParameter ReadCreate(BinaryReader r)
        {
            // Any other version throws before the flag is read.
            if (r.ReadInt32() != 1)
            {
                throw new VerException(typeof(DrawGravityParameter));
            }
            var p = new DrawGravityParameter();
            p.use_gravity = r.ReadBoolean();
            return p;
        }

        /// <summary>
        /// クローンを作成する。
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// GetHashCode
        /// </summary>
        public override int GetHashCode()
        {
            // Only the flag takes part, matching Equals.
            return use_gravity ? 1 : 0;
        }

        /// <summary>
        /// 同一性を比較する。
        /// </summary>
        public override bool Equals(object obj)
        {
            var b = obj as DrawGravityParameter;
            return b != null && use_gravity == b.use_gravity;
        }
    }
}
