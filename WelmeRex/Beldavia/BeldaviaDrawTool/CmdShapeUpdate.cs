/*
 * Replaces one shape in the model's DocShapes with an edited copy, either under the same uid or
 * under a new uid in place of an old one. The new shape is cloned when the command is created, and
 * Execute and Undo each insert a further clone. The two stored snapshots are therefore never the
 * objects placed in the model, and the command can be executed and undone repeatedly.
 */
using WelmeRex.Beldavia.BeldaviaDataUIs;
using WelmeRex.Beldavia.SolriTia;

namespace WelmeRex.Beldavia.BeldaviaDrawTool {
    public class CmdShapeUpdate : AdtCommandBase {
        protected ShapeBase _newShape;
        protected ShapeBase _oldShape;
        public CmdShapeUpdate(AdtModel m, ShapeBase nshp, ShapeBase oshp) : base(m) {
            _newShape = nshp;
            _oldShape = oshp;
        }

        public static CmdShapeUpdate CreateCommand(AdtModel model, ShapeBase shp) {
            var oshp = model.DocShapes.Dic[shp.Uid] as ShapeBase;
            // Returns null when the stored shape is the same instance or compares equal, so an
            // unchanged shape yields no command.
            if (object.Equals(oshp, shp)) return null;

            var nshp = shp.Clone() as ShapeBase;
            return new CmdShapeUpdate(model, nshp, oshp);
        }

        public static CmdShapeUpdate CreateCommand(AdtModel model, ShapeBase shp, string oldUid) {
            // Same uid falls back to the one-argument overload and its equality check; the rename
            // path skips that check.
            if (shp.Uid == oldUid) return CreateCommand(model, shp);

            var oshp = model.DocShapes.Dic[oldUid] as ShapeBase;
            var nshp = shp.Clone() as ShapeBase;
            return new CmdShapeUpdate(model, nshp, oshp);
        }

        public override void Execute() {
            var new_shp_cp = _newShape.Clone() as ShapeBase;
            ref_model.UpdateAllViews(HintShapeID.Create(_oldShape.Uid));
            ref_model.UpdateAllViews(HintMoldDestroy.Create(_oldShape.Uid));

            // Equal uids replace the entry in place; otherwise the three-argument Replace swaps
            // the old uid's entry for one under the new uid.
            if (_newShape.Uid == _oldShape.Uid) {
                ref_model.DocShapes.Replace(new_shp_cp.Uid, new_shp_cp);
            } else {
                ref_model.DocShapes.Replace(_oldShape.Uid, new_shp_cp.Uid, new_shp_cp);
            }

            ref_model.UpdateAllViews(HintShapeID.Create(new_shp_cp.Uid));
            ref_model.SetModify();
        }

        public override void Undo() {
            var old_shp_cp = _oldShape.Clone() as ShapeBase;
            ref_model.UpdateAllViews(HintMoldDestroy.Create(_newShape.Uid));

            if (_newShape.Uid == _oldShape.Uid) {
                ref_model.DocShapes.Replace(old_shp_cp.Uid, old_shp_cp);
            } else {
                // Reverses the rename by replacing the new uid's entry with a copy of the old
                // shape under its old uid.
                ref_model.DocShapes.Replace(_newShape.Uid, old_shp_cp.Uid, old_shp_cp);
            }
        }
    }
}
