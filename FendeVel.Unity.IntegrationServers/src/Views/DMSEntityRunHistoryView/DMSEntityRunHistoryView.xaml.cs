/*
 * Code-behind for the run history grid, which turns grid events into the selection,
 * default-action, load and unload events the presenter listens to. The column layout is restored
 * from user settings on construction and saved back on unload. Selection is exposed as a fresh
 * typed list of IDMSRunHistory, and Model and Commands both share the control's DataContext.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.IntegrationServers.Properties;

namespace FendeVel.Unity.IntegrationServers.Views.DMSEntityRunHistoryView
{
	public partial class DMSEntityRunHistoryView : UserControl, IDMSEntityRunHistoryView
	{
		public DMSEntityRunHistoryView()
		{
			InitializeComponent();

			// Restores the saved column layout before the grid is shown.
			DataGridHelper.DeserializeLayout(this.list, Settings.Default.DMSEntityRunHistoryViewLayout);
			this.list.InputBindings.Add(new KeyBinding(ApplicationCommands.NotACommand, new KeyGesture(Key.Delete)));
		}

		private void list_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Each selection change sends a new snapshot of the selected rows.
			if (SelectionChanged != null) SelectionChanged(this, new SelectionEventArgs(SelectedItems));
		}

		/// <summary>
		/// Raises DefaultAction only for a left-button double click with exactly one row selected.
		/// </summary>
		private void List_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			// only handle left mouse button double click...
			if(DefaultAction != null &&e.ChangedButton == MouseButton.Left)
			{
				var selectedItems = list.SelectedItems;

				// Make sure only a single item is selected
				if (selectedItems.Count == 1)
				{
					// Fire the event
					DefaultAction(this, new DefaultActionEventArgs(selectedItems[0]));
				}
			}
		}

		#region IDMSEntityRunHistoryView Members

		#region ISelectionProvider Members
		public event DefaultActionEventHandler DefaultAction;
		public event SelectionEventHandler SelectionChanged;

		public IList SelectedItems
		{
			get
			{
				// A new List is built on every read, so callers get a copy that later grid changes
				// do not alter.
				var selectedItems = new List<IDMSRunHistory>();
				
				foreach (IDMSRunHistory item in this.list.SelectedItems)
				{
					selectedItems.Add(item);
				}
				return selectedItems;
			}
			set
			{
				// Matches rows by Name rather than by reference, so every row sharing a given
				// item's Name is selected. This requires ItemsSource to be set.
				this.list.SelectedItems.Clear();

				foreach (IDMSRunHistory item in value)
				{
					foreach (IDMSRunHistory row in this.list.ItemsSource)
					{
						if (row.Name == item.Name)
						{
							this.list.SelectedItems.Add(row);
						}
					}
				}
			}
		}
		#endregion
		#region IViewEvents Members

		public event EventHandler ViewLoaded;

		private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
		{
			if (ViewLoaded != null) ViewLoaded(this, EventArgs.Empty);
		}

		public event EventHandler ViewUnloaded;

		private void UserControl_Unloaded(object sender, System.Windows.RoutedEventArgs e)
		{
			// The layout is saved only when the grid has columns and the first column's
			// DisplayIndex is not -1.
			if (list.Columns.Count > 0 && list.Columns[0].DisplayIndex != -1)
			{
				Settings.Default.DMSEntityRunHistoryViewLayout = DataGridHelper.SerializeLayout(this.list);
				Settings.Default.Save();
			}

			if (ViewUnloaded != null) ViewUnloaded(this, EventArgs.Empty);
		}
		#endregion
		#region IViewPresenter Members

		public object Commands
		{
			get { return this.DataContext; }
			set { this.DataContext = value; }
		}

		public object Model
		{
			get { return this.DataContext; }
			set { this.DataContext = value; }
		}

		#endregion

		#endregion
	}
}
