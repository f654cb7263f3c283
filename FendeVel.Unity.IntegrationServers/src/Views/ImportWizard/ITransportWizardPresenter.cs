/*
 * Contract for a transport wizard presenter. It holds a settable transport service and an
 * in-progress flag, and exposes a read-only list of IDMSEntity items and a server name.
 */
#region Using Directives

using System.Collections.Generic;

using FendeVel.Framework.Views.AbstractWizard;
using FendeVel.Unity.IntegrationServers.Services;
using FendeVel.Unity.Common.Objects;

#endregion

namespace FendeVel.Unity.IntegrationServers.Views.ImportWizard
{
	public interface ITransportWizardPresenter : IAbstractWizardPresenter
	{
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
		IList<IDMSEntity> DMSEntities
		{
			get;
		}
		string DMSServerName
		{
			get;
		}
		/// <summary>Moves the wizard to its next page.</summary>
		void OnNext();
	}
}
