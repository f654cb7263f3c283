/*
 * Contract for a job selection view: a selection provider with a settable Model and SelectedItem,
 * a default-action event, and the WPF Loaded event and IsLoaded state.
 */
#region Using Directives

using FendeVel.Unity.Common;
using System.Windows.Controls;
using System.Windows;

#endregion

namespace FendeVel.Unity.IntegrationServers.Views.SelectDMSJob
{
	public interface ISelectDMSJobDialogView : ISelectionProvider
	{
		object Model
		{
			get;
			set;
		}
		event DefaultActionEventHandler DefaultAction;

		object SelectedItem
		{
			get;
			set;
		}

		event RoutedEventHandler Loaded;
		bool IsLoaded
		{
			get;
		}
	}
}
