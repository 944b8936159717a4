/*
 * Base for undoable model commands: subclasses implement Execute and Undo against the model passed
 * in at construction, and can add copies of shapes to a keyed shape list.
 */
using WelmeRex.StdLib.ExCollections;
using WelmeRex.FW.Mvcc;
using WelmeRex.Beldavia.SolriTia;
using WelmeRex.ShapeLib.VEShapeCommons;

namespace WelmeRex.Beldavia.BeldaviaDrawTool
{
    public abstract class AdtCommandBase : IMvccCommand
    {
		protected AdtModel ref_model;

		public abstract void Execute();
		public abstract void Undo();

		public AdtCommandBase(AdtModel m)
		{
			ref_model = m;
		}

		protected static ShapeBase addShapeClone(TDicLinkedList<string, IVEShape> shps, ShapeBase shp)
		{
			// The clone is stored under the clone's own Uid, and the clone is returned rather than
			// the passed shape.
			ShapeBase sc = (ShapeBase)shp.Clone();
			shps.Add(sc.Uid, sc);

			return sc;
		}

		public virtual bool MargeCommand(AdtCommandBase c)
		{
			return false;
		}
    }
}
