/*
 * Code-behind for a WPF list control that shows database connections in outputFields and relays
 * user actions as events. Assigning Model stores the presentation model in the control's
 * DataContext and binds its items to the list. Commands then gives the toolbar and the list their
 * own DataContext. Selection changes and double-clicks on a selected row are raised to listeners
 * with all currently selected items. Model must be assigned before UpdateView is called, since
 * UpdateView reads the items through it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FendeVel.Unity.Common;

using FendeVel.Unity.DatabaseConnection.Views.ConnectionsListView;

namespace FendeVel.Unity.DatabaseConnection.Views.ConnectionListView
{
    /// <summary>
    /// Interaction logic for DatabaseConnectionListGridView.xaml
    /// </summary>
    public partial class DatabaseConnectionListGridView : UserControl , IDatabaseConnectionListView
    {
		#region Event Handler
		public event DefaultActionEventHandler ConnectionClicked;

		#endregion
		#region Constructors
		public DatabaseConnectionListGridView()
        {
            this.InitializeComponent();
			// Maps the Delete key on the list to a command that does nothing, so Delete presses
			// there are matched to this binding.
			outputFields.InputBindings.Add(new KeyBinding(ApplicationCommands.NotACommand, new KeyGesture(Key.Delete)));
		} 
		#endregion
		#region IDatabaseConnectionView Member

		public IDatabaseConnectionListPM Model
		{
			get { return DataContext as IDatabaseConnectionListPM; }
			set
			{
				DataContext = value;
				// Model reads DataContext back, so this uses the value stored on the line above.
				outputFields.ItemsSource = Model.DatabaseConnectionItems;
			}
		}

		public void UpdateView()
		{
			// The presentation model builds a new read-only collection each time it reloads, so
			// the list must be pointed at the current one.
			outputFields.ItemsSource = Model.DatabaseConnectionItems;
		}

		public Object Commands
		{
			get { return toolsOutputField.DataContext; }
            set 
			{ 
				this.toolsOutputField.DataContext = value;
				// The list's own DataContext is replaced here, but its rows still show because
				// ItemsSource was set directly.
				this.outputFields.DataContext = value;
			}
		}

		public FrameworkElement VisualToPrint
		{
			get { return outputFields; }
		}

		#endregion

		#region IDatabaseConnectionListView Member

		public event SelectionEventHandler SelectionChanged;

		private void _connectionsTable_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			if (this.SelectionChanged != null)
			{
				// Sends every selected item, not just those added or removed by this change.
				SelectionChanged(this, new SelectionEventArgs(outputFields.SelectedItems));
			}
		}
		#endregion

        #region menu helpers
        private void btnAddOutputs_Click(object sender, RoutedEventArgs e)
        {
            // A left click opens the button's context menu, placed below the button.
            btnAddOutputs.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            btnAddOutputs.ContextMenu.PlacementTarget = btnAddOutputs;
            btnAddOutputs.ContextMenu.IsOpen = true;
        }

        private void btnAddOutputs_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Cancels the right-click opening, so the menu appears only through the click handler.
            btnAddOutputs.ContextMenu.IsOpen = false;
            e.Handled = true;
        }
        #endregion

        /// <summary>
        /// Double click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void outputFields_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (this.outputFields.SelectedItem == null)
                return;
            // Raised only when a ConnectionClicked handler is attached.
            if (this.ConnectionClicked != null)
                this.ConnectionClicked(this, new DefaultActionEventArgs(this.outputFields.SelectedItems));
        }
    }
}
