/*
 * Shows connections in a WPF DataGrid whose rows come from the sub-presenter's DsnConnectionItems.
 * The toolbar and the grid take a separate command object as their DataContext. Selection reaches
 * listeners through the grid's selection handlers and through a mouse-down handler that reads the
 * collection view's current item. Some of these routes also store the pick in SelectedItem, and a
 * double-click needs that value before it raises ConnectionClicked. Only the first displayed
 * column can be edited. Model must be set before UpdateView, because both read
 * Model.DsnConnectionItems.
 */
namespace FendeVel.Unity.DatabaseConnection.Views.DhDsnConnectionsListView
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;

    using FendeVel.Unity.Common;
    using FendeVel.Unity.Common.Commands;
    using FendeVel.Unity.Common.Objects;
    using FendeVel.Unity.Common.Services;
    using FendeVel.Unity.Common.Views.DatabaseConnection;

    /// <summary>
    /// Interaction logic for DhConnectionListGridView.xaml
    /// </summary>
    public partial class DhConnectionListGridView : UserControl, IDhConnectionListView, ISelectionProvider
    {
        private object _commands;

        #region IDHConnectionListView Members

        public DhConnectionListGridView()
        {
            this.InitializeComponent();
        }

        #endregion

        #region IDefaultActionProvider Members

        public event DefaultActionEventHandler DefaultAction;

        #endregion

        #region IDHConnectionListView Members


        /// <summary>
        /// Read back from DataContext with as, so the getter returns null when DataContext holds
        /// anything other than an IDhConnectionListSubPresenter. Commands does not change this
        /// control's own DataContext, so Model survives a Commands assignment.
        /// </summary>
        public IDhConnectionListSubPresenter Model
        {
            get
            {
                return this.DataContext as IDhConnectionListSubPresenter;
            }

            set
            {
                
                // DataContext must be assigned before the next line, which reads Model back from
                // it. A null value, or one that is not an IDhConnectionListSubPresenter, leaves
                // Model null there and the dereference throws.
                this.DataContext = value;
                outputFields.ItemsSource = Model.DsnConnectionItems;
            }
        }

        /// <summary>
        /// Reassigns ItemsSource so the grid picks up a DsnConnectionItems collection that has been
        /// replaced by a new instance. Model must already be set.
        /// </summary>
        public void UpdateView()
        {
            this.outputFields.ItemsSource = Model.DsnConnectionItems;
        }

        /// <summary>
        /// The getter reads the toolbar's DataContext. The setter gives the same object to the grid
        /// as well, so bindings on the grid resolve against the commands instead of the inherited
        /// sub-presenter.
        /// </summary>
        public object Commands
        {
            get
            {
                return this.toolsOutputField.DataContext;
            }
            set
            {
                this.toolsOutputField.DataContext = value;
                this.outputFields.DataContext = value;
            }
        }

        public System.Windows.Media.ImageSource Icon { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// Whatever object is assigned becomes the Content of ProgressIndicatorContent, so it is
        /// displayed by that element.
        /// </summary>
        public object ProgressIndicator {
            get 
            { 
                return this.ProgressIndicatorContent.Content; 
            }
            set 
            {  
                this.ProgressIndicatorContent.Content = value; 
            }
        }
        #endregion

        #region ISelectionProvider Members

        public event SelectionEventHandler SelectionChanged;

        public System.Collections.IList SelectedItems
        {
            get
            {
                return this.outputFields.SelectedItems;
            }
            set
            {
                _selectedItems = value;
            }
        }

        private System.Collections.IList _selectedItems;
        /// <summary>
        /// Not bound to the grid. It changes only when code in this class assigns it, and
        /// outputFields_MouseDoubleClick uses it as a gate.
        /// </summary>
        public IDatabaseConnection SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                _selectedItem = value;
            }
        }
        private IDatabaseConnection _selectedItem;

        #endregion

        /// <summary>
        /// SelectionChanged is raised only when it has a subscriber. Changes that only remove items
        /// return before anything else happens.
        /// </summary>
        private void _connectionsTable_SelectionChanged(System.Object sender,
                                                        System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // we are not supporting multi-selection here at all.. so force the last selection to be the one we use
            this.SelectedItems = e.AddedItems;
            if (this.SelectedItems.Count == 0)
            {
                return;
            }
            // The first item decides. An IDatabaseConnection raises the event and becomes
            // SelectedItem; any other type leaves both unchanged. The event fires before
            // SelectedItem is assigned, so a handler that reads SelectedItem during the event sees
            // the previous value.
            IDatabaseConnection val = this.SelectedItems[0] as IDatabaseConnection;
            if (val != null)
            {
                if (SelectionChanged != null)
                    SelectionChanged(this, new SelectionEventArgs(this.SelectedItems));
                this.SelectedItem = val;
                IList selectedItemCol = new List<IDatabaseConnection>();
                selectedItemCol.Add(this.SelectedItem);
            }
        }


        /// <summary>
        /// Forwards the grid's full selection on every change, with no type check. Unlike
        /// _connectionsTable_SelectionChanged, it leaves SelectedItem untouched.
        /// </summary>
        private void outputFields_SelectionChanged(System.Object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(this, new SelectionEventArgs(this.outputFields.SelectedItems));
            }
        }

        #region ISupportPrinting Members

        private System.Windows.FrameworkElement _visualToPrint;
        public System.Windows.FrameworkElement VisualToPrint
        {
            get
            {
                return this.outputFields;
            }
        }

        #endregion

        /// <summary>
        /// Cancels an edit on any column whose current DisplayIndex is not 0. DisplayIndex follows
        /// column reordering, so the editable column is whichever one is shown first, not a fixed
        /// column.
        /// </summary>
        private void outputFields_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            if (e.Column.DisplayIndex != 0)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Raises ConnectionClicked only when it has a subscriber. It passes the grid's own
        /// selection, not SelectedItem.
        /// </summary>
        private void outputFields_MouseDoubleClick(System.Object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (this.SelectedItem != null)
            {
                // do work
                if (ConnectionClicked != null)
                    ConnectionClicked(this, new DefaultActionEventArgs(this.outputFields.SelectedItems));
            }
        }

        /// <summary>
        /// Reads the collection view's CurrentItem and CurrentPosition, not the row that was hit.
        /// At position 0 it only focuses the grid, so the first row is never stored or reported
        /// here. An IDatabaseConnection at any other position becomes SelectedItem and is sent as a
        /// one-element list; for example, position 2 reports just the third item.
        /// </summary>
        private void GridMouseButtonDown(System.Object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            object newRow = this.outputFields.Items.CurrentItem;

            if (outputFields.Items.CurrentPosition == 0)
            {
                outputFields.Focus();
            }
            else
            {
                if (newRow is IDatabaseConnection)
                {
                    IDatabaseConnection val = newRow as IDatabaseConnection;

                    SelectedItem = val;
                    System.Collections.IList lst = new System.Collections.Generic.List<IDatabaseConnection>();

                    lst.Add(SelectedItem);

                    if (SelectionChanged != null)
                        SelectionChanged(this, new SelectionEventArgs(lst));
                    outputFields.Focus();
                }
            }
        }

        private void _reorderColumnsSelected(System.Object sender,
                                             System.Windows.Controls.DataGridColumnReorderingEventArgs e)
        {
        }

        /// <summary>
        /// CanExecute handler that enables its command unconditionally.
        /// </summary>
        private void AlwaysCanExecute(System.Object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        #region IEntityDetailsView Members

        /// <summary>
        /// When a context menu is shown or hidden, focus moves to its PlacementTarget. The cast
        /// assumes that the sender is a ContextMenu.
        /// </summary>
        private void ContextMenu_IsVisibleChanged(System.Object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            ((ContextMenu)sender).PlacementTarget.Focus();
        }

        private void btnNewConnection_Click(System.Object sender, System.Windows.RoutedEventArgs e)
        {
        }

        private void btnNewConnection_ContextMenuOpening(System.Object sender,
                                                         System.Windows.Controls.ContextMenuEventArgs e)
        {
        }

        /// <summary>
        /// Raised by a double-click, with the grid's SelectedItems as its payload.
        /// </summary>
        public event DefaultActionEventHandler ConnectionClicked;
        #endregion
   }


}
