/*
 * Shows schema containers from the sub-presenter's SchemaConnectionItems in a WPF DataGrid, with a
 * filter panel shown or hidden according to the model's DataFilterVisible. Selection reaches
 * listeners in two ways. The grid's selection change forwards the added items when the first one
 * is a DatabaseContainerObject, and a mouse-down handler uses the collection view's current item.
 * Both store the pick in SelectedItem, and a double-click needs that value before it raises
 * ConnectionClicked. Commands becomes the DataContext of the toolbar and the grid, while the Model
 * stays the control's own DataContext. Icon and Title return null and ignore assignments.
 */
namespace FendeVel.Unity.DatabaseConnection.Views.SchemasListView {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using FendeVel.Unity.Common;
    using FendeVel.Unity.Common.Commands;
    using FendeVel.Unity.Common.Objects;
    using FendeVel.Unity.Common.Services;
    using FendeVel.Unity.Common.View;
    using FendeVel.Unity.Common.Views.DatabaseConnection;
    using FendeVel.Unity.DatabaseConnection.Objects;
    using FendeVel.Unity.DatabaseConnection.Services;
    using FendeVel.Unity.DatabaseConnection.Views.DBItemsListView;
    using FendeVel.Unity.Service;
    
    /// <summary>
    /// Interaction logic for SchemasListView.xaml
    /// </summary>
    public partial class SchemasListView : UserControl, ISchemasListView, ISelectionProvider, IDBItemsListView
    {
        private object _commands;

        public SchemasListView()
        {
            this.InitializeComponent();
        }

        public IDBItemsListSubPresenter Model
        {
            get
            {
                return this.DataContext as IDBItemsListSubPresenter;
            }

            // value must be non-null, because its SchemaConnectionItems is read first. DataContext
            // must be set before SetFilterVisible, which reads Model back from it.
            set
            {
                // Set source data for the table
                outputFields.ItemsSource = value.SchemaConnectionItems;
                this.DataContext = value;

                // Create Filter UserInterface
                SetFilterVisible();
            }
        }

