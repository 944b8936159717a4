/*
 * Deletes the unlocked shapes in a selection as an undoable command. Execute records the key
 * sequence, removes each shape, and keeps the removed objects. Undo adds clones of those objects
 * back and then reapplies the recorded sequence.
 */
using System.Collections.Generic;
using WelmeRex.Beldavia.SolriTia;
using WelmeRex.Beldavia.BeldaviaShapes;
using WelmeRex.Beldavia.BeldaviaDataUIs;
using WelmeRex.ShapeLib.VEShapes;

namespace WelmeRex.Beldavia.BeldaviaDrawTool {
    public class CmdShapesDelete : AdtCommandBase {
        protected List<string> del_shp_uids;
        protected List<string> seq_shp_uids;
        protected List<ShapeBase> deleted_shapes;

        public CmdShapesDelete(AdtModel m, List<string> del_uids) : base(m) {
            del_shp_uids = del_uids;
        }

        public  static CmdShapesDelete CreateCommand(AdtModel model, List<VEShape> shps)
        {
            var uids = new List<string>(shps.Count);
            foreach (var shp in shps) {
                // Locked shapes are left out, and a selection made only of locked shapes gives
                // null.
                if (!( shp as ShapeBase).IsLocked) uids.Add(shp.Uid);
            }
            if (uids.Count == 0) return null;
            return new CmdShapesDelete(model, uids);
        }
        public override void Execute()
        {
            // Snapshot taken before any removal so that Undo can restore the original order.
            seq_shp_uids = ref_model.DocShapes.SequenceKey();
            deleted_shapes = new List<ShapeBase>(del_shp_uids.Count);
            foreach (var uid in del_shp_uids) {
                ref_model.UpdateAllViews(HintShapeID.Create(uid));
                var shp = ref_model.DocShapes.Remove(uid);
                ref_model.UpdateAllViews(HintMoldDestroy.Create(uid));
                // Keeps the object returned by Remove so that Undo can bring it back.
                deleted_shapes.Add(shp as ShapeBase);
            }
        }

        public override void Undo()
        {
            foreach (var shp in deleted_shapes) {
                // Clones are added, so the kept objects stay untouched if Undo runs again after a
                // later Execute.
                var cp = shp.Clone() as ShapeBase;
                ref_model.DocShapes.Add(cp.Uid , cp);
                ref_model.UpdateAllViews(HintShapeID.Create(cp.Uid));
            }
            // Applied after all adds, so every uid in the recorded sequence is present again when
            // the order is restored.
            ref_model.DocShapes.SetSequence(seq_shp_uids);
        }
    }
}
