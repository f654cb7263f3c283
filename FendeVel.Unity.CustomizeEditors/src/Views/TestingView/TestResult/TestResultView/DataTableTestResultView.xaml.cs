/*
 * A WPF view that renders an IDataTableTestResult. Setting Model inserts one row into the Wrapper
 * grid for each ResultList entry, holding a label and a read-only text box. It then builds the
 * DataGrid columns from ColumnsMetaData, places the grid after those rows and adds a description
 * row. When the grid has loaded, and on every sort, BoldRow queues work on the dispatcher. That
 * work finds each changed DataRow's current grid position and bolds the cells of changed columns.
 * Each set of Model adds rows and columns to what is already there.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;

using FendeVel.Unity.CustomizeEditors.Objects;

namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult.TestResultView
{
    /// <summary>
    /// DataTableTestResultView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class DataTableTestResultView : UserControl, ITestResultView
    {
        /// <summary>
        /// Kept so the deferred bolding in BoldRow can reach the row indexes, the data table and
        /// the column metadata.
        /// </summary>
        IDataTableTestResult result;
        
        public DataTableTestResultView()
        {
            InitializeComponent();

            // Sorting is hooked only after the grid has loaded, so bolding never runs before rows
            // exist.
            ResultGrid.Loaded += OnResultGridLoaded; 
        }

        public object Model
        {
            set
            {
                this.DataContext = value;
                result = value as IDataTableTestResult;

                // BlueFusionPP node information
                if (result.ResultList.Count > 0)
                {
                    foreach (KeyValuePair<string, string> pair in result.ResultList)
                    {
                        // Each new row is inserted just before the last row definition, so the
                        // final row stays last. After the insert, the new row's index is Count -
                        // 2, which is used below.
                        this.Wrapper.RowDefinitions.Insert(this.Wrapper.RowDefinitions.Count - 1, new RowDefinition { Height = GridLength.Auto });

                        Label propertyNameLabel = new Label { Content = pair.Key, Margin = new Thickness(0.0, 0.0, 5.0, 0.0) };
                        TextBox propertyValueLabel = new TextBox { Text = pair.Value, HorizontalAlignment = HorizontalAlignment.Left, IsReadOnly = true, Background = new SolidColorBrush(Colors.White), MinWidth = 60 };

                        propertyNameLabel.SetValue(Grid.RowProperty, this.Wrapper.RowDefinitions.Count - 2);
                        propertyNameLabel.SetValue(Grid.ColumnProperty, 0);

                        propertyValueLabel.SetValue(Grid.RowProperty, this.Wrapper.RowDefinitions.Count - 2);
                        propertyValueLabel.SetValue(Grid.ColumnProperty, 1);

                        // The index in Children only affects drawing order; the grid position
                        // comes from the Grid.Row and Grid.Column values set above.
                        this.Wrapper.Children.Insert(this.Wrapper.RowDefinitions.Count - 1, propertyNameLabel);
                        this.Wrapper.Children.Insert(this.Wrapper.RowDefinitions.Count - 1, propertyValueLabel);
                    }                                        
                }
                                               
                // Test result infomation
                if (result.ColumnsMetaData != null && result.ColumnsMetaData.Count > 0)
                {
                    foreach (ColumnMetaData metaData in result.ColumnsMetaData)
                    {
                        DataGridTextColumn column = new DataGridTextColumn();
                        // The binding path names a DataTable column; the grid's items are
                        // DataRowViews, which expose columns by name.
                        column.Binding = new Binding { Path = new PropertyPath(metaData.BindingPathName) };
                        column.Header = metaData.HeaderName;
                        // A star width of 1 gives every column an equal share of the grid width.
                        column.Width = new DataGridLength(1.0, DataGridLengthUnitType.Star);
                        column.CanUserSort = metaData.CanBeSorted;
                        
                        // In cell mode, a changed column is bold throughout, not only in the
                        // changed rows.
                        if (result.ChangeUnit == ChangeUnits.Cell && metaData.IsChanged)
                        {
                            column.FontWeight = FontWeights.Bold;
                        }

                        if (!String.IsNullOrEmpty(metaData.BindingPathNameForTooltip))
                        {
                            column.CellStyle = new Style(typeof(DataGridCell));
                            column.CellStyle.Setters.Add(new Setter(FrameworkElement.ToolTipProperty, 
                                new Binding { Path = new PropertyPath(metaData.BindingPathNameForTooltip) }));
                        }

                        ResultGrid.Columns.Add(column);
                    }
                }
                else
                {
                    // Without column metadata the grid is hidden, leaving only the property rows
                    // and labels.
                    this.ResultGrid.Visibility = System.Windows.Visibility.Collapsed;
                }                

                // Add description
                this.ResultGrid.SetValue(Grid.RowProperty, 1 + result.ResultList.Count);
                this.ResultGrid.SetValue(Grid.ColumnSpanProperty, 2);

                if (!string.IsNullOrEmpty(result.Description))
                {
                    // The description gets a new last row that spans both columns.
                    this.Wrapper.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                    TextBlock textBlock = new TextBlock { Text = result.Description };
                    textBlock.SetValue(Grid.RowProperty, this.Wrapper.RowDefinitions.Count - 1);
                    textBlock.SetValue(Grid.ColumnSpanProperty, 2);

                    this.Wrapper.Children.Add(textBlock);
                }

                // The change icon needs both a non-empty label and a changed result.
                ChangeIcon.Visibility = (!string.IsNullOrEmpty(result.Label) && result.IsChanged) ? Visibility.Visible : Visibility.Collapsed;
                
            }
        }        

        public void Dispose()
        {
            
        }

        void OnResultGridLoaded(object sender, RoutedEventArgs e)
        {
            BoldRow(sender);
            ResultGrid.Sorting += OnResultGridSorting;
        }

        void OnResultGridSorting(object sender, DataGridSortingEventArgs e)
        {
            BoldRow(sender);
        }

        void BoldRow(object sender)
        {
            // Deferred through the dispatcher because row containers are not yet generated at load
            // time. The Sorting event is also raised before the new order is applied.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (result.ChangeUnit == ChangeUnits.Cell)
                {
                    DataGrid grid = sender as DataGrid;

                    // Changed indexes refer to DataTable order; after sorting, the grid order
                    // differs, so each row is found by comparing DataRow references.
                    foreach (int index in result.ChangedRowIndexes)
                    {
                        int row = -1;

                        foreach (System.Data.DataRowView item in grid.Items)
                        {
                            if (item.Row == result.DataTable.Rows[index])
                            {
                                row = grid.Items.IndexOf(item);
                            }
                        }

                        DataGridRow currentRow = GetRow(grid, row);
                        DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(currentRow);

                        // A virtualized row has no cells presenter until it is scrolled into view
                        // and laid out, so the search is repeated after that.
                        if (presenter == null)
                        {
                            grid.ScrollIntoView(currentRow.Item, grid.Columns[0]);
                            grid.UpdateLayout();
                            presenter = GetVisualChild<DataGridCellsPresenter>(currentRow);
                        }
                        
                        foreach (ColumnMetaData metaData in result.ColumnsMetaData)
                        {
                            if (metaData.IsChanged)
                            {
                                // The cell index equals the metadata index because the columns
                                // were added in ColumnsMetaData order above.
                                DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(result.ColumnsMetaData.IndexOf(metaData));
                                cell.FontWeight = FontWeights.Bold;
                            }
                        }
                    }
                } 
            }), null);
        }

        DataGridRow GetRow(DataGrid dg, int index)
        {
            // Returns null when the row is virtualized; scrolling it into view after a layout pass
            // generates its container.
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
        /// Searches depth-first and returns the first descendant of type T, checking each child
        /// before that child's own subtree; it returns null when none exists.
        /// </summary>
        private static T GetVisualChild<T>(Visual parent)
            where T : Visual
        {
            T child = default(T);

            int nChildCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < nChildCount; i++)
            {
                Visual oVisual = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = oVisual as T;

                // null인 경우 하위 항목을 찾는다.
                if (child == null) child = GetVisualChild<T>(oVisual);

                // 찾았으면...끝낸다.
                if (child != null) break;
            }

            return child;
        }
    }
}