        /// <summary>
        /// Show or hide the filtering setting screen.
        /// </summary>
        public void SetFilterVisible()
        {
            // Create Filter UserInterface
            if (Model.DataFilterVisible == Visibility.Collapsed)
            {
                // Only Collapsed hides the panels, and they are set to Hidden, which keeps their
                // layout space. Any other value, Hidden included, shows both.
                this.FilterOutputField.Visibility = System.Windows.Visibility.Hidden;
                this.FilterInforPanel.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                this.FilterOutputField.Visibility = System.Windows.Visibility.Visible;
                this.FilterInforPanel.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Use the current top parent from the Visual Tree
        /// </summary>
        public Window GetParentWindow
        {
            // Follows FrameworkElement.Parent, the logical parent, upward from the grid's parent
            // and keeps the last FrameworkElement it reaches. It returns that element only if it
            // is a Window, otherwise null. If the grid has no parent, the result is null.
            get
            {
                FrameworkElement crt = this.VisualToPrint.Parent as FrameworkElement;
                FrameworkElement parent = crt;
                while (crt != null)
                {
                    parent = crt;
                    crt = parent.Parent as FrameworkElement;
                }
                return parent as Window;
            }
        }

        #region IView Members

        /// <summary>
        /// Keeps the object in _commands for the getter and sets it as the DataContext of the
        /// toolbar and the grid. The control's own DataContext, the Model, is left untouched.
        /// </summary>
        public object Commands
        {
            get
            {
                return this._commands;
            }
            set
            {
                this._commands = value;
                this.toolsOutputField.DataContext = value;
                this.outputFields.DataContext = value;
            }
        }

        public System.Windows.Media.ImageSource Icon
        {
            get
            {
                return null;
            }
            set
            {
                // no op.
            }
        }

        public string Title
        {
            get
            {
                return null;
            }
            set
            {
                // no op.
            }
        }

        #endregion

        #region ISupportPrinting Members

        /// <summary>
        /// Printing uses the grid alone, and GetParentWindow starts its walk from the grid.
        /// </summary>
        public System.Windows.FrameworkElement VisualToPrint
        {
            get
            {
                return this.outputFields;
            }
        }

        #endregion


        /// <summary>
        /// Nothing is stored unless SelectionChanged has a subscriber. Without one, SelectedItems
        /// and SelectedItem keep their old values, and a double-click depends on the mouse-down
        /// handler having set SelectedItem. Only e.AddedItems is kept, so SelectedItems holds the
        /// newly added rows, not the grid's whole selection.
        /// </summary>
        private void _connectionsSchema_SelectionChanged(System.Object sender,
            System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (SelectionChanged != null)
            {
                this.SelectedItems = e.AddedItems;

                //Ensure something is selected.
                if (this.SelectedItems.Count == 0)
                {
                    return;
                }

                // The first added item decides. A DatabaseContainerObject raises the event with
                // all added items and then becomes SelectedItem, so a handler that reads
                // SelectedItem during the event sees the previous value. Any other type changes
                // nothing.
                DatabaseContainerObject val = this.SelectedItems[0] as DatabaseContainerObject;
                if (val != null)
                {
                    SelectionChanged(this, new FendeVel.Unity.Common.SelectionEventArgs(this.SelectedItems));
                    this.SelectedItem = val;
                }
            }
        }

        public event FendeVel.Unity.Common.SelectionEventHandler SelectionChanged;

        /// <summary>
        /// Holds whatever was last assigned; in this class that is only e.AddedItems from the
        /// selection handler. It is null until the first such assignment.
        /// </summary>
        public System.Collections.IList SelectedItems
        {
            get
            {
                return _selectedItems;
            }
            set
            {
                _selectedItems = value;
            }
        }
        private System.Collections.IList _selectedItems;

        public FendeVel.Unity.Common.Objects.IEntity SelectedItem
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
        private FendeVel.Unity.Common.Objects.IEntity _selectedItem;

        /// <summary>
        /// The payload is the grid's own SelectedItems, which can differ from the SelectedItems
        /// property of this control.
        /// </summary>
        private void outputFields_MouseDoubleClick(System.Object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // SelectedItem is set only after an earlier selection, so a double-click before any
            // selection does nothing. With a selection and no ConnectionClicked handler attached,
            // nothing is raised.
            if (this.SelectedItem != null)
            {
                // do work
                if (ConnectionClicked != null)
                    ConnectionClicked(this, new DefaultActionEventArgs(this.outputFields.SelectedItems));
            }
        }

        private void _reorderColumnsSelected(System.Object sender, System.Windows.Controls.DataGridColumnReorderingEventArgs e)
        {
        }

        private void outputFields_Scroll(System.Object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
        {
        }

        #region IEntityDetailsView Members

        public event FendeVel.Unity.Common.DefaultActionEventHandler ConnectionClicked;

        /// <summary>
        /// At CurrentPosition 0 it only focuses the grid, so the first row is never stored or
        /// reported here. At any other position, a DatabaseContainerObject becomes SelectedItem and
        /// is sent as a one-element list; for example, position 2 reports just the third item.
        /// </summary>
        public void SchemasListView_MouseDown(System.Object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            object newRow = this.outputFields.Items.CurrentItem;

            if (outputFields.Items.CurrentPosition == 0)
            {
                outputFields.Focus();
            }
            else
            {
                if (newRow is DatabaseContainerObject)
                {
                    DatabaseContainerObject val = newRow as DatabaseContainerObject;

                    this.SelectedItem = val;
                    // The list is used through the non-generic IList. Add accepts the
                    // IEntity-typed SelectedItem at run time because it was just set from a
                    // DatabaseContainerObject.
                    System.Collections.IList lst = new System.Collections.Generic.List<DatabaseContainerObject>();

                    lst.Add(SelectedItem);

                    // Raised only when a handler is attached.
                    if (SelectionChanged != null)
                        SelectionChanged(this, new FendeVel.Unity.Common.SelectionEventArgs(lst));
                    this.outputFields.Focus();
                }
            }
        }
        #endregion


        #region IEntityDetailsView Members


        /// <summary>
        /// Plain storage. Nothing in this class reads DBItemsView or ProgressIndicator, and neither
        /// is shown by the control.
        /// </summary>
        public object DBItemsView
        {
            get;
            set;
        }

        public object ProgressIndicator {get;set;}
        #endregion

    }
}
