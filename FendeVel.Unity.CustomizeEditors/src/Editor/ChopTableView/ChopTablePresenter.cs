/*
 * Wraps an injected chop table view for hosting, exposing that view together with a fixed header
 * string and accepting an active item without keeping it.
 */
using FendeVel.Unity.CustomizeEditors.Editor.ChopTableView;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.CustomizeEditors.Editor.ChopTableView
{
	public class ChopTablePresenter: IChopTablePresenter
	{
		private IChopTableView view;

		public ChopTablePresenter(IChopTableView view)
		{
			this.view = view;
		}

		#region IQKBEntityPresenter Members

		public IEntity ActiveItem
		{
			// The assigned value is discarded, so reading back is not possible.
			set { }
		}

		#endregion

		#region IViewPresenter Members

		public object Header
		{
			get { return "Chop Table"; }
		}

		public object View
		{
			get { return view; }
		}

		#endregion
	}
}
