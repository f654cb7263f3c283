/*
 * WPF code-behind for the testing view, which shows test values in one of three DataGrids:
 * UnParsedDataGrid when UnParsedGrid is visible, otherwise UnParsedDataGridInParsedTab or
 * ParsedDataGrid depending on the ParsedTab selection. The presenter pushes state in through
 * write-only properties, and the view reports edits and deletions back through the
 * TestValueEditEnding and TestingValueDeleting events. Cell lookups realize virtualized rows and
 * cells on demand by scrolling and forcing layout. Focus and selection moves are queued on the
 * Dispatcher so they run after the grid's current input and layout work. The fields
 * editingDataRow, oldCellValue and isJustTab carry state between edit events, key handling and
 * those queued callbacks.
 */
using FendeVel.Unity.CustomizeEditors.Objects;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Practices.Composite.Presentation.Regions;
using FendeVel.Unity.Common.Visuals;

namespace FendeVel.Unity.CustomizeEditors.Views.TestingView
{
    /// <summary>
    /// Interaction logic for TestingView.xaml
    /// </summary>
    public partial class TestingView : UserControl, ITestingView
    {
        /// <summary>
        /// Signatures for work queued through Dispatcher.BeginInvoke, so it runs after the event
        /// that triggered it has been processed.
        /// </summary>
        private delegate void BeginEditDelegate(int rowIndex);
        private delegate void ScrollToViewDelegate(bool isParsedtable, object item);
        private delegate void SetCurrentCellDelegate();

        #region contructor
        public TestingView()
        {
            InitializeComponent();
        }
        #endregion


        #region MVP
        public object Model
        {
            set
            {
                DataContext = value;

                // The model must be a TestingPresenter; any other type fails on this cast after
                // DataContext has already been set.
                IList<ColumnMetaData> metaData = ((TestingPresenter)value).ParsedDataColumnsMetaData;
                // With null or empty metadata, only the DataContext changes and ParsedDataGrid
                // gets no columns from here.
                if (metaData == null || metaData.Count <= 0)
                {
                    return;
                }
                foreach (ColumnMetaData column in metaData)
                {
                    DataGridTextColumn dataColumn = new DataGridTextColumn();
                    // Each column binds by the metadata's BindingPathName, so that name must exist
                    // on the grid's row items.
                    dataColumn.Binding = new Binding() { Path = new System.Windows.PropertyPath(column.BindingPathName) };
                    dataColumn.Header = column.HeaderName;
                    dataColumn.Width = new DataGridLength(1, DataGridLengthUnitType.Auto);
                    ParsedDataGrid.Columns.Add(dataColumn);
                }
            }
        }

        public object Commands
        {
            set
            {
                Toolbar.DataContext = value;
            }
        }

        public IList<Framework.Commands.IVisualCommand> ImportCommnads
        {
            set
            {
                // FindResource throws if the style is not found in the application resources.
                Style style = Application.Current.FindResource("BoundMenuItemStyle") as Style;

                ImportMenu.Items.Clear();

                // Each command is added twice, as separate MenuItems in the menu and in the
                // toolbar menu, and both share the command as DataContext.
                foreach(Framework.Commands.IVisualCommand command in value)
                {
                    ImportMenu.Items.Add(new MenuItem() { Style = style, DataContext = command });
                    ImportToolBarMenu.Items.Add(new MenuItem() { Style = style, DataContext = command });
                }
            }
        }

        public object ResultView
        {
            set
            {
                ResultRegion.Content = value;
            }
        }

        public Microsoft.Practices.Composite.Regions.IRegionManager RegionManager
        {
            get
            {
                // Stored as the attached RegionManager property on this control, so regions inside
                // the view resolve this manager.
                return Microsoft.Practices.Composite.Presentation.Regions.RegionManager.GetRegionManager(this);
            }
            set
            {
                Microsoft.Practices.Composite.Presentation.Regions.RegionManager.SetRegionManager(this, value);
            }
        }
        #endregion


