/*
 * Describes a rectangle edge that also carries text settings, adding one VETextParameter to what
 * VEEdgeRectangleRC stores. Each operation handles the base part first. Serialized data is the
 * base record, then version 1, then the text parameter. Copying clones the parameter. Equality
 * needs the same runtime type, an equal base part and equal text settings.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using WelmeRex.StdLib.BaseUtil;
using WelmeRex.StdLib.ExIOs;
using WelmeRex.ShapeLib.VEShapeCommons;

namespace WelmeRex.ShapeLib.VEShapes {
/**<summary>
 「矩形中に文字列」クラス．矩形領域左上座標を，矩形の中点，中点から垂直水平方向に矩形幅/文字高さの距離の座標の
 3点で示す．
</summary>
 */
    public class VEEdgeTextRect : VEEdgeRectangleRC, ITextParamHolder
        {
        /**<summary>
         コンストラクタ。引数にIDをもち
         </summary>
         <param name="idx">
         矩形各辺の同期連結リスト要素のIDの一配列。矩形の左上，右上，右下，左下。</param>
         <param name="id">このエッジのID</param>
         <param name="s">アタッチ図形</param>
         */
        public VEEdgeTextRect(IEnumerable<string> idx, string id, IVEShape s) : base(idx, id, s) {}

            /**<summary>
 コンストラクタ。同期連結リスト要素ID指定なし
 </summary>
 */
        public VEEdgeTextRect ( string id ) : base ( id ) {}
        public VEEdgeTextRect ( ) {}

               public override int EdgeFeat { get { return (int)EEdge.TEXTBOX; } }
        public VETextParameter TextParam { get; set; }


        /// <summary>
        /// The base defaults are applied first, and then a default text parameter replaces any
        /// existing one.
        /// </summary>
        public override void SetDefault ( ) {
            base.SetDefault ( );
            TextParam = VETextParameter.CreateDefault ( );
                }


               public override void Write(BinaryWriter w) {
            base.Write(w);

            const int version = 1;
            w.Write ( version );

            TextParam.Write ( w );
                }

        /// <summary>
        /// Mirrors Write: the base record is read first, and a version other than 1 raises
        /// VerException before the text parameter is read.
        /// </summary>
        public override void Read ( BinaryReader r ) {
            base.Read ( r );

            int version = r.ReadInt32 ( );
            if ( version != 1 ) throw new VerException ( typeof ( VEEdgeTextRect ) );

            TextParam = VETextParameter.ReadCreate ( r );
                }
        public static VEEdgeTextRect ReadCreate ( BinaryReader r ) {
            VEEdgeTextRect ret = new VEEdgeTextRect();
            ret.Read ( r );
            return ret;
                }


        /// <summary>
        /// Returns false without copying unless src is this type. The text parameter is cloned, so
        /// the copy does not share it with src.
        /// </summary>
        public override bool CopyMember ( object src ) {
            if ( ! ( src is VEEdgeTextRect ) ) return false;
            VEEdgeTextRect s = (VEEdgeTextRect) src;

            base.CopyMember(src);
            TextParam = (VETextParameter) s.TextParam.Clone();

            return true;
                }

        public override object Clone ( ) {
            VEEdgeTextRect ret = new VEEdgeTextRect((string) null);
            ret.CopyMember ( this );
            return ret;
                   }


        /// <summary>
        /// Text settings are left out of the hash; Equals still compares them.
        /// </summary>
        public override int GetHashCode() {
            return base.GetHashCode ( );
                   }

        public override bool Equals ( object obj ) {
            if ( obj == null || GetType() != obj.GetType() ) return false;
            return equals_impl ( obj );
                 }
        protected override bool equals_impl ( object obj ) {
            if ( ! ( obj is VEEdgeTextRect ) ) return false;
            if ( ! base.equals_impl ( obj ) ) return false;

            VEEdgeTextRect t = (VEEdgeTextRect) obj;

            if ( ! Object.Equals ( this.TextParam, t.TextParam ) ) return false;

            return true;
                }
        }
}
