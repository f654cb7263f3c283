/*
 * Dialog that shows the stop-run view, with the Cancel and Help buttons removed and a fixed
 * starting size. The chosen stop action is read from the view each time StopRunChoice is read.
 */
using FendeVel.Framework.Views.AbstractDialog;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.IntegrationServers.Views.DMSEntityRunHistoryView
{
	public class StopRunPresenter : AbstractDialogPresenter, IStopRunPresenter
	{
		#region Declarations
		private IStopRunView _view;

		#endregion

		#region Constructors
		public StopRunPresenter(IUnityContainer container, IStopRunView view)
			: base(container)
		{
			this.Content = view;
			_view = view;

			this.ButtonCommands.Remove(this.Cancel);
			this.ButtonCommands.Remove(this.Help);

			this.MinHeight = 122;
			this.MinWidth = 450;
			this.Width = 450;
		}
		#endregion

		#region Public Properties
		public string Message
		{
			get;
			set;
		}

		public StopRunAction StopRunChoice
		{
			get { return _view.StopRunChoice; }
		}

		#endregion
	}
}
