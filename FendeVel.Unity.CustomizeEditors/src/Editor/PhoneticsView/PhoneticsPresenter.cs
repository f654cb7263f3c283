/*
 * Wraps an injected phonetics view for hosting, exposing that view with a fixed header and
 * accepting an active item without keeping it.
 */
using FendeVel.Unity.CustomizeEditors.Editor.PhoneticsView;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.CustomizeEditors.Editor.PhoneticsView
{
	public class PhoneticsPresenter: IPhoneticsPresenter
	{
		private IPhoneticsView view;

		public PhoneticsPresenter(IPhoneticsView view)
		{
			this.view = view;
		}

		#region IQKBEntityPresenter Members

		public IEntity ActiveItem
		{
			// The assigned value is discarded.
			set { }
		}

		#endregion

		#region IViewPresenter Members

		public object Header
		{
			get { return "Phocetics"; }
		}

		public object View
		{
			get { return view; }
		}

		#endregion
	}
}