        #region get cell
        /// <summary>
        /// Picks the grid the user is working in: the standalone unparsed grid wins when visible;
        /// otherwise tab 0 of ParsedTab means the unparsed grid inside the tab, and any other tab
        /// means the parsed grid.
        /// </summary>
        private DataGrid GetCurrentDataGrid()
        {
            if (UnParsedGrid.Visibility == Visibility.Visible)
            {
                return UnParsedDataGrid;
            }
            else
            {
                if (ParsedTab.SelectedIndex == 0)
                {
                    return UnParsedDataGridInParsedTab;
                }
                else
                {
                    return ParsedDataGrid;
                }
            }
        }

        private DataGridCell GetCell(DataGrid dg, int row, int columnIndex)
        {
            var rowContainer = this.GetRow(dg, row);
            return this.GetCell(dg, rowContainer, columnIndex);
        }

        private DataGridCell GetCell(DataGrid dg, DataGridRow rowContainer, int columnIndex)
        {
            if (rowContainer != null)
            {
                // The presenter is missing while the row's cells are virtualized; scrolling that
                // column into view and forcing layout creates them, and then the search is
                // repeated.
                DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(rowContainer);
                if (presenter == null)
                {
                    dg.ScrollIntoView(rowContainer.Item, dg.Columns[
                     columnIndex]);
                    dg.UpdateLayout();
                    presenter = GetVisualChild<DataGridCellsPresenter>(rowContainer);
                }

                DataGridCell cell = null;
                if (presenter != null && presenter.ItemContainerGenerator != null)
                {
                    // This can still be null if the cell container was not generated, so callers
                    // must check the result.
                    cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(columnIndex);
                }
                return cell;
            }

            return null;
        }

        private DataGridRow GetRow(DataGrid dg, int index)
        {
            // A virtualized row has no container yet; forcing layout and scrolling its item into
            // view creates one. An index outside Items throws at dg.Items[index].
            DataGridRow row = (DataGridRow)dg.ItemContainerGenerator.ContainerFromIndex(index);
            if (row == null)
            {
                dg.UpdateLayout();
                dg.ScrollIntoView(dg.Items[index]);
                row = (DataGridRow)dg.ItemContainerGenerator.ContainerFromIndex(index);
            }
            return row;
        }

