/*
 * Wraps the server data grid, called list, and forwards its events to the presenter: selection
 * changes, a left double-click on a single row, and clicks on the connect button. Selection is
 * exposed as a fresh list of IISEntity. The grid's column layout is restored from user settings on
 * construction and saved back when the control unloads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.IntegrationServers.Properties;

namespace FendeVel.Unity.IntegrationServers.Views.ManagementServersListView
{
	/// <summary>
	/// Interaction logic for ManagementServersListView.xaml
	/// </summary>
	public partial class ManagementServersListView : UserControl, ISelectionProvider
	{
		#region public properties
		public event DefaultActionEventHandler DefaultAction;
        public event EventHandler ConnectClicked;


        public ManagementServersListView()
        {
            this.InitializeComponent();

            this.list.InputBindings.Add(
                new KeyBinding(ApplicationCommands.NotACommand,
                new KeyGesture(Key.Delete)));

	    	// Restore Layout
	    	DataGridHelper.DeserializeLayout(this.list,   Properties.Settings.Default.ManagementServersListViewLayout);

        }

        public IEnumerable Model
        {
            get
            {
              return (IEnumerable)list.ItemsSource;

            }
            set
            {
               // Setting the items source replaces the grid's contents; the getter returns
               // whatever collection was last assigned.
               list.ItemsSource = value;

            }
        }

		public Object Commands
		{
			set
			{
				// The toolbar and the menu share one command source, so their buttons and items
				// bind to the same command objects.
				toolbar.DataContext = value;
                menu.DataContext = value;
			}
		}
		#endregion

		#region events
        public event SelectionEventHandler SelectionChanged;
        #endregion

		#region public methods
        public IList SelectedItems
        {
            get
            {
                // A new List<IISEntity> is built on every read, which is what the presenter's cast
                // to that type expects, and later grid changes do not alter the returned list.
                List<IISEntity> items = new List<IISEntity>();

                foreach (IISEntity item in list.SelectedItems)
                {
                    items.Add(item);
                }

                return items;
            }
            set
            {
                // Items are matched by Name against the grid's own source, so equal-named objects
                // from another collection select the grid's instances; unmatched names are
                // skipped.
                list.SelectedItems.Clear();

                foreach (IISEntity selectedItem in value)
                {
                    foreach (IISEntity item in list.ItemsSource)
                    {
                        if (item.Name == selectedItem.Name)
                        {
                            list.SelectedItems.Add(item);
                        }
                    }
                }
            }
        }
		#endregion

        #region event handlers
        
        // this passes the selection changes in the actual grid up, since
        // the maintainer of the contract (the presenter) can't subscribe to
        // the list' events.
		private void list_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
            if (SelectionChanged != null)
            {
                // A fresh snapshot of the selection is sent with every change.
                SelectionChanged(this, new SelectionEventArgs(SelectedItems));
            }
		}

        private void List_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
			// Only a left-button double-click with exactly one selected row raises DefaultAction;
			// multi-row selections are ignored.
			if(DefaultAction != null && e.ChangedButton == MouseButton.Left)
			{
				IList selectedItems = list.SelectedItems;
				if(selectedItems.Count == 1)
				{
					DefaultAction(this, new DefaultActionEventArgs(selectedItems[0]));
				}
			}
        }

		private void UserControl_Unloaded(object sender, RoutedEventArgs e)
		{
			if (list.Columns.Count > 0 && list.Columns[0].DisplayIndex != -1)  // -1 means un-initialized.
			{
				// Save Layout
				Properties.Settings.Default.ManagementServersListViewLayout =
					DataGridHelper.SerializeLayout(this.list);
				// Save writes the serialized layout to the persisted user settings so it survives
				// a restart.
				Properties.Settings.Default.Save();
			}
		}

        private void Connect_Click(object sender, RoutedEventArgs e)
        {
            if (ConnectClicked != null)
            {
                ConnectClicked(this, EventArgs.Empty);
            }
        }
        #endregion

    }
}
