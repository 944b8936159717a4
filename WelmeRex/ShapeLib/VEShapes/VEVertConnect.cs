/*
 * Abstract base for vertex connections, which are identified in streams by the int feature number
 * ExtFeat that Write stores first.
 */
namespace WelmeRex.ShapeLib.VEShapes
{
    using System;
    using System.IO;

    /// <summary>
    /// ロープ(ピンと張ったヒモ)
    /// </summary>
    public abstract class VEVertConnect : ICloneable
    {
        /// <summary>
        /// 機能
        /// </summary>
        public enum Feat
        {
            Plug1,      //単線
            Plug2Ratio  //割合比率
        }

        /// <summary>
        /// 機能
        /// </summary>
        public abstract int ExtFeat
        {
            get;
        }

        public VEVertConnect()
        {
        }

        /// <summary>
        /// Writes just the feature number, so any subclass fields must come after it in the stream.
        /// </summary>
        public virtual void Write(BinaryWriter w)
        {
            w.Write(this.ExtFeat);
        }

        public abstract void Read(System.IO.BinaryReader r);

        public static VEVertConnect ReadCreate(BinaryReader r)
        {
            Int32 ft = r.ReadInt32();
            throw new Exception("不明な種別 VEVertConnect");
        }

        public abstract bool CopyMember(object src);

        public abstract object Clone();
    }
}
