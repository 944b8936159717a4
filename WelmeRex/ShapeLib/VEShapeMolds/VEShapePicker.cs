/*
 * Collects the shapes whose molds hit a pick rectangle. Setup stores the rectangle and empties the
 * results, then each Pick call tests one shape and appends it on a hit. The mold comes from the
 * shape itself when it holds one, otherwise from CreateMold, which subclasses override. The base
 * CreateMold returns null, so such shapes are never picked. IsSelectable lets subclasses skip a
 * shape before any mold is fetched.
 */
using System.Collections.Generic;
using System.Drawing;
using WelmeRex.ShapeLib.VEShapeCommons;

namespace WelmeRex.ShapeLib.VEShapeMolds {
    //=====================================================================
    /// <summary>選択矩形にかかる図形を拾う</summary>
    public class VEShapePicker<T> where T : IVEShape {
        /// <summary>選択矩形（論理座標）</summary>
        protected Rectangle pick_area;
        /// <summary>
        /// Filled by Pick and cleared only by Setup, so results build up across Pick calls, and a
        /// shape passed twice appears twice.
        /// </summary>
        protected List<T> results = new List<T>();

        //==================================================================================
        /// <summary>コンストラクタ</summary>
        public VEShapePicker() {
        }
        /// <summary>拾った図形（Pickの順）</summary>
        public List<T> Results {
            get { return results; }
        }

        //==================================================================================
        /// <summary>選択矩形の設定（結果はクリアされる）</summary>
        public void Setup(Rectangle rectLP) {
            pick_area = rectLP;
            results.Clear();
        }
        /// <summary>図形が選択矩形にかかれば結果に加える</summary>
        public void Pick(T shp) {
            if(!IsSelectable(shp))
                return;
            IVEShapeMold mold = GetMold(shp);
            if(mold != null && mold.IsHit(pick_area))
                results.Add(shp);
        }

        //==================================================================================
        /// <summary>図形の型板（型板を持つ図形はその型板、ほかは生成）</summary>
        protected virtual IVEShapeMold GetMold(T shp) {
            var holder = shp as IVEShapeMoldHolder;
            if(holder != null)
                return holder.Mold;
            return CreateMold(shp);
        }
        /// <summary>図形から型板を生成する（生成手段のない既定では型板なし）</summary>
        protected virtual IVEShapeMold CreateMold(T shp) {
            return null;
        }
        /// <summary>図形が選択可能か</summary>
        protected virtual bool IsSelectable(T shp) {
            return true;
        }
    }
}
