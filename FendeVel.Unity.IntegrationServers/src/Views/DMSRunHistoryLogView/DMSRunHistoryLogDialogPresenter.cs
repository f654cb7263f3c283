using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Unity.IntegrationServers.Properties;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.IntegrationServers.Views.DMSRunHistoryLogView
{
	/// <summary>
	/// Dialog showing the log of one job run; the log text is read-only.
	/// </summary>
	public class DMSRunHistoryLogDialogPresenter : AbstractDialogPresenter
	{
		private IDMSRunHistoryLogView _view;

		public DMSRunHistoryLogDialogPresenter(IDMSRunHistoryLogView view, IUnityContainer container)
			: base(container)
		{
			_view = view;
			this.Content = view;
			view.Model = this;

			// Only closing is offered; there is nothing to confirm.
			this.ButtonCommands.Remove(this.Cancel);
			this.ButtonCommands.Remove(this.Help);
		}

		/// <summary>The log text, or a note that there is none.</summary>
		public string LogText
		{
			get { return _logText; }
			set { _logText = string.IsNullOrEmpty(value) ? Resources.DMSRunHistoryLogPresenterNoLogMessage : value; }
		}
		private string _logText;

		public string LogLabel
		{
			get { return Resources.DMSRunHistoryLogViewLogLabel; }
		}
	}
}
