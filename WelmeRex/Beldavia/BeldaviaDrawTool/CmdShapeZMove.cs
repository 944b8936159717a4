/*
 * Moves a set of shapes to one end of the model's drawing sequence as an undoable command. Both
 * factories skip locked shapes and return null when no unlocked shape is left. Execute snapshots
 * the whole key sequence before moving anything, and Undo restores that snapshot with SetSequence.
 */
using System.Collections.Generic;
using System.Linq;
using WelmeRex.Beldavia.SolriTia;
using WelmeRex.ShapeLib.VEShapes;

namespace WelmeRex.Beldavia.BeldaviaDrawTool {
    public class CmdShapeZMove : AdtCommandBase {
        protected List<string> mov_uids;
        protected List<string> seq_old;
        /// <summary>
        /// True makes Execute call DocShapes.ToBack, and false makes it call ToFront.
        /// </summary>
        protected bool is_move_top = true;

        public CmdShapeZMove(AdtModel m, List<string> uids, bool mov_top) : base(m) {
            mov_uids = uids;
            is_move_top = mov_top;
        }

        public static CmdShapeZMove CreateCommandTop(AdtModel model, List<VEShape> shapes) {
            var uids = new List<string>(shapes.Count);
            shapes.ForEach(shp=> {
                // The cast assumes every entry is a ShapeBase.
                if(!(shp as ShapeBase).IsLocked) uids.Add(string.Copy(shp.Uid));
            });
            if (uids.Count == 0) return null;
            return new CmdShapeZMove(model , uids, true);
        }
        public static CmdShapeZMove CreateCommandBack(AdtModel model, List<VEShape> shapes) {
            var uids = new List<string>(shapes.Count);
            shapes.ForEach(shp=> {
                if(!(shp as ShapeBase).IsLocked) uids.Add(string.Copy(shp.Uid));
            });
            if (uids.Count == 0) return null;
            return new CmdShapeZMove(model, uids, false);
        }

        public override void Execute() {
            // Taken before the first move, so the snapshot holds the order that Undo must return
            // to.
            seq_old = ref_model.DocShapes.SequenceKey();
            // Shapes are moved one at a time in list order, so the list order decides their
            // relative order at the new end.
            mov_uids.ForEach(uid => {
                var shp = ref_model.DocShapes.Dic[uid];
                ref_model.UpdateAllViews(HintShapeID.Create(shp.Uid));
                ref_model.UpdateAllViews(HintMoldDestroy.Create(shp.Uid));
                if (is_move_top) {
                    ref_model.DocShapes.ToBack(uid);    
                } else {
                    ref_model.DocShapes.ToFront(uid);
                }
                ref_model.UpdateAllViews(HintShapeID.Create(shp.Uid));
            });
            ref_model.SetModify();
        }

        public override void Undo() {
            ref_model.DocShapes.SetSequence(seq_old);
            // Every shape in the restored sequence gets a mold destroy hint, not only the moved
            // ones.
            foreach(var s in seq_old) {
                ref_model.UpdateAllViews(HintMoldDestroy.Create(s));
            }
        }
    }
}
