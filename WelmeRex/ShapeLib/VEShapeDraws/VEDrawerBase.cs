/*
 * Stores shared drawing state (a Graphics target, the current operation mode and a default size)
 * behind properties, and does no drawing itself.
 */
#region using directives

using System.Drawing;

#endregion

#region Namespace declaration

namespace WelmeRex.ShapeLib.VEShapeDraws
{
	#region Class declaration

	public class VEDrawerBase
	{
		#region Constructors

		public VEDrawerBase() { }

		#endregion

		#region Public types

		public enum DrawOperations { Default, Select, Editing, Other };

		#endregion

		#region Protected fields

		/// <summary>
		/// Null until RefGraphics is set.
		/// </summary>
		protected Graphics ref_g = null;
		protected DrawOperations draw_operation = DrawOperations.Default;
		/// <summary>
		/// DefaultSize accepts any value without a range check, zero or negative included.
		/// </summary>
		protected int def_size = 10;

		#endregion

		#region Public properties

		public Graphics RefGraphics
		{
			get { return this.ref_g; }
			set { this.ref_g = value; }
		}


		public int DefaultSize
		{
			get { return this.def_size; }
			set { this.def_size = value; }
		}

		#endregion

		#region Protected properties

		/// <summary>
		/// Protected, so only derived classes change the mode, which starts as Default.
		/// </summary>
		protected DrawOperations DrawOperation
		{
			get { return this.draw_operation; }
			set { this.draw_operation = value; }
		}

		#endregion
	}

	#endregion
}

#endregion
