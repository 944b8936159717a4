/*
 * Holds how a shape is drawn: whether its outline is drawn, whether its inside is filled, and
 * which FillMode a polygon fill uses. The two flags are read through properties and set through
 * the SetDrawFlag methods, while the mode is a read-write property. Write and ReadCreate store the
 * three values after version 1. Clone, Equals and GetHashCode treat the object as a value made of
 * those three fields.
 */
using System;
using System.Drawing.Drawing2D;
using System.IO;

using WelmeRex.StdLib.ExIOs;

namespace WelmeRex.DrawUtil.DrawParameters
{
    /// <summary>
    /// 塗りつぶしパラメータ。枠を描くか、中を塗るか、多角形の塗りつぶしモード。
    /// デフォルト値：枠を描く、塗らない、Alternate
    /// </summary>
    [Serializable]
    public class FillParameter : ICloneable
    {
        private bool draw_frame;
        private bool draw_fill;
        /// <summary>
        /// Neither constructor sets the mode, so every new instance starts with Alternate.
        /// </summary>
        private FillMode fill_mode = FillMode.Alternate;

        /// <summary>
        /// デフォルトの初期化。
        /// </summary>
        public FillParameter()
            : this(true, false)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="drawFrame">枠を描く</param>
        /// <param name="drawFill">中を塗る</param>
        public FillParameter(bool drawFrame, bool drawFill)
        {
            this.draw_frame = drawFrame;
            this.draw_fill = drawFill;
        }

        /// <summary>
        /// 中を塗る
        /// </summary>
        public bool IsDrawFlagFill
        {
            get { return draw_fill; }
        }

        /// <summary>
        /// 枠を描く
        /// </summary>
        public bool IsDrawFlagFrame
        {
            get { return draw_frame; }
        }

        /// <summary>
        /// 中を塗るかを設定する。
        /// </summary>
        public void SetDrawFlagFill(bool f)
        {
            draw_fill = f;
        }

        /// <summary>
        /// 枠を描くかを設定する。
        /// </summary>
        public void SetDrawFlagFrame(bool f)
        {
            draw_frame = f;
        }

        /// <summary>
        /// 多角形の塗りつぶしモード
        /// </summary>
        public FillMode PolygonFillMode
        {
            get { return fill_mode; }
            set { fill_mode = value; }
        }

        /// <summary>
        /// BinaryWriter に書き込む。version, 枠, 塗り, 塗りつぶしモードの順。
        /// </summary>
        public void Write(BinaryWriter w)
        {
            int version = 1;
            w.Write(version);
            w.Write(draw_frame);
            w.Write(draw_fill);
            w.Write((int)fill_mode);
        }

        /// <summary>
        /// BinaryReader から作成する。
        /// </summary>
        public static FillParameter ReadCreate(BinaryReader r)
        {
            if (r.ReadInt32() != 1)
            {
                throw new VerException(typeof(FillParameter));
            }
            // Read in the order Write wrote them; the mode is set after construction because no
            // constructor takes it.
            var frame = r.ReadBoolean();
            var fill = r.ReadBoolean();
            var p = new FillParameter(frame, fill);
            p.fill_mode = (FillMode)r.ReadInt32();
            return p;
        }

        /// <summary>
        /// クローンを作成する。
        /// </summary>
        public object Clone()
        {
            // All three fields are values, so the clone shares nothing with the original.
            return this.MemberwiseClone();
        }

        /// <summary>
        /// GetHashCode
        /// </summary>
        public override int GetHashCode()
        {
            // Frame is bit 0, fill is bit 1 and the mode starts at bit 2: frame on, fill off and
            // Winding give 1 | 0 | 4 = 5.
            return (draw_frame ? 1 : 0) | (draw_fill ? 2 : 0) | ((int)fill_mode << 2);
        }

        /// <summary>
        /// 同一性を比較する。
        /// </summary>
        public override bool Equals(object obj)
        {
            // null or an object of another type is never equal.
            var b = obj as FillParameter;
            if (b == null)
            {
                return false;
            }
            return draw_frame == b.draw_frame && draw_fill == b.draw_fill && fill_mode == b.fill_mode;
        }
    }
}
