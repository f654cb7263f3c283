/*
 * View contract with a settable untyped Model and calls to add, remove and check for WPF TabItem
 * tabs.
 */
#region Using Directives


using System.Windows.Controls;

#endregion

namespace FendeVel.Unity.IntegrationServers.Views.DataVariablesDialog
{
	public interface IDataVariablesView
	{
		object Model
		{
			get;
			set;
		}

		void AddTab(TabItem tab);
		void RemoveTab(TabItem tab);
		bool ContainsTab(TabItem tab);
	}
}
