/*
 * A mold that holds keyed child molds and, when destroyed, destroys its own part, then each child,
 * then empties the dictionary.
 */
using System.Collections.Generic;

namespace WelmeRex.ShapeLib.VEShapeMolds {
	public class TVEShapeCompositeMold<Tkey, Tmold>: VEShapeMold where Tmold : IVEShapeMold {
		//Mold_Predefined_Attributes
		protected Dictionary<Tkey, Tmold> mold_children;
		//--------Ctor--------
		public TVEShapeCompositeMold() {
			
		}

		public Dictionary<Tkey, Tmold> MoldChildren { get { return mold_children; } }

		public override void DestroyMold() {
            base.DestroyMold();
			// The null check lets a mold with no child dictionary be destroyed without error.
			if (MoldChildren != null) {
                foreach (var SeparateMold in MoldChildren.Values) {
                    SeparateMold.DestroyMold();
                }
                MoldChildren.Clear();
            }

		}
		
        
	}
}
