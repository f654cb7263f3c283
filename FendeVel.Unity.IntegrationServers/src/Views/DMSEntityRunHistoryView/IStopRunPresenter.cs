/*
 * Dialog presenter contract for stopping a run: it carries a Message and reports the chosen
 * StopRunAction read-only.
 */
using FendeVel.Unity.Common.Views.PortletsContainerView;
using FendeVel.Framework.Views.AbstractDialog;

namespace FendeVel.Unity.IntegrationServers.Views.DMSEntityRunHistoryView
{
	public interface IStopRunPresenter : IAbstractDialogPresenter
	{
		#region Properties
		string Message { get; set; }
        StopRunAction StopRunChoice { get; }
		#endregion
	}
}
