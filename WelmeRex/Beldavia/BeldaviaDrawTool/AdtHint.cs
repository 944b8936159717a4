/*
 * A view-update hint that carries the view the change came from and an option saying whether
 * receivers decide on invalidation, must invalidate, or must not.
 */
using WelmeRex.FW.Mvcc;

namespace WelmeRex.Beldavia.BeldaviaDrawTool
{
	internal class AdtHint : IMvccHint
	{
		public enum Invalid_Option
		{
			trust_receiver,			// Receiverの判断で無効化するかを決める
			force_invalid,			// Receiverの判断に寄らず無効化する
			no_invalid				// Receiverにかかわらず無効化しない
		}
		
		protected object		view;
		protected Invalid_Option	invalid_opt;

		public AdtHint( object v, Invalid_Option opt )
		{
			view = v;
			invalid_opt = opt;
		}


		public object SourceView
		{
				set
				{
					view = value;
				}

				get
				{
					return view;
				}
		}
		
		public Invalid_Option InvalidOption 
		{
				set
				{ 
					invalid_opt = value;
				}

				get
				{ 
					return invalid_opt; 
				}

		}

		public bool	IsForceInvalid 
		{
				// This is true only for force_invalid, and IsNoInvalid is true only for
				// no_invalid, so trust_receiver makes both false.
				get
				{ 
					if(invalid_opt == Invalid_Option.force_invalid )
						return true;

					return false; 
				}
		}

		public bool	IsNoInvalid
		{
				get
				{ 
					if(invalid_opt == Invalid_Option.no_invalid )
						return true;

					return false; 
				}
		}
	}
}
