/*
 * Options-panel view contract for DMS options, adding only an untyped Model.
 */
using FendeVel.Unity.Common.Views.Options;

namespace FendeVel.Unity.IntegrationServers.Views.DMSOptions
{
	public interface IDMSOptionsView : IOptionsPanelView
	{
		#region Properties
		object Model { get; set; }
		#endregion
	}
}
