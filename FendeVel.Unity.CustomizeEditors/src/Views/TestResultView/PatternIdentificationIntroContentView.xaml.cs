/*
 * Shows a score table for a pattern identification result. Setting Model hooks the grid's row and
 * load events and queues the data setup on the UI dispatcher. After a 500 ms pause the queued
 * setup sets DataContext and records which row to bold. It then builds one text column per
 * DataTable column. When the grid loads, it is made visible and MaskGrid is collapsed. Each
 * loading row is checked against the recorded index to decide its font weight.
 */
using System;
using System.Data;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult;

namespace FendeVel.Unity.CustomizeEditors.Views.TestResultView
{
    /// <summary>
    /// Interaction logic for PatternIdentificationIntroContentView.xaml
    /// </summary>
    public partial class PatternIdentificationIntroContentView : UserControl, IPatternContentView
    {
        /// <summary>
        /// Index into the score table's Rows of the row shown in bold. It is copied from
        /// IndexOfAffectRow when the model is applied, and a negative value turns bolding off.
        /// </summary>
        private int boldRowIndex = 0;
        /// <summary>
        /// Dispatcher of the thread that created the control. The delayed model setup and the mask
        /// switch are both queued on it.
        /// </summary>
        private Dispatcher uiDispatcher;

        public PatternIdentificationIntroContentView()
        {
            InitializeComponent();
            uiDispatcher = Dispatcher.CurrentDispatcher;
        }

        #region IPatternContentView Members

        public object Model
        {
            set
            {
                // Hooked up before the data arrives, so rows created once DataContext is set
                // already pass through DataGrid_LoadingRow.
                this.ScoreGrid.LoadingRow += new EventHandler<DataGridRowEventArgs>(DataGrid_LoadingRow);
                this.ScoreGrid.Loaded += new RoutedEventHandler(ScoreGrid_Loaded);
                // Queued at Loaded priority. It then blocks the UI thread for 500 ms before
                // setting DataContext, so the grid fills only after that pause.
                uiDispatcher.BeginInvoke(DispatcherPriority.Loaded, new ThreadStart(delegate
                {
                    Thread.Sleep(500);
                    this.DataContext = value;

                    // Model must be a PatternIdentificationIntroContent, because content is used
                    // directly with no null check.
                    PatternIdentificationIntroContent content = value as PatternIdentificationIntroContent;
                    boldRowIndex = content.IndexOfAffectRow;
                    if (content.ScoreTable != null)
                    {
                        // Each column is bound and headed by its column name. For columns A, B, C,
                        // column A stays left-aligned, while B and C (index 1 and 2) get
                        // right-aligned headers and cells.
                        foreach (DataColumn column in content.ScoreTable.Columns)
                        {
                            DataGridTextColumn gridColumn = new DataGridTextColumn();
                            gridColumn.Binding = new Binding()
                            {
                                Path = new PropertyPath(column.ColumnName)
                            };
                            gridColumn.Header = column.ColumnName;
                            if (content.ScoreTable.Columns.IndexOf(column) > 0)
                            {
                                gridColumn.HeaderStyle = new Style();
                                gridColumn.HeaderStyle.Setters.Add(new Setter
                                    (
                                        HorizontalContentAlignmentProperty,
                                        HorizontalAlignment.Right
                                    ));
                                gridColumn.ElementStyle = new Style();
                                gridColumn.ElementStyle.Setters.Add(new Setter
                                    (
                                        HorizontalAlignmentProperty,
                                        HorizontalAlignment.Right
                                    ));
                            }
                            this.ScoreGrid.Columns.Add(gridColumn);
                        }
                    }
                }));
            }
        }

        private void ScoreGrid_Loaded(object sender, RoutedEventArgs e)
        {
            // Background priority sits below layout and rendering, so the mask is removed and the
            // grid shown only after that pending work is done.
            this.uiDispatcher.BeginInvoke(new System.Action(() =>
             {
                 this.ScoreGrid.Visibility = Visibility.Visible;
                 this.MaskGrid.Visibility = Visibility.Collapsed;
             }), DispatcherPriority.Background);
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {

        }

        #endregion

        void DataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Deferred on the dispatcher. It compares DataRow references against
            // Rows[boldRowIndex] of the DataView's underlying table. That index therefore follows
            // the table's own row order, not the sorted or filtered order of the view.
            this.Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    DataGrid scoreGrid = sender as DataGrid;
                    DataTable dataSource = (scoreGrid.ItemsSource as DataView).Table;
                    if (boldRowIndex >= 0 && ((DataRowView)e.Row.Item).Row == dataSource.Rows[boldRowIndex])
                    {
                        e.Row.FontWeight = FontWeights.Bold;
                    }
                }));
        }
    }
}
