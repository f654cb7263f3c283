/*
 * Shows the model's connection list in the outputFields grid and turns grid activity into events
 * for the presenter. The Model setter sets the control's DataContext and points the grid at the
 * model's items, and UpdateView repeats the second step after a refresh. Selection raises
 * SelectionChanged and records SelectedItem, which must be set before a double-click raises
 * ConnectionClicked.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using FendeVel.Framework.Logging;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.DatabaseConnection.Views.DataHubConnectionListView
{
    /// <summary>
    /// Interaction logic for DataHubConnectionListGridView.xaml
    /// </summary>
    public partial class DataHubConnectionListGridView : UserControl, IDataHubConnectionListView
    {
        private object _commands;
        private IList _selectedItems;

        private Windows.Forms.Objects.DatabaseConnectionObject _selectedItem;

        public DataHubConnectionListGridView()
        {
            InitializeComponent();
            // Binding Delete to NotACommand, a command that is always ignored, keeps the grid from
            // acting on Delete itself.
            outputFields.InputBindings.Add(new KeyBinding(ApplicationCommands.NotACommand, new KeyGesture(Key.Delete)));
        }

        public event DefaultActionEventHandler ConnectionClicked;

        #region IDatabaseConnectionListView Interface

        /// <summary>
        /// The getter returns null when DataContext holds anything other than an
        /// IDatabaseConnectionListPM. The setter reads the new value's items straight away, so the
        /// value must not be null.
        /// </summary>
        public ConnectionsListView.IDatabaseConnectionListPM Model
        {
            get { return DataContext as ConnectionsListView.IDatabaseConnectionListPM; }
            set
            {
                DataContext = value;
                outputFields.ItemsSource = Model.DatabaseConnectionItems;
            }
        }

        /// <summary>
        /// Needed after each refresh because the model's RefreshItems assigns a new read-only
        /// collection, and the grid would otherwise keep the earlier instance.
        /// </summary>
        public void UpdateView()
        {
            outputFields.ItemsSource = Model.DatabaseConnectionItems;
        }

        #endregion

        #region IView Interface

        /// <summary>
        /// The presenter passes itself here. The grid then has its own DataContext, so its bindings
        /// resolve against the presenter rather than the model it would inherit from this control.
        /// </summary>
        public object Commands
        {
            get { return toolsOutputField.DataContext; }
            set
            {
                toolsOutputField.DataContext = value;
                outputFields.DataContext = value;
            }
        }

        public FrameworkElement VisualToPrint
        {
            get { return outputFields; }
        }

        public ImageSource Icon { get; set; }
        public string Title { get; set; }

        #endregion

        #region ISelectionProvider Interface

        /// <summary>
        /// Fires selection changed event
        /// </summary>
        public event SelectionEventHandler SelectionChanged;

        public IList SelectedItems
        {
            get { return outputFields.SelectedItems; }
            set { _selectedItems = value; }
        }

        /// <summary>
        /// Only the selection handler assigns this, and only with a non-null row, so it keeps the
        /// last connection even after the grid selection is emptied.
        /// </summary>
        public Windows.Forms.Objects.DatabaseConnectionObject SelectedItem
        {
            get { return _selectedItem; }
            set { _selectedItem = value; }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Handles selection change event
        /// </summary>
        private void _connectionsTable_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The SelectedItems getter returns the grid's live selection and ignores the stored
            // field. So the count check and the first-item test below look at
            // outputFields.SelectedItems, not at e.AddedItems.
            SelectedItems = e.AddedItems;

            if (SelectedItems.Count == 0)
            {
                return;
            }

            // Only the first added row decides whether the event fires, and SelectionChanged is
            // raised only when a listener is attached.
            if (SelectedItems[0] is Windows.Forms.Objects.DatabaseConnectionObject dataSource)
            {
                if (SelectionChanged != null)
                    SelectionChanged(this, new SelectionEventArgs(SelectedItems));
                SelectedItem = dataSource;
            }
        }

        /// <summary>
        /// Raises SelectionChanged for any change with the grid's whole current selection. It
        /// checks no item types and leaves SelectedItem alone.
        /// </summary>
        private void outputFields_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(this, new SelectionEventArgs(outputFields.SelectedItems));
            }
        }

        /// <summary>
        /// Double-click acts only after a selection has set SelectedItem, and ConnectionClicked is
        /// raised only when it has a subscriber.
        /// </summary>
        private void outputFields_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (SelectedItem != null && ConnectionClicked != null)
            {
                ConnectionClicked(this, new DefaultActionEventArgs(outputFields.SelectedItems));
            }
        }

        private void _reorderColumnsSelected(object sender, DataGridColumnReorderingEventArgs e)
        {
        }

        private void AlwaysCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// IsVisibleChanged fires both when the menu opens and when it closes, so focus moves to
        /// the menu's target element in each case.
        /// </summary>
        private void ContextMenu_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((ContextMenu)sender).PlacementTarget.Focus();
        }

        private void btnNewConnection_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnNewConnection_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
        }

        private void outputFields_Scroll(object sender, ScrollEventArgs e)
        {
        }

        #endregion Event handlers

        /// <summary>
        /// Walks up the logical Parent chain from the grid until a parent is null or not a
        /// FrameworkElement, then returns the last element as a Window. For grid, then panel, then
        /// Window, the loop ends at the Window and returns it. If the top element is not a Window,
        /// or the grid has no parent, the result is null.
        /// </summary>
        public Window GetParentWindow
        {
            get
            {
                var parent = VisualToPrint.Parent as FrameworkElement;
                FrameworkElement grandParent = parent;

                while (parent != null)
                {
                    grandParent = parent;
                    parent = grandParent.Parent as FrameworkElement;
                }
                return grandParent as Window;
            }
        }
    }
}