        /// <summary>
        /// Depth-first search of the visual tree that returns the first descendant of type T in
        /// child order, or null when none exists.
        /// </summary>
        private static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);

            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }

                if (child != null)
                {
                    break;
                }
            }

            return child;
        }
        #endregion


        #region implement ITestingView
        public event EventHandler TestValueEditBegining;

        public event TestValueEditEndingEventHandler TestValueEditEnding;

        public event EventHandler TestingValueDeleting;

        public void BeginEdit(int row)
        {
            // The rowIndex parameter is ignored and the captured row is used instead. A cell that
            // is not realized is not focused.
            BeginEditDelegate editDelegate = delegate(int rowIndex)
            {
                DataGrid dg = GetCurrentDataGrid();
                // The edit is queued at Input priority; it focuses column 0 of the captured row
                // and then starts editing the grid's current cell.
                dg.ScrollIntoView(dg.SelectedItem);
                DataGridCell cell = GetCell(dg, row, 0);

                if (cell != null)
                    cell.Focus();
                if (cell != null && cell.Content != null && cell.Content is TextBox)
                {
                    (cell.Content as TextBox).Focus();
                }
                dg.BeginEdit();
                return;
            };
            this.Dispatcher.BeginInvoke(editDelegate, System.Windows.Threading.DispatcherPriority.Input, row);
        }

        public void ScrollToView(bool isParsedtable, object item)
        {
            // Nothing is queued for a null item.
            if (item == null)
            {
                return;
            }
            ScrollToViewDelegate redo = delegate(bool isParsedtable1, object item1)
            {
                DataGrid dg = null;
                // Same choice of grid as GetCurrentDataGrid, except that the caller's flag, not
                // the selected tab, chooses between the two grids inside ParsedTab.
                if (UnParsedGrid.Visibility == Visibility.Visible)
                {
                    dg = UnParsedDataGrid;
                }
                else if (isParsedtable1)
                {
                    dg = ParsedDataGrid;
                }
                else
                {
                    dg = UnParsedDataGridInParsedTab;
                }
                
                dg.UpdateLayout();
                dg.ScrollIntoView(item1);
                int row = GetIndex(dg.Items, item1);
                if (row >= 0)
                {
                    int colIndex = 0;
                    // Keeps the user in the current column; with no current column, column 0 is
                    // focused.
                    if (dg.CurrentColumn != null)
                    {
                        colIndex = dg.Columns.IndexOf(dg.CurrentColumn);
                    }
                    DataGridCell cell = GetCell(dg, row, colIndex);
                    if (cell != null)
                    {
                        cell.Focus();
                    }
                }
                // A Tab press sets isJustTab so that one queued scroll leaves focus where Tab
                // moved it; the flag is cleared here, so later calls focus the grid again.
                if (isJustTab == true)
                {
                    isJustTab = false;
                }
                else
                {
                    dg.Focus();
                }
            };
            // Loaded priority runs this after layout and rendering work already queued at higher
            // priority, so the item's row exists when GetCell looks for it.
            this.Dispatcher.BeginInvoke(redo, System.Windows.Threading.DispatcherPriority.Loaded, isParsedtable, item);
        }

        public void CommitChange()
        {
            DataGrid dg = GetCurrentDataGrid();

            // Selected items are expected to be DataRowView; the row edit is ended first, then the
            // grid's pending edit is committed.
            if (dg.SelectedItem != null)
            {
                ((DataRowView)dg.SelectedItem).EndEdit();
            }
            dg.CommitEdit(DataGridEditingUnit.Row, true);
        }

        public bool IsSelectedItemEmpty()
        {
           var dg = GetCurrentDataGrid();
           // No selection, or a selection not found in Items, counts as empty.
           var index = GetIndex(dg.Items, dg.SelectedItem);
           if(index < 0)
           {
                return true;
           }
           var row = GetRow(dg, index);
                       
           DataGridCell cell = null;
           foreach (DataGridColumn column in dg.Columns)
           {
               // Columns headed "ghost", in any letter case, are ignored when testing for content.
               if (string.Equals(column.Header.ToString(), "ghost", StringComparison.InvariantCultureIgnoreCase))
               {
                   continue;
               }
               // Cells are fetched by the column's DisplayIndex, so the visible order decides
               // which cell is read.
               cell = GetCell(dg, row, column.DisplayIndex);
               if (cell.Content is TextBox)
               {
                   // Whitespace-only text counts as empty; any other text in a TextBox or
                   // TextBlock makes the row non-empty, and cells holding other content are not
                   // inspected.
                   if (!((TextBox)(cell.Content)).Text.Trim().Equals(string.Empty))
                   {
                       return false;
                   }
                   continue;
               }
               if (cell.Content is TextBlock && !((TextBlock)cell.Content).Text.Trim().Equals(string.Empty))
               {
                   return false;
               }
           }
           return true;
        }

        public bool IsAdding
        {
            get;
            set;
        }

        /// <summary>
        /// Both are set when editing begins: the row for the keyboard handlers and queued
        /// callbacks, and the old value to restore on cancel.
        /// </summary>
        private string oldCellValue;
        private DataRowView editingDataRow;

        private void OnDataGridBeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            DataGrid dg = (DataGrid)sender;
            editingDataRow = (DataRowView)e.Row.Item;
            // In the parsed grid, the value is read from the row column whose index matches the
            // edited grid column, so grid and table column order must match; every other grid uses
            // column 0.
            if (ParsedTab.Visibility == Visibility.Visible && dg == ParsedDataGrid)
            {
                foreach (DataGridColumn column in ParsedDataGrid.Columns)
                {
                    if (column == e.Column)
                    {
                        oldCellValue = ((DataRowView)e.Row.Item).Row[ParsedDataGrid.Columns.IndexOf(column)].ToString();
                        break;
                    }
                }
            }
            else
            {
                oldCellValue = ((DataRowView)e.Row.Item).Row[0].ToString();
            }
        }

        private void OnCellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            // With no subscriber, the method returns at once, so the cancel restore and the
            // IsEditing reset below do not run either.
            if (TestValueEditEnding == null)
            {
                return;
            }
            DataGrid dg = null;
            bool isParsedTable = false;
            if (ParsedTab.Visibility == Visibility.Visible)
            {
                if ((DataGrid)sender == ParsedDataGrid)
                {
                    dg = ParsedDataGrid;
                    isParsedTable = true;
                }
                else
                {
                    dg = UnParsedDataGridInParsedTab;
                }
            }
            else
            {
                dg = UnParsedDataGrid;
            }

            int row = GetIndex(dg.Items, e.Row.Item);

            // Grids other than the parsed grid always report column 0 as changed.
            int changedColIndex = 0;
            if (isParsedTable)
            {
                foreach (DataGridColumn column in ParsedDataGrid.Columns)
                {
                    if (column == e.Column)
                    {
                        changedColIndex = ParsedDataGrid.Columns.IndexOf(column);
                        break;
                    }
                }
            }

            // The editing element must be a TextBox, which holds for DataGridTextColumn columns.
            string newCellValue = ((TextBox)e.EditingElement).Text;
            if (e.EditAction == DataGridEditAction.Cancel)
            {
                ((DataRowView)e.Row.Item).Row[changedColIndex] = oldCellValue;
                e.Cancel = true;
            }
            else
            {
                // Subscribers receive the edited column's binding path, not its index, along with
                // the row index and the new text.
                string pathName = ((System.Windows.Data.Binding)((DataGridTextColumn)e.Column).Binding).Path.Path;
                TestValueEditEnding(isParsedTable, row, pathName, newCellValue);
            }
            // Runs after both commit and cancel, ending the cell's edit mode and clearing
            // IsAdding.
            var cell = GetCell(dg, row, changedColIndex);
            cell.IsEditing = false;
            this.IsAdding = false;
        }

        public object ProgressBarView
        {
            set
            {
                PBarRegion.Content = value;
            }
        }

        public bool IsGenerating
        {
            set
            {
               // The progress container is shown while generating and collapsed otherwise, so it
               // takes no layout space when hidden.
               pbContainer.Visibility=value?Visibility.Visible:Visibility.Collapsed;
            }
        }

        public bool IsEditing
        {
            get
            {
                DataGrid dg = GetCurrentDataGrid();
                var index = GetIndex(dg.Items, dg.SelectedItem);
                // No selection reports false; otherwise the selected row container's edit state is
                // returned.
                if(index < 0)
                {
                    return false;
                }
                var row = GetRow(dg, index);
                return row.IsEditing;
            }
        }

        /// <summary>
        /// Linear search by reference equality; with items [a, b, c] and target c, index ends at 2,
        /// and a target that is not found gives -1.
        /// </summary>
        private int GetIndex(ItemCollection itemCollection, object targetItem)
        {
            int index = -1;
            bool isFind = false;
            foreach (object item in itemCollection)
            {
                index++;
                if (item == targetItem)
                {
                    isFind = true;
                    break;
                }
            }
            if (!isFind)
            {
                return -1;
            }
            return index;
        }
        #endregion


        #region use keyboard to modify token value
        private void OnDGPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Return commits only while the current column's cell in the row being edited is in
            // edit mode; in that case the key is consumed so the grid does not move to the next
            // row.
            if (e.Key == Key.Return)
            {
                DataGrid dg = GetCurrentDataGrid();
                int row = GetIndex(dg.Items, editingDataRow);
                if (row != -1)
                {
                    var column = dg.Columns.IndexOf(dg.CurrentColumn);
                    if (GetCell(dg, row, column).IsEditing)
                    {
                        CommitChange();
                        e.Handled = true;
                        return;
                    }
                }
            }
            else if (e.Key == Key.Delete)
            {
                DataGrid dg = GetCurrentDataGrid();
                int row = -1;
                // Scans every item by reference; if the same item occurred twice, the last index
                // would win.
                for (int i = 0; i < dg.Items.Count; i++)
                {
                    if (dg.Items[i] == dg.SelectedItem)
                    {
                        row = i;
                    }
                }
                if (row < 0)
                {
                    return;
                }
                var rowContainer = GetRow(dg, row);
                // While the row is being edited, Delete is left unhandled so it reaches the
                // editing control; otherwise it is turned into a delete request and consumed.
                if (!rowContainer.IsEditing)
                {
                    if (TestingValueDeleting != null)
                    {
                        TestingValueDeleting(sender, e);
                    }
                    e.Handled = true;
                    return;
                }
            }
            else if (e.Key == Key.Up)
            {
                DataGrid preDataGrid = GetCurrentDataGrid();
                // The key is consumed to suppress the grid's own navigation, and the move is
                // queued so it runs after the grid has taken focus.
                this.Dispatcher.BeginInvoke(new SetCurrentCellDelegate(this.SetPreviousCell));    
                preDataGrid.Focus();
                e.Handled = true;
                return;
            }
            else if (e.Key == Key.Down)
            {
                DataGrid preDataGrid = GetCurrentDataGrid();
                this.Dispatcher.BeginInvoke(new SetCurrentCellDelegate(this.SetNextCell));    
                preDataGrid.Focus();
                e.Handled = true;
                return;
            }
            else if (e.Key == Key.Tab)
            {
                DataGrid dg = GetCurrentDataGrid();
                // Set before the edit check, so the next queued ScrollToView skips refocusing the
                // grid even when no edit was active.
                isJustTab = true;
                int row = GetIndex(dg.Items, editingDataRow);
                if (row != -1)
                {
                    var column = dg.Columns.IndexOf(dg.CurrentColumn);
                    // Only needed when the DataView has a sort, because a committed edit can then
                    // move the row; SetCurrentCell finds it again by reference.
                    if (GetCell(dg, row, column).IsEditing && !string.IsNullOrEmpty(editingDataRow.DataView.Sort))
                    {
                        dg.Focus();
                        this.Dispatcher.BeginInvoke(new SetCurrentCellDelegate(this.SetCurrentCell));   
                    }
                }
            }
        }

        private bool isJustTab;
        /// <summary>
        /// Refocuses the row that was being edited, wherever it now sits, in the current column,
        /// and makes it the selected item; does nothing if that row is no longer in Items.
        /// </summary>
        private void SetCurrentCell()
        {
            DataGrid dg = GetCurrentDataGrid();
            var row = GetIndex(dg.Items, editingDataRow);
            if (row != -1)
            {
                var column = dg.Columns.IndexOf(dg.CurrentColumn);
                var cell = column >= 0 ? GetCell(dg, row, column) : null;
                if (cell != null)
                {
                    cell.Focus();
                }
                dg.SelectedItem = dg.Items[row];
            }
        }

        /// <summary>
        /// Moves focus and selection one row up in the same column; nothing happens on the first
        /// row or with no selection, and from row 3 it moves to row 2.
        /// </summary>
        private void SetPreviousCell()
        {
            DataGrid dg = GetCurrentDataGrid();
            var row = GetIndex(dg.Items, dg.SelectedItem);
            if (row != -1 && row != 0)
            {
                var column = dg.Columns.IndexOf(dg.CurrentColumn);
                var cell = column >= 0 ? GetCell(dg, row - 1, column) : null;
                if (cell != null)
                {
                    cell.Focus();
                }
                dg.SelectedItem = dg.Items[row - 1];
            }
        }

        /// <summary>
        /// Moves focus and selection one row down in the same column; nothing happens on the last
        /// row or with no selection.
        /// </summary>
        private void SetNextCell()
        {
            DataGrid dg = GetCurrentDataGrid();
            var row = GetIndex(dg.Items, dg.SelectedItem);
            if (row != -1 && row != dg.Items.Count - 1)
            {
                var column = dg.Columns.IndexOf(dg.CurrentColumn);
                var cell = column >= 0 ? GetCell(dg, row + 1, column) : null;
                if (cell != null)
                {
                    cell.Focus();
                }
                dg.SelectedItem = dg.Items[row + 1];
            }
        }
        #endregion
    }
}
