/*
 * Undoable edit commands for an AdtModel: adding one or many shapes, replacing custom data on one
 * or several shapes, changing the page size, swapping one set of shapes for another, and moving
 * shapes. Each class has a static CreateCommand that captures the before and after state, and some
 * of these return null when nothing would change. Execute applies the after state and Undo
 * restores the before state through the model's DocShapes list. Views are told of each change with
 * HintShapeID and HintMoldDestroy hints, and each Execute marks the document modified through
 * SetModify.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelmeRex.StdLib.BaseUtil;
using WelmeRex.StdLib.ExCollections;
using WelmeRex.DrawUtil.PageSettings;
using WelmeRex.ShapeLib.VEShapes;
using WelmeRex.Beldavia.SolriTia;
using System.Drawing;

namespace WelmeRex.Beldavia.BeldaviaDrawTool
{
	/// <summary>
	/// Adds one shape. The document gets a clone of the stored shape, not the stored shape itself,
	/// so the stored shape can be added again on redo.
	/// </summary>
	public class CmdShapeAdd : AdtCommandBase
	{
		protected ShapeBase	shape;

		public CmdShapeAdd( AdtModel m, ShapeBase s ) : base(m)
		{
			shape = s;
		}

        public static CmdShapeAdd CreateCommand(AdtModel m, ShapeBase shp)
        {
            // A Uid that is already in the document is cleared on the caller's shape, so Execute
            // makes a fresh one instead of throwing at the duplicate-key check.
            if (shp.Uid != null)
            {
                if (m.DocShapes.Dic.ContainsKey(shp.Uid))
                    shp.Uid = null;
            }

            return new CmdShapeAdd(m, shp);
        }

        public string   ShapeID => shape.Uid;

        public override void Execute()
		{
            // A Uid is made only on the first Execute and is kept on the stored shape, so a redo
            // after Undo reuses the same Uid and Undo can find the clone by it.
            if (shape.Uid == null || shape.Uid == "")
            {
                shape.Uid = ref_model.MakeShapeUid(shape);
                if (shape.Uid == null)
                {
                    throw new Exception("シェイプのUIDが作成できない");
                }
            }

            ShapeBase new_shp = (ShapeBase)shape.Clone();

            // A duplicate key throws before anything is added, which leaves the model and views
            // untouched.
            if (ref_model.DocShapes.Dic.ContainsKey(new_shp.Uid))
            {
                throw new Exception("すでに同じキーのシェイプが存在する");
            }

			ref_model.DocShapes.Add( new_shp.Uid, new_shp );

			ref_model.UpdateAllViews( HintShapeID.Create( new_shp.Uid ) );

			ref_model.SetModify();
		}

		public override void Undo()
		{
            // Undo does nothing when the Uid is no longer in the document.
            if (!ref_model.DocShapes.Dic.ContainsKey(shape.Uid))
            {
                return;
            }

            ref_model.DocShapes.Remove(shape.Uid);

			ref_model.UpdateAllViews( HintMoldDestroy.Create( shape.Uid ) );
		}
	}

	/// <summary>
	/// Replaces the custom data key/value list of one existing shape, keeping the old and new lists
	/// so that Execute and Undo can run repeatedly.
	/// </summary>
	public class CmdCustomDataUpdate : AdtCommandBase
	{
        protected string shape_uid;
        protected SortedList<string, string> new_custom_data;
        protected SortedList<string, string> old_custom_data;

        public CmdCustomDataUpdate( AdtModel m, string sid,
            SortedList<string,string> ncd, SortedList<string,string> ocd ) : base(m)
		{
            shape_uid = sid;
            new_custom_data = ncd;
            old_custom_data = ocd;
		}

        public static CmdCustomDataUpdate CreateCommand( AdtModel model, ShapeBase shp,
            SortedList<string,string> dat )
        {
            // Returns null when the shape is not in the document or the data is equal to what it
            // already has, so callers must check for null before running the command.
            if (!model.DocShapes.Dic.ContainsKey(shp.Uid))
            {
                return null;
            }

            if (ShapeBase.IsEqualsCustomData(shp.CustomData, dat))
            {
                return null;
            }

            SortedList<string, string> old_custom_data = ShapeBase.CloneCustomData(shp.CustomData);
            SortedList<string, string> new_custom_data = ShapeBase.CloneCustomData(dat);

            return new CmdCustomDataUpdate( model, string.Copy(shp.Uid), new_custom_data, old_custom_data );
        }

        public override void Execute()
        {
            // The shape is given a clone rather than the stored list, so later edits to the
            // shape's data do not change what a redo applies.
            SortedList<string, string> new_custom_data = ShapeBase.CloneCustomData(this.new_custom_data);

            // Hints for the shape go out in a fixed order: HintShapeID, then HintMoldDestroy, then
            // the data is swapped and HintShapeID is sent again.
            ref_model.UpdateAllViews(HintShapeID.Create(shape_uid));

            ref_model.UpdateAllViews(HintMoldDestroy.Create(shape_uid));

            ((ShapeBase)ref_model.DocShapes.Dic[shape_uid]).CustomData = new_custom_data;

            ref_model.UpdateAllViews(HintShapeID.Create(shape_uid));

            ref_model.SetModify();
        }

		public override void Undo()
		{
            SortedList<string, string> old_custom_data = ShapeBase.CloneCustomData(this.old_custom_data);

            ref_model.UpdateAllViews(HintShapeID.Create(shape_uid));

            ref_model.UpdateAllViews(HintMoldDestroy.Create(shape_uid));

            ((ShapeBase)ref_model.DocShapes.Dic[shape_uid]).CustomData = old_custom_data;

            ref_model.UpdateAllViews(HintShapeID.Create(shape_uid));
        }
    }

    /// <summary>
    /// Replaces custom data on several shapes in one undo step. The new and old lists hold (Uid,
    /// data) pairs in matching order.
    /// </summary>
    public class CmdCustomDatasUpdate : AdtCommandBase
    {
        protected List<Pack2<string, SortedList<string, string>>> _new_custom_data;
        protected List<Pack2<string, SortedList<string, string>>> _old_custom_data;

        public CmdCustomDatasUpdate(AdtModel m, 
            List<Pack2<string, SortedList<string, string>>> ncd, 
            List<Pack2<string, SortedList<string, string>>> ocd) : base(m)
        {
            _new_custom_data = ncd;
            _old_custom_data = ocd;
        }

        public static CmdCustomDatasUpdate CreateCommand(AdtModel model,
            List<Pack2<string,SortedList<string,string>>> dats)
        {
            List<Pack2<string, SortedList<string, string>>> _old_cds
                = new List<Pack2<string, SortedList<string, string>>>();
            List<Pack2<string, SortedList<string, string>>> _new_cds
                = new List<Pack2<string, SortedList<string, string>>>();

            // Only entries whose data differs from the shape's current data are recorded. For
            // example, three entries with one unchanged give two pairs in each list.
            foreach (var v in dats)
            {
                string sid = v.Member1;
                SortedList<string, string> cd = v.Member2;

                ShapeBase shp = model.DocShapes.Dic[sid] as ShapeBase;

                if (shp == null)
                    continue;

                if (ShapeBase.IsEqualsCustomData(shp.CustomData, cd))
                    continue;

                SortedList<string, string> dat_old = ShapeBase.CloneCustomData(shp.CustomData);
                Pack2<string, SortedList<string, string>> pck_old = new Pack2<string, SortedList<string, string>>(shp.Uid, dat_old);

                SortedList<string, string> dat_new = ShapeBase.CloneCustomData(cd);
                Pack2<string, SortedList<string, string>> pck_new = new Pack2<string, SortedList<string, string>>(sid, dat_new);

                _old_cds.Add(pck_old);
                _new_cds.Add(pck_new);
            }

            // Returns null when no entry would change anything.
            if ( 0 == _new_cds.Count )
            {
                return null;
            }

            return new CmdCustomDatasUpdate(model, _new_cds, _old_cds);
        }

        public override void Execute()
        {
            foreach (var v in _new_custom_data)
            {
                string sid = v.Member1;
                SortedList<string, string> dat = ShapeBase.CloneCustomData(v.Member2);

                ref_model.UpdateAllViews(HintShapeID.Create(sid));

                ref_model.UpdateAllViews(HintMoldDestroy.Create(sid));

                ((ShapeBase)ref_model.DocShapes.Dic[sid]).CustomData = dat;

                ref_model.UpdateAllViews(HintShapeID.Create(sid));
            }

            ref_model.SetModify();
        }

        public override void Undo()
        {
            foreach (var v in _old_custom_data)
            {
                string sid = v.Member1;
                SortedList<string, string> dat = ShapeBase.CloneCustomData(v.Member2);

                ref_model.UpdateAllViews(HintShapeID.Create(sid));

                ref_model.UpdateAllViews(HintMoldDestroy.Create(sid));

                ((ShapeBase)ref_model.DocShapes.Dic[sid]).CustomData = dat;

                ref_model.UpdateAllViews(HintShapeID.Create(sid));
            }

            // Unlike the single-shape command, Undo here also marks the document modified.
            ref_model.SetModify();
        }
    }
    /// <summary>
    /// Changes the page size setting. The model's PageSize setter already sends a HintPageSet, so
    /// Execute and Undo each send two page hints.
    /// </summary>
    public class CmdPageUpdate : AdtCommandBase
	{
		protected PageSizeSetting	new_pss;
		protected PageSizeSetting	old_pss;

		public CmdPageUpdate(AdtModel m, PageSizeSetting npss, PageSizeSetting opss )	: base(m)
		{
			new_pss = npss;
			old_pss = opss;
		}

		public static CmdPageUpdate CreateCommand(AdtModel model, PageSizeSetting pss)
		{
			// The old setting is kept as the same object the model holds. Undo assigns a clone of
			// it.
			PageSizeSetting oldpss = model.PageSize;

			// object.Equals handles a null on either side and otherwise uses PageSizeSetting's
			// Equals. An unchanged setting gives null.
			if ( object.Equals(oldpss, pss) )
				return null;

			PageSizeSetting newpss = (PageSizeSetting)(pss.Clone());

			return new CmdPageUpdate( model, newpss, oldpss );
		}


		public override void	Execute()
		{
            PageSizeSetting pss = (PageSizeSetting)(new_pss.Clone());

			ref_model.PageSize = pss;

			ref_model.UpdateAllViews( new HintPageSet(null) );

            ref_model.SetModify();
        }

		public override void	Undo()
		{
			PageSizeSetting pss = (PageSizeSetting)(old_pss.Clone());

			ref_model.PageSize = pss;

			ref_model.UpdateAllViews( new HintPageSet(null) );
		}
	}


	/// <summary>
	/// Adds a list of shapes in one step, in list order, with the same Uid handling as CmdShapeAdd.
	/// </summary>
	public class CmdShapesAdd : AdtCommandBase
	{
		public List<ShapeBase>	add_shapes;
		
		public CmdShapesAdd( AdtModel m, List<ShapeBase> shps ) : base(m)
		{
			add_shapes = shps;
		}

        public static CmdShapesAdd CreateCommand(AdtModel m, List<ShapeBase> shps)
        {
            foreach(ShapeBase shp in shps )
            {
                if (shp.Uid != null)
                {
                    if (m.DocShapes.Dic.ContainsKey(shp.Uid))
                        shp.Uid = null;
                }
            }

            return new CmdShapesAdd(m,shps);
        }

        public override void Execute()
		{
			foreach(ShapeBase shp_src in add_shapes)
			{
                // Each new Uid is added to the document before the next shape is handled, so
                // MakeShapeUid sees it. For example, two shapes with BaseName Line and no Uid get
                // Line_0 and Line_1 in an empty document.
                if (shp_src.Uid == null || shp_src.Uid == "")
                {
                    shp_src.Uid = ref_model.MakeShapeUid(shp_src);
                    if (shp_src.Uid == null)
                    {
                        throw new Exception("シェイプのUIDが作成できない");
                    }
                }

				ShapeBase new_shp = (ShapeBase)(shp_src.Clone());

                ref_model.DocShapes.Add(new_shp.Uid, new_shp);

                ref_model.UpdateAllViews(HintShapeID.Create(new_shp.Uid));
			} 

			ref_model.SetModify();
		}

		public override void Undo()
		{
			foreach(ShapeBase shp_src in add_shapes)
			{
                // Removal uses the Uids kept on the source shapes and stops at the first Uid that
                // is not found.
                if (!ref_model.DocShapes.Dic.ContainsKey(shp_src.Uid))
                    return;

                ref_model.DocShapes.Remove(shp_src.Uid);

				ref_model.UpdateAllViews( HintMoldDestroy.Create(shp_src.Uid) );
			} 
		}
	}

    /// <summary>
    /// Adds one set of shapes and removes another set in one undo step. Undo restores both the
    /// removed shapes and the earlier document order.
    /// </summary>
    public class CmdShapeReplace : AdtCommandBase
    {
        private readonly IReadOnlyList<ShapeBase> _addShapes;
        private readonly IReadOnlyList<string> _deleteShapeUids;
        /// <summary>
        /// Filled by Execute with the shapes it actually removed. Undo reads it, so Undo needs an
        /// earlier Execute.
        /// </summary>
        private IReadOnlyList<ShapeBase> _deletedShapes;
        /// <summary>
        /// The document's key order taken at the start of Execute.
        /// </summary>
        private List<string> _shapesSequenceUids;

        public CmdShapeReplace(AdtModel m, IReadOnlyList<ShapeBase> addShapes, IReadOnlyList<string> deleteShapeUids)
            : base(m)
        {
            _addShapes = addShapes;
            _deleteShapeUids = deleteShapeUids;
        }
        public static CmdShapeReplace CreateCommand(
            AdtModel m, IReadOnlyList<ShapeBase> addShapes, IReadOnlyList<ShapeBase> deleteShapes)
        {
            foreach (ShapeBase shp in addShapes)
            {
                if (shp.Uid != null)
                {
                    if (m.DocShapes.Dic.ContainsKey(shp.Uid))
                        shp.Uid = null;
                }
            }

            var deleteUids = new List<string>(deleteShapes.Count);
            foreach (ShapeBase shape in deleteShapes)
            {
                // Locked shapes are left out of the deletion and stay in the document.
                if (shape.IsLocked) continue;

                deleteUids.Add(shape.Uid);
            }

            return new CmdShapeReplace(m, addShapes, deleteUids);
        }

        /// <summary>
        /// Reads the Uids from the stored shapes. Before Execute, entries may be null because
        /// duplicate Uids were cleared; after Execute, they are the Uids used in the document.
        /// </summary>
        public IReadOnlyList<string> GetAddedShapeIDs()
        {
            return _addShapes.Select(shp => shp.Uid).ToArray();
        }

        public override void Execute()
        {
            // The order is recorded before any add or remove. Undo re-adds the deleted shapes and
            // then passes this snapshot to SetSequence to restore the order.
            _shapesSequenceUids = ref_model.DocShapes.SequenceKey();

            foreach (ShapeBase shp_src in _addShapes)
            {
                // Converted shapes come from one template and may share its Uid, so an Uid that an
                // earlier shape of this list has just taken is made anew as well.
                if (shp_src.Uid == null || shp_src.Uid == "" || ref_model.DocShapes.Dic.ContainsKey(shp_src.Uid))
                {
                    shp_src.Uid = ref_model.MakeShapeUid(shp_src);
                    if (shp_src.Uid == null)
                    {
                        throw new Exception("シェイプのUIDが作成できない");
                    }
                }

                ShapeBase new_shp = (ShapeBase)shp_src.Clone();

                ref_model.DocShapes.Add(new_shp.Uid, new_shp);

                ref_model.UpdateAllViews(HintShapeID.Create(new_shp.Uid));
            }

            var shapesToDelete = new List<ShapeBase>(_deleteShapeUids.Count);
            foreach (string uid in _deleteShapeUids)
            {
                // Each removed shape is announced with HintShapeID while it is still in the
                // document, and with HintMoldDestroy after removal.
                ref_model.UpdateAllViews(HintShapeID.Create(uid));

                // Remove returns the removed shape, which is kept for Undo.
                var deletedShape = (ShapeBase)ref_model.DocShapes.Remove(uid);
                ref_model.UpdateAllViews(HintMoldDestroy.Create(uid));

                shapesToDelete.Add(deletedShape);
            }

            _deletedShapes = shapesToDelete;

            ref_model.SetModify();
        }

        public override void Undo()
        {
            foreach (ShapeBase shp_src in _addShapes)
            {
                if (!ref_model.DocShapes.Dic.ContainsKey(shp_src.Uid))
                    return;

                ref_model.DocShapes.Remove(shp_src.Uid);

                ref_model.UpdateAllViews(HintMoldDestroy.Create(shp_src.Uid));
            }

            foreach (ShapeBase shp_src in _deletedShapes)
            {
                // Removed shapes are re-added as clones, so _deletedShapes keeps the same objects
                // for the next redo and undo.
                ShapeBase new_shp = (ShapeBase)shp_src.Clone();

                ref_model.DocShapes.Add(new_shp.Uid, new_shp);

                ref_model.UpdateAllViews(HintShapeID.Create(new_shp.Uid));
            }

            ref_model.DocShapes.SetSequence(_shapesSequenceUids);
        }
    }

    /// <summary>
    /// Moves shapes by an offset by replacing each one with a moved clone. The old list holds the
    /// very objects that were in the document.
    /// </summary>
    public class CmdShapeMove : AdtCommandBase
    {
        protected List<ShapeBase>	new_shapes;
        protected List<ShapeBase>	old_shapes;
        
        public CmdShapeMove(AdtModel m, List<ShapeBase> new_shps, List<ShapeBase> old_shps )	: base(m)
        {
            new_shapes = new_shps;
            old_shapes = old_shps;
        }

        public static CmdShapeMove CreateCommand(AdtModel model, 
            List<ShapeLib.VEShapes.VEShape> shps, Point ptDelt )
        {
            List<ShapeBase> old_shps = new List<ShapeBase>( shps.Count );
            List<ShapeBase> new_shps = new List<ShapeBase>(shps.Count);
    
            foreach( ShapeLib.VEShapes.VEShape vshp in shps )
            {
                // The original object itself is kept, not a clone, and Undo puts these objects
                // back.
                old_shps.Add((ShapeBase)vshp);

                ShapeBase shp = (ShapeBase)vshp.Clone();

                // The offset is applied to the clone only, so the document shape is unchanged
                // until Execute.
                shp.MoveIndexed( ptDelt, true );
    
                new_shps.Add( shp );
            }

			return new CmdShapeMove( model, new_shps, old_shps );
        }

        public override void	Execute()
        {
            foreach(ShapeBase shp_src in new_shapes)
            {
				ShapeBase shp = (ShapeBase)(shp_src.Clone());

				ref_model.UpdateAllViews( HintShapeID.Create( shp.Uid ) );

				ref_model.UpdateAllViews( HintMoldDestroy.Create( shp.Uid ) );

                // Replace looks up the shape by Uid, so the moved clone must keep the original's
                // Uid.
                ref_model.DocShapes.Replace( shp.Uid, shp );

				ref_model.UpdateAllViews( HintShapeID.Create( shp.Uid ) );
            }

            ref_model.SetModify();
        }

        public override void	Undo()
        {
            foreach(ShapeBase shp_src in old_shapes)
            {
				// Unlike Execute, Undo sends no HintShapeID before replacing, only HintMoldDestroy
				// and then HintShapeID after.
				ref_model.UpdateAllViews( HintMoldDestroy.Create( shp_src.Uid ) );

                ref_model.DocShapes.Replace( shp_src.Uid, shp_src );

				ref_model.UpdateAllViews( HintShapeID.Create( shp_src.Uid ) );
            }
        }
    }
}
