/*
 * Contract for a summary presenter. It adds only a read-only Header to the view presenter, header
 * and property-change contracts.
 */
#region Using Directives


using FendeVel.Unity.Common.View;
using System.ComponentModel;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Objects;

#endregion

namespace FendeVel.Unity.IntegrationServers.Views.ManagementServerView
{
	public interface IDMSSummaryPresenter : IViewPresenter, IHeader, INotifyPropertyChanged
	{
		object Header
		{
			get;
		}
	}
}
