/*
 * Code-behind for the columns grid. The Columns setter wraps each IColumn in a ColumnInGrid, shows
 * the wrapped list and keeps a copy in load order. A click that would turn a descending sort
 * ascending restores that load order instead. SelectColumn selects immediately, or stores the name
 * until the next Columns assignment when the grid is empty. ReportView shows or hides the report
 * panel by resizing grid columns, remembering the panel width between uses.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using FendeVel.Unity.Common.Objects;

using FendeVel.Unity.Common;
using FendeVel.Unity.DatabaseConnection.Properties;


namespace FendeVel.Unity.DatabaseConnection.Views.TablesView
{
    /// <summary>
    /// Interaction logic for ColumnsView.xaml
    /// </summary>
    public partial class ColumnsView
        : UserControl
        , IColumnsView
        , ISelectionProvider
    {
        #region Private Members

        /// <summary>
        /// Column name requested before the grid had items; the next Columns assignment consumes it
        /// and clears it.
        /// </summary>
        private string initialSelection;
        /// <summary>
        /// Rows in load order, used to undo sorting.
        /// </summary>
        private IList<ColumnInGrid> NaturalColumns;
        /// <summary>
        /// Report panel width restored on the next show; it starts at 200 and is saved on each
        /// hide.
        /// </summary>
        private GridLength oldWidth = new GridLength(200);
        /// <summary>
        /// Last value given to ReportView, so repeating the same value changes nothing.
        /// </summary>
        private object oldView;

        #endregion

        public ColumnsView()
        {
            this.InitializeComponent();
            ColumnsGrid.SelectionChanged += this.OnSelectionChanged;
            ColumnsGrid.Sorting += this.OnColumnsGridSorting;
        }

        /// <summary>
        /// Looked up from the control's resources; the `as` cast gives null if the entry is not a
        /// ColumnVisibility.
        /// </summary>
        public ColumnVisibility ColumnViz
        {
            get { return this.Resources["ColVizResource"] as ColumnVisibility; }
        }

        #region IColumnsView Members

        /// <summary>
        /// Stored as DataContext, so XAML bindings resolve against the presenter.
        /// </summary>
        public object Model
        {
            get { return this.DataContext; }
            set { this.DataContext = value; }
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // fire the SelectionChanged event when the grid selection has changed
            var eventLocal = this.SelectionChanged;
            if (eventLocal != null)
                eventLocal(this, new SelectionEventArgs(this.SelectedItems));
        }

        /// <summary>
        /// Sorting fires before the direction changes, so a descending column means this click
        /// would go back to ascending. Marking the event handled cancels the grid's own sort and
        /// shows load order instead. Repeated clicks thus cycle ascending, descending, natural.
        /// </summary>
        private void OnColumnsGridSorting(object sender, DataGridSortingEventArgs args)
        {
            // turn off sorting when going back to natural order
            var col = args.Column;
            if (col.SortDirection == ListSortDirection.Descending && NaturalColumns != null)
            {
                var natural = new List<ColumnInGrid>(NaturalColumns);
                args.Handled = true;
                ColumnsGrid.ItemsSource = natural;
            }
        }


        public event SelectionEventHandler SelectionChanged;

        public object Columns
        {
            set
            {
                // Anything that is not an IList<IColumn>, including null, empties the grid.
                if (value is IList<IColumn>)
                {
                    ColumnInGrid selected = null;
                    var cols = value as IList<IColumn>;
                    var allCols = new List<ColumnInGrid>(cols.Count);
                    for (var i = 0; i < cols.Count; i++)
                    {
                        var colInGrid = new ColumnInGrid(cols[i], this.ColumnsGrid);
                        allCols.Add(colInGrid);
                        // Names are compared exactly. The loop does not stop on a match, so with
                        // duplicate names the last matching column is selected.
                        if (!string.IsNullOrEmpty(this.initialSelection) && colInGrid.Column.Name == this.initialSelection)
                        {
                            selected = colInGrid;
                        }
                    }
                    NaturalColumns = new List<ColumnInGrid>(allCols);
                    this.ColumnsGrid.ItemsSource = allCols;
                    if (selected != null)
                    {
                        ColumnsGrid.SelectedItem = selected;
                    }
                    // Cleared whether or not a match was found.
                    initialSelection = null;
                }
                else
                {
                    this.ColumnsGrid.ItemsSource = null;
                }
            }
        }

        /// <summary>
        /// Each assignment inserts another item at the top rather than replacing the earlier one;
        /// the same holds for CollContextMenu.
        /// </summary>
        public System.Windows.Controls.MenuItem CollActionMenu
        {
            set { ActionMenu.Items.Insert(0, value); }
        }

        public System.Windows.Controls.MenuItem CollContextMenu
        {
            set { GridContextMenu.Items.Insert(0, value); }
        }

        public object CollButton
        {
            set
            {
                CollectionButtonRegion.Content = value;
            }
        }

        /// <summary>
        /// Null hides the panel: it saves the current width and sets both the panel and the
        /// splitter to zero. Any other view restores the saved width with a 4-pixel splitter. For
        /// example, hiding at width 300 and then showing again restores 300.
        /// </summary>
        public object ReportView
        {
            set
            {
                if (this.oldView != value)
                {
                    oldView = value;
                    if (value == null)
                    {
                        oldWidth = ReportRegionColumn.Width;
                        ReportRegionColumn.Width = new GridLength(0);
                        SplitterColumn.Width = new GridLength(0);
                        ReportRegion.Content = null;
                    }
                    else
                    {
                        ReportRegionColumn.Width = oldWidth;
                        SplitterColumn.Width = new GridLength(4);

                        ReportRegion.Content = value;
                    }

                }
            }
        }

        /// <summary>
        /// With an empty grid, the name is only remembered. Otherwise the selection is cleared and
        /// the first row with that name is selected; if no row matches, nothing stays selected.
        /// </summary>
        public void SelectColumn(string columnName)
        {
            if (ColumnsGrid.Items.Count == 0)
            {
                initialSelection = columnName;
                return;
            }
            ColumnsGrid.SelectedItems.Clear();
            foreach (ColumnInGrid col in ColumnsGrid.Items)
            {
                if (col.Column.Name == columnName)
                {
                    ColumnsGrid.SelectedItem = col;
                    break;
                }
            }
            initialSelection = null;
        }


        public IList SelectedItems
        {
            get { return ColumnsGrid.SelectedItems; }
            // Only the first item of the given list is selected; a null or empty list is ignored.
            set
            {
                if (value != null && value.Count > 0)
                {
                    ColumnsGrid.SelectedItem = value[0];
                }
            }
        }

        #endregion
    }
}
