/*
 * Contract for a transport dialog presenter that exposes its transport presenter through the
 * read-only TransportView property.
 */
#region Using Directives

using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Unity.IntegrationServers.Views.TransportView;

#endregion

namespace FendeVel.Unity.IntegrationServers.Views.TransportDialog
{
	public interface ITransportDialogPresenter : IAbstractDialogPresenter
	{
		ITransportPresenter TransportView
		{
			get;
		}
	}
}
