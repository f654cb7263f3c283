/*
 * Drives the data sample view for one table column. It decides when a new DataSampleFetcher is
 * needed and passes that fetcher's results and status to the view. Setting Table or Column runs
 * HandleTableColumn, which either starts a fetch for the first window or reuses values already
 * fetched for another column. The See-more command advances WindowCount and refetches.
 * startFetchSample replaces any previous fetcher, and OnSampleDataFetched turns the outcome into
 * the view's status and values and the command's enabled state.
 */
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Views.DataSample;
using Microsoft.Practices.Unity;
using System;
using System.Data;
using System.Linq;
using FendeVel.Unity.DatabaseConnection.Properties;
using System.Windows;
using FendeVel.Unity.Common.Utility;
using System.Windows.Controls;
using FendeVel.Unity.Common.Views.Wizard;
using FendeVel.Framework;

namespace FendeVel.Unity.DatabaseConnection.Views.DataSample
{
    public class DataSamplePresenter : IDataSamplePresenter, IDisposable
    {
        #region Private Members
        private IMessageBoxService svcMessageBox;
        private IIconService svcIcon;
        private IDatabaseConnectionService svcDB;
        private IUnityContainer container;
        private IEntity entity;
        private IDataSampleView view;
        private DataSampleFetcher dsFetcher;
        private VisualCommand SeeMoreData;
        private ITableService tblSvc;
        /// <summary>
        /// The current window number, starting at 1; the See-more command increments it.
        /// </summary>
        private int WindowCount;
        #endregion

        #region Public Properties
        public IHeader Header { get; private set; }
        public object View { get; private set; }
        /// <summary>
        /// True once the user has paged past the first window; the next table or column change then
        /// refetches from window 1 instead of reusing the paged data.
        /// </summary>
        private bool DataOutOfDate {
            get {
                return WindowCount != 1;
            }
        }

        public bool IsSimpleView {
            set {
                view.IsSimpleView = value;
            }
        }

        bool isDistinct;
        public bool IsDistinct  {
            get { return isDistinct; }
          set { isDistinct = value; } }


        bool showNullAndEmpty = true;
        public bool ShowNullAndEmpty {
            get { return showNullAndEmpty; }
            set { showNullAndEmpty = value; }
        }

        IColumn currentColumn;
        public IColumn Column
        {
            get
            {
                return currentColumn;
            }
            set
            {
                currentColumn = value;
                view.Column = value;
                HandleTableColumn();
            }
        }

        ITable table;
        public ITable Table
        {
            get
            {
                return table;
            }
            set
            {
                // Nothing happens only when the same table, by ID, is set again while still on
                // window 1. A different, null or paged table is stored, and for a non-null table
                // the old fetcher is disposed.
                if (table == null || value == null
                    || table.ID != value.ID || DataOutOfDate) {
                    table = value;
                    if (value != null)
                    {
                        view.TableName = table.Name;
                        view.DBName = table.Database.Name;

                        ResetFetcher();
                    }

                    HandleTableColumn();
                }
            }
        }

        private bool IsValid
        {
            get
            {
                if (Table == null)
                    return false;
                // Columns are loaded through the table service when not yet cached, so reading
                // IsValid can query the database.
                if (Table.Columns == null) {
                    tblSvc.GetColumns(Table);
                }
                if (Column != null)
                {
                    // The column counts only if it belongs to the current table by ID.
                    return Table.Columns.Select(col => col.ID).Contains(Column.ID);
                }
                return false;
            }
        }

        public int SampleSize { get; set; }
        #endregion

        #region Ctor.
        public DataSamplePresenter(IIconService svcIcon, IMessageBoxService svcMessageBox,
            IDatabaseConnectionService svcDB, IUnityContainer container, IDatabaseConnectionService dbmsSvc, IDataSampleView view)
        {
            this.svcIcon = svcIcon;
            this.svcMessageBox = svcMessageBox;
            this.svcDB = svcDB;
            this.container = container;
            // dbmsSvc is used only to get the table service; sample queries go through svcDB.
            this.tblSvc = dbmsSvc.getTableService();
            this.view = view;
                        
            View = view;
            Header = new Header(Resources.DataSampleHeaderShortName, Resources.DataSampleHeaderLongName);

            this.SeeMoreData = new VisualCommand(new Action(ExecuteSeeMoreData), "");

            // Initial DataSamplePresenter attributes.
            this.SampleSize = 100;            
            // Starts as Invalid, so the cover shows until a table and one of its columns are both
            // set.
            this.view.SampleStatus = DataSampleStatus.Invalid;
            this.view.Command = SeeMoreData;
        }

