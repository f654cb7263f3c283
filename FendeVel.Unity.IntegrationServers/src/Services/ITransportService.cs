/*
 * Contract for the Management Server transport service. It holds the repository entities to move
 * and an IsImporting flag for the direction, along with a settable default overwrite action. It
 * also exposes a progress manager, the linked IManagementServersService and a read-only list of
 * DMS entities, and it is disposable.
 */
using System;
using System.Collections.Generic;

using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;

using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.IntegrationServers.Services
{
	/// <summary>
	/// Contracted functionality of the Management Server Transport service.
	/// </summary>
	public interface ITransportService : IDisposable
	{
		#region Properties
		TransportOverwriteAction DefaultOverwriteAction { get; set; }
		ProgressManager ProgressMgr { get; }

		IManagementServersService ManagementServersService { get; set; }

		IList<IRepositoryEntity> Entities { get; set; }
		bool IsImporting { get; set; }

		IList<IDMSEntity> DMSEntities { get; }
		#endregion
	}
}
