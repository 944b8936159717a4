using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace WelmeRex.DrawUtil.DrawUtils
{
    /// <summary>
    /// Graphics に変換行列を設定し、Dispose で元の変換行列に戻す。
    /// 渡された行列は呼び出し側が所有し、ここでは解放しない。
    /// </summary>
    public class MatrixReleaser : IDisposable
    {
        private Graphics ref_g;
        private Matrix saved;

        /// <summary>
        /// 現在の変換行列を保存して m を設定する。
        /// </summary>
        /// <param name="g">対象の Graphics</param>
        /// <param name="m">設定する変換行列</param>
        public MatrixReleaser(Graphics g, Matrix m)
        {
            this.ref_g = g;
            // Graphics.Transform は複製を返すので、そのまま保存できる。
            this.saved = g.Transform;
            g.Transform = m;
        }

        /// <summary>
        /// 元の変換行列に戻す。
        /// </summary>
        public void Dispose()
        {
            if (this.saved != null)
            {
                this.ref_g.Transform = this.saved;
                this.saved.Dispose();
                this.saved = null;
            }
        }
    }
}