        #endregion

        #region Public Method

        /// <summary>
        /// Refresh DataSample by fetching data.
        /// </summary>
        public void Refresh()
        {           
            startFetchSample();
        }
        #endregion

        #region IDataSamplePresenter Imp
        /// <summary>
        /// Execute SeeMore Command
        /// </summary>
        private void ExecuteSeeMoreData()
        {            
            // Disabled at once so repeated clicks cannot start overlapping fetches;
            // OnSampleDataFetched enables it again.
            SeeMoreData.IsEnabled = false;
            // Moves to the next window whenever rows exist past the current one, even if skipped
            // null or empty values made the current window shorter.
            if (dsFetcher != null && currentColumn != null &&
                dsFetcher.HasMoreData)
            {                
                WindowCount++;
                startFetchSample();
            }
        }
        #endregion

        #region Private Method

        /// <summary>
        /// Based on the current Column and Table, fetch sampled data of the Column.
        /// </summary>
        private void HandleTableColumn()
        {

            view.SampleStatus = IsValid ? DataSampleStatus.Normal : DataSampleStatus.Invalid;

            if (IsValid)
            {
                // A distinct sample holds only one column, so it is never reused for another
                // column and is always fetched again.
                if (isDistinct)            
                    dsFetcher = null;
                // A window past the first is also dropped, and fetching restarts at window 1.
                if (dsFetcher == null || DataOutOfDate)
                {
                    WindowCount = 1;

                    startFetchSample();
                }
                else
                {
                    // A SELECT * fetch holds every column, so switching columns shows cached
                    // values without a new query. If that fetch is still running,
                    // OnSampleDataFetched fills the view later.
                    if (dsFetcher.SampleDataFetched)
                    {
                        view.SampledValues = dsFetcher[currentColumn];
                        view.SampleStatus = DataSampleStatus.Normal;
                    }
                }                 
            }            
        }

        private void ResetFetcher()
        {
            if (dsFetcher != null)
            {
                // Unsubscribing before Dispose keeps this fetcher's completion from reaching the
                // presenter.
                dsFetcher.SampleCompleted -= new EventHandler(OnSampleDataFetched);
                dsFetcher.Dispose();
                dsFetcher = null;
            }
        }

        private void startFetchSample()
        {
            // The command stays disabled until the new fetch completes. With no table, nothing is
            // fetched and the view keeps its current status.
            SeeMoreData.IsEnabled = false;
            ResetFetcher();  
            if (table != null)
            {
                dsFetcher = new DataSampleFetcher(table, svcDB, SampleSize, WindowCount, isDistinct, currentColumn, this.ShowNullAndEmpty);
                dsFetcher.SampleCompleted += new EventHandler(OnSampleDataFetched);
                view.SampleStatus = DataSampleStatus.Fetching;
                dsFetcher.Start();
            }
        }

        /// <summary>
        /// Uses the presenter's current fetcher rather than sender, and currentColumn as it is now,
        /// so a column changed during the fetch gets its own values.
        /// </summary>
        private void OnSampleDataFetched(object sender, EventArgs args) {
            if (dsFetcher.SampleDataFetched == true)
            {
                view.SampledValues = dsFetcher[currentColumn];                
                // A null list means the column was not found, so paging is disabled; otherwise
                // paging follows HasMoreData.
                if (dsFetcher[currentColumn] == null)
                {
                    SeeMoreData.IsEnabled = false;
                }
                else
                {
                    SeeMoreData.IsEnabled = dsFetcher.HasMoreData;
                }
                view.SampleStatus = DataSampleStatus.Normal;
            }
            else
            {
                view.SampleStatus = DataSampleStatus.Error;
                SeeMoreData.IsEnabled = false;
            }
        }
        #endregion
        #region IDisposable Implementation
        /// <summary>
        /// Only detaches the command from the view.
        /// </summary>
        public void Dispose()
        {
            if (view != null)
                view.Command = null;
        }
        #endregion
    }
}
