/*
 * Presenter contract for a permissions tab over a list of DMS entities. It adds an IsImmediate
 * flag and a commit step split into CanCommitChanges and CommitChanges, both returning bool.
 */
using System.Collections.Generic;

using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Views;

namespace FendeVel.Unity.IntegrationServers.Views.DMSEntityPermissionsView
{
	public interface IDMSEntityPermissionsPresenter : IEntityDetailsTabPresenter2, IEntityDetailsTabPresenter
	{
		#region Properties
		IList<IDMSEntity> Entities { get; set; }
		bool IsImmediate { get; set; }
		#endregion Properties

		#region Methods (2)

		// Public Methods (2) 

		bool CanCommitChanges();
		bool CommitChanges();

		#endregion Methods
	}
}
