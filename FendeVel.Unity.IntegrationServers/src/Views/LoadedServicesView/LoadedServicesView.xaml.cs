/*
 * A grid control that shows whatever collection is set as Model and takes its column headers from
 * resources. It forwards the control's WPF events as plain events: Loaded and Unloaded as
 * ViewLoaded and ViewUnloaded, every selection change with the full current selection, and a
 * double-click on a selected row as DefaultAction. Commands is the DataContext, so the XAML's
 * bindings resolve against the object assigned there.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;

using FendeVel.Unity.Common;
using FendeVel.Unity.IntegrationServers.Properties;

namespace FendeVel.Unity.IntegrationServers.Views.LoadedServicesView
{
	/// <summary>
	/// Grid of the data services loaded on a server.
	/// </summary>
	public partial class LoadedServicesView : UserControl, ILoadedServicesView
	{
		public LoadedServicesView()
		{
			InitializeComponent();
			nameColumn.Header = Properties.Resources.LoadedServicesViewServiceNameHeader;
			idColumn.Header = Properties.Resources.LoadedServicesViewServiceIdHeader;
			ownerColumn.Header = Properties.Resources.LoadedServicesViewOwnerHeader;
			statusColumn.Header = Properties.Resources.LoadedServicesViewStatusHeader;
		}

		public object Commands
		{
			get { return DataContext; }
			set { DataContext = value; }
		}

		public IEnumerable Model
		{
			get { return list.ItemsSource; }
			set { list.ItemsSource = value; }
		}

		public IList SelectedItems
		{
			get { return list.SelectedItems; }
			// Replaces the whole selection: it is cleared first, then each given item is added.
			// Null just clears it.
			set
			{
				list.SelectedItems.Clear();
				foreach (object item in value ?? new object[0])
					list.SelectedItems.Add(item);
			}
		}

		public event EventHandler ViewUnloaded;
		public event EventHandler ViewLoaded;
		public event DefaultActionEventHandler DefaultAction;
		public event SelectionEventHandler SelectionChanged;

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			if (ViewLoaded != null) ViewLoaded(this, EventArgs.Empty);
		}

		private void UserControl_Unloaded(object sender, RoutedEventArgs e)
		{
			if (ViewUnloaded != null) ViewUnloaded(this, EventArgs.Empty);
		}

		private void list_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Sends the whole current selection, not only the items this change added or removed.
			if (SelectionChanged != null) SelectionChanged(this, new SelectionEventArgs(list.SelectedItems));
		}

		private void list_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			// A double-click while no row is selected raises nothing.
			if (DefaultAction != null && list.SelectedItem != null) DefaultAction(this, new DefaultActionEventArgs(list.SelectedItem));
		}
	}
}
