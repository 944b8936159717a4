/*
 * Applies text edits to several shapes as one undoable command. CreateCommand takes (uid, new
 * text) pairs, drops those whose main-edge text already matches, and records the old text at
 * creation time. Execute writes the new texts and Undo writes the old ones, each walking three
 * parallel lists by index. Each step sends the same hint pattern as the single-shape text command.
 */
using System.Collections.Generic;
using WelmeRex.Beldavia.SolriTia;
using WelmeRex.Beldavia.BeldaviaShapes;
using WelmeRex.ShapeLib.VEShapes;
using WelmeRex.StdLib.BaseUtil;

namespace WelmeRex.Beldavia.BeldaviaDrawTool
{
    public class CmdShapesTextUpdate : AdtCommandBase
    {
        protected List<string> _shpUids;
        protected List<string> _newTexts;
        protected List<string> _oldTexts;

        /// <summary>
        /// The three lists are parallel: index i holds the uid, new text and old text of the same
        /// shape.
        /// </summary>
        public CmdShapesTextUpdate(AdtModel m, List<string> uids, List<string> newTxts, List<string>oldTxts) : base(m)
        {
            _shpUids = uids;
            _newTexts = newTxts;
            _oldTexts = oldTxts;
        }

        public static CmdShapesTextUpdate CreateCommand(AdtModel model, List<Pack2<string, string>> dats)
        {
            var uids = new List<string>(dats.Count);
            var newTxts = new List<string>(dats.Count);
            var oldTxts = new List<string>(dats.Count);

            foreach (var d in dats)
            {
                // Member1 is the shape uid and Member2 is the requested text.
                string shpUid = d.Member1;
                string newTxt = d.Member2;
                // Assumes each uid is present and its shape's main edge implements
                // ITextParamHolder.
                ITextParamHolder edge = (model.DocShapes.Dic[shpUid] as ShapeBase).GetMainEdge() as ITextParamHolder;
                // Example: for pairs (a,"x") and (b,"y"), where b already shows "y", only a is
                // recorded.
                if (edge.TextParam.DispText == newTxt) continue;
                uids.Add(shpUid);
                newTxts.Add(newTxt);
                // Old text is fixed here at creation, so Undo restores the text shown when the
                // command was built.
                oldTxts.Add(edge.TextParam.DispText);
            }

            // Null when every pair was unchanged or the input was empty.
            if (uids.Count == 0) return null;
            return new CmdShapesTextUpdate(model, uids, newTxts, oldTxts);
        }

        public override void Execute()
        {
            for (int i = 0; i < _shpUids.Count; i++)
            {
                string uid = _shpUids[i];
                string txt = _newTexts[i];
                // Id hint, then the text write, then mold destroy and id hints again, per shape.
                ref_model.UpdateAllViews(HintShapeID.Create(uid));
                ((ref_model.DocShapes.Dic[uid] as ShapeBase).GetMainEdge() as ITextParamHolder).TextParam.DispText = txt;
                ref_model.UpdateAllViews(HintMoldDestroy.Create(uid));
                ref_model.UpdateAllViews(HintShapeID.Create(uid));
            }
            ref_model.SetModify();
        }

        public override void Undo()
        {
            // Undo walks the shapes in the same forward order as Execute.
            for (int i = 0; i < _shpUids.Count; i++)
            {
                string uid = _shpUids[i];
                string txt = _oldTexts[i];
                ref_model.UpdateAllViews(HintShapeID.Create(uid));
                ((ref_model.DocShapes.Dic[uid] as ShapeBase).GetMainEdge() as ITextParamHolder).TextParam.DispText = txt;
                ref_model.UpdateAllViews(HintMoldDestroy.Create(uid));
                ref_model.UpdateAllViews(HintShapeID.Create(uid));
            }
        }
    }
}
