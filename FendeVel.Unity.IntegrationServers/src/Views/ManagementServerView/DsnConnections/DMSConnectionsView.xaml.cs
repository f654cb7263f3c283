namespace FendeVel.Unity.IntegrationServers.Views.ManagementServerView.DsnConnections {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;

    using FendeVel.Unity.Common;
    using FendeVel.Unity.Common.Objects;

    /// <summary>
    /// Interaction logic for DMSConnectionsView.xaml
    /// </summary>
    public partial class DMSConnectionsView : UserControl, IDMSConnectionsView, ISelectionProvider {

        public DMSConnectionsView() {
            InitializeComponent();
        }

        #region ISelectionProvider Members
        /// <summary>
        /// Signal the presenter when the selection changes
        /// </summary>
        public event SelectionEventHandler SelectionChanged;

        private IList _selectedItems;
        private IEntity _selectedItem;
        /// <summary>
        /// Get/Set the selected IDMSConnectionEntity entities
        /// </summary>
        public IList SelectedItems { get { return outputFields.SelectedItems; } set { _selectedItems = value; } }
        /// <summary>
        /// Get/Set the selected single item
        /// </summary>
        public IEntity SelectedItem { get { return _selectedItem; } set { _selectedItem = value; } }
        #endregion IClientView

        /// <summary>
        /// The grid's selection changed: keep the first selected entity and signal the presenter.
        /// </summary>
        private void _connections_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            _selectedItem = outputFields.SelectedItem as IEntity;
            if (SelectionChanged != null)
                SelectionChanged(this, new SelectionEventArgs(outputFields.SelectedItems));
        }

        #region IDMSConnectionsView

        /// <summary>
        /// Return the model
        /// </summary>
        public IDMSConnectionsPresenter Model {
            get {
                return DataContext as IDMSConnectionsPresenter;

            }
            // Setting the model also binds the grid to the presenter's connection list, which
            // triggers a server fetch. A null value throws at that point.
            set {
                DataContext = value;
                outputFields.ItemsSource = value.ConnectionsItems;
            }
        }

        private object _commands;
        /// <summary>
        /// Sets the commands for this view
        /// </summary>
        public object Commands {
            get { return _commands; }
            set {
                _commands = value;
                // The toolbar and grid bind to the command holder. Because they set their own
                // context, it overrides the model's data context for those elements.
                this.toolsOutputField.DataContext = value;
                this.outputFields.DataContext = value;
            }
        }

        #region AddConnectionServive Button
        /// <summary>
        /// Signal that the button context menu is opening
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddOutputs_ContextMenuOpening(object sender, ContextMenuEventArgs e) {
            // Right-clicking is suppressed, so the add menu opens only through a left click on the
            // button.
            btnAddOutputs.ContextMenu.IsOpen = false;
            e.Handled = true;
        }

        /// <summary>
        /// Catch the button so we can display a drop down menu
        /// </summary>
        private void btnAddOutputs_Click(object sender, RoutedEventArgs e) {
            // The menu is anchored below the button so it behaves like a drop-down.
            btnAddOutputs.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            btnAddOutputs.ContextMenu.PlacementTarget = btnAddOutputs;
            btnAddOutputs.ContextMenu.IsOpen = true;
        }
        #endregion AddConnectionService Button

        /// <summary>
        /// Gets an updated list of IDMSConnectionEntity entities
        /// </summary>
        public void RepopulateConnectionItems()
        {
            // Model must already be set. Until the view has loaded, it is null.
            outputFields.ItemsSource = Model.ConnectionsItems;
        }

        #endregion IDMSConnectionsView

        #region IViewEvent
        public event EventHandler ViewLoaded;

        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            if (ViewLoaded != null)
                ViewLoaded(this, System.EventArgs.Empty);
        }
        #endregion IViewEvent
    }
}
