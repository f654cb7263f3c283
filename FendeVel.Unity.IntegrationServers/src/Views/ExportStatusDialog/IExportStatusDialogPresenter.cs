/*
 * Contract for an export status dialog presenter. It takes a write-only ProgressManager and holds
 * the transport service and an in-progress flag. It also adds a call that updates the cancel
 * button when the export completes.
 */
#region Using Directives


using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.IntegrationServers.Services;

#endregion

namespace FendeVel.Unity.IntegrationServers.Views.ExportStatusDialog
{
	public interface IExportStatusDialogPresenter : IAbstractDialogPresenter
	{
		ProgressManager ProgressMgr
		{
			set;
		}

		ITransportService TransportService
		{
			get;
			set;
		}

		bool TransportInProgress
		{
			get;
			set;
		}

		void UpdateCancelButtonComplete();
	}
}
