namespace WelmeRex.Beldavia.BeldaviaDrawTool
{
	/// <summary>
	/// Base for undoable edits. Execute must be repeatable after Undo, because redo calls it again.
	/// </summary>
	public abstract class AdtCommandBase
	{
		protected AdtModel ref_model = null;
		
		public AdtCommandBase(AdtModel m)
		{
			ref_model = m;
		}

		public abstract void Execute();
		
		public abstract void Undo();

		/// <summary>
		/// Returns false by default, meaning the command is not merged with the next one.
		/// </summary>
		public virtual bool MargeCommand(AdtCommandBase c)
		{
			return false;
		}
	}
}
