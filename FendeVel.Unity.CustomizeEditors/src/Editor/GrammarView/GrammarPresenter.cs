/*
 * Wraps an injected grammar view for hosting, exposing that view with a fixed header and accepting
 * an active item without keeping it.
 */
using FendeVel.Unity.CustomizeEditors.Editor.GrammarView;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.CustomizeEditors.Editor.GrammarView
{
	public class GrammarPresenter: IGrammarPresenter
	{
		private IGrammarView view;

		public GrammarPresenter(IGrammarView view)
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
			get { return "Grammar"; }
		}

		public object View
		{
			get { return view; }
		}

		#endregion
	}
}
