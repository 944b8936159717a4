/*
 * Base view for the model link: it keeps references to its model and controller, which AdtModel
 * sets and clears, and it offers empty OnUpdateModel and Destroy hooks for subclasses to override.
 */
using WelmeRex.FW.Mvcc;

namespace WelmeRex.Beldavia.BeldaviaDrawTool
{
	public class AdtView : IMvccView<AdtModel>
	{
		protected AdtModel		ref_doc;	
		protected AdtController	ref_cont;
		
		public AdtView()
		{
			ref_doc = null;
		}

		public AdtController RefController
		{
				set
				{ 
					 ref_cont = value; 
				}

				get
				{ 
					 return ref_cont; 
				}
		}

		public virtual void		OnUpdateModel( IMvccHint hint )
		{
		}

		public bool	IsConnectedModel
		{
			get{ return ref_doc!=null; }
		}

		public AdtModel	Model
		{
				set
				{ 
					 ref_doc = value;
				}

				get
				{ 
					return ref_doc;
				}
		}

		public virtual void Destroy()
		{

		}
	}
}
