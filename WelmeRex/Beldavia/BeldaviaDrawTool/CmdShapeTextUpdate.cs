/*
 * Wraps a text edit on one text-rectangle or text-line shape as an undoable command on the model.
 * CreateCommand returns null when the id is absent, the shape is neither of those two kinds, or
 * the main edge already shows the requested text. Execute records the current text of the main
 * edge before writing the new one. Undo writes that recorded text back, so Execute must run before
 * Undo.
 */
using WelmeRex.Beldavia.BeldaviaShapes;
using WelmeRex.ShapeLib.VEShapes;

namespace WelmeRex.Beldavia.BeldaviaDrawTool {
    public class CmdShapeTextUpdate : AdtCommandBase {
        protected string shp_id;
        protected string shp_txt_new;
        protected string shp_txt_old;

        public CmdShapeTextUpdate(AdtModel m, string id, string txtNew) : base(m) {
            shp_id = string.Copy(id);
            shp_txt_new = string.Copy(txtNew);
            // Stays null until Execute captures the text that is being replaced.
            shp_txt_old = null;
        }

        public static CmdShapeTextUpdate CreateCommand(AdtModel model, string id, string txt) {
            if (!model.DocShapes.Dic.ContainsKey(id)) return null;
            var shp = model.DocShapes.Dic[id];
            if (shp is ShapeTextRect) {
                var st = shp as ShapeTextRect;
                // Matching text gives null, so no command is built for an edit that changes
                // nothing.
                if (st.GetEdgeMain().TextParam.DispText == txt) return null;
                return new CmdShapeTextUpdate(model, id, txt);
            }

            if (shp is ShapeTextLine) {
                var st = shp as ShapeTextLine;
                if (st.GetEdgeMain().TextParam.DispText == txt) return null;
                return new CmdShapeTextUpdate(model, id, txt);
            }

            return null;
        }


        public override void Execute() {
            // The shape id hint is sent both before and after the change, with the mold destroy
            // hint between them.
            ref_model.UpdateAllViews(HintShapeID.Create(shp_id));
            var shp = ref_model.DocShapes.Dic[shp_id];
            if (shp is ShapeTextRect) {
                var st = shp as ShapeTextRect;
                var edge = st.GetEdgeMain();
                // The old text is captured at execute time rather than at creation, so each
                // Execute re-reads what the edge shows at that moment.
                this.shp_txt_old = string.Copy(edge.TextParam.DispText);
                edge.TextParam.DispText = this.shp_txt_new;
            } else if (shp is ShapeTextLine) {
                var st = shp as ShapeTextLine;
                var edge = st.GetEdgeMain();
                this.shp_txt_old = string.Copy(edge.TextParam.DispText);
                edge.TextParam.DispText = this.shp_txt_new;
            }
            ref_model.UpdateAllViews(HintMoldDestroy.Create(shp_id));
            ref_model.UpdateAllViews(HintShapeID.Create(shp_id));
            ref_model.SetModify();
        }

        public override void Undo() {
            // Undo sends only a mold destroy hint; AdtController.UndoRedoEvt marks the model modified.
            var shp = ref_model.DocShapes.Dic[shp_id];
            if (shp is ShapeTextRect) {
                var st = shp as ShapeTextRect;
                var edge = st.GetEdgeMain();
                // Restores the text captured by the last Execute; the shape kind is checked the
                // same way as in Execute.
                edge.TextParam.DispText = this.shp_txt_old;
            } else if (shp is ShapeTextLine) {
                var st = shp as ShapeTextLine;
                var edge = st.GetEdgeMain();
                edge.TextParam.DispText = this.shp_txt_old;
            }
            ref_model.UpdateAllViews(HintMoldDestroy.Create(shp_id));
        }
    }
}
