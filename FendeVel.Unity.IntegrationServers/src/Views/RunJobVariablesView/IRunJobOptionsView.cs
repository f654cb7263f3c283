/*
 * Contract for a run-job options view that exposes only a settable, untyped Model.
 */
#region Using Directives


#endregion

namespace FendeVel.Unity.IntegrationServers.Views.RunJobVariablesView
{
	public interface IRunJobOptionsView
	{
		object Model
		{
			get;
			set;
		}
	}
}
