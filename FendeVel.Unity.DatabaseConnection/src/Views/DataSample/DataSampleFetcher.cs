/*
 * Reads one window of rows from a database table and keeps their values as display strings, per
 * column, for a data sample view. The constructor fixes the table, window size and number,
 * distinct mode and null handling. Start runs FetchData either on the dispatcher of the thread
 * that built the fetcher or directly, then raises SampleCompleted. FetchData builds a SELECT with
 * PopSQL and HandleSQLString, walks the cursor and fills sampleDataArray through GetData. Callers
 * read results through the column indexer once SampleDataFetched is true, and Dispose only sets a
 * flag that stops the row loop and suppresses the completion event.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Threading;
using FendeVel.Framework.Logging;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.DataAccess;
using System.Text;
using FendeVel.Unity.DatabaseConnection.Properties;

namespace FendeVel.Unity.DatabaseConnection.Views.DataSample
{
    public class DataSampleFetcher : IDisposable
    {

        #region Constructor
        /// <summary>
        /// Constructor for Data Sample Fetcher
        /// </summary>
        /// <param name="table">table instance for Data Sample Fetcher</param>
        /// <param name="svcDB">svcDB instance for Data Sample Fetcher</param>
        /// <param name="sampleSize">sampleSize instance for Data Sample Fetcher</param>
        /// <param name="windowCount">windowCount instance for Data Sample Fetcher</param>
        /// <param name="isDistinct">isDistinct instance for Data Sample Fetcher</param>
        /// <param name="currentColumn">currentColumn instance for Data Sample Fetcher</param>
        /// <param name="showNullAndEmpty">showNullAndEmpty instance for Data Sample Fetcher</param>
        public DataSampleFetcher(ITable table, IDatabaseConnectionService svcDB, int sampleSize, int windowCount, bool isDistinct, IColumn currentColumn, bool showNullAndEmpty) {
            this.table = table;
            this.svcDB = svcDB;
            this.sampleSize = sampleSize;
            this.windowCount = windowCount;
            // Captures the dispatcher of the constructing thread; Start later marshals the work to
            // it when called from another thread.
            this.dispatcher = Dispatcher.CurrentDispatcher;
            this.columns = this.table.Columns;
            // Holds one list per table column, in the same order as columns; in distinct mode only
            // slot 0 is filled.
            sampleDataArray = new List<object>[columns.Count];
            this.isDistinct = isDistinct;
            this.currentColumn = currentColumn;
            this.showNullAndEmpty = showNullAndEmpty;

            for (int i = 0; i < columns.Count; i++) {
                sampleDataArray[i] = new List<object>();
            }
        }
        #endregion
        #region Public Properties


        /// <summary>
        /// Event invoked when sampling completed.
        /// </summary>
        public event EventHandler SampleCompleted;
        /// <summary>
        /// Indicate whether the fetcher has been disposed.
        /// </summary>
        public bool Disposed { get; private set; }

        /// <summary>
        /// Only data within the current window is fetched; this member tells the View
        /// that more rows exist beyond that window.
        /// </summary>
        public bool HasMoreData { get; private set; }

        /// <summary>
        /// True only after a cursor was obtained and the row loop ended without an exception;
        /// FetchData resets it to false on any failure.
        /// </summary>
        public bool SampleDataFetched { get; private set; }

        /// <summary>
        /// Retrieve the sampled data for column.
        /// </summary>
        /// <param name="column">column instance for Data Sample Fetcher</param>
        /// <returns></returns>
        public IList<object> this[IColumn column] {
            get {
                IList<object> args = null;
                // Returns null until a fetch has succeeded, and also when column is null or
                // matches no table column by ID.
                if (SampleDataFetched) {
                    // A distinct query selects a single column, so its values sit in slot 0
                    // whatever column is asked for.
                    if (isDistinct) {
                        args = sampleDataArray[0];
                    } else {
                        for (int k = columns.Count, i = 0; i < k; i++) {
                            if (column != null && columns[i].ID == column.ID) {
                                args = sampleDataArray[i];
                                break;
                            }
                        }
                    }
                }
                return args;
            }
        }
        #endregion



        #region Private Memebers         
        private ITable table;
        private IDatabaseConnectionService svcDB;

        private int sampleSize;
        private int windowCount;

        private Dispatcher dispatcher; // Dispatcher of Fetcher running thread.
        private bool isDistinct;
        private IColumn currentColumn;
        private bool showNullAndEmpty;

        private IList<IColumn> columns;       
        private List<object>[] sampleDataArray;
        #endregion

        #region Public Method
        public void Start() {
            if (Disposed)
                return;

            // When called off the fetcher's dispatcher thread, the work is queued there at Normal
            // priority and Start returns at once. On the same thread, the fetch and
            // SampleCompleted both run before Start returns.
            if (dispatcher != null && !dispatcher.CheckAccess()) {
                Action d = DispatcherCall;
                log.Debug("dispatcher.BeginInvoke");
                dispatcher.BeginInvoke(DispatcherPriority.Normal, d);
            } else {
                log.Debug("DispatcherCall");
                DispatcherCall();
            }
        }

        private void DispatcherCall() {
            FetchData();
            // The event is skipped if Dispose was called during the fetch, so a listener never
            // hears from a fetcher it has already disposed.
            if (SampleCompleted != null && !Disposed)
                SampleCompleted(this, null);
        }

        private void DispatcherCallOld() {

            log.Debug("Start DispatcherCall");

            FetchData();

            Action d = () => {
                if (SampleCompleted != null && !Disposed)
                    SampleCompleted(this, null);
            };

            dispatcher.BeginInvoke(d, null);
            log.Debug("End DispatcherCall");
        }

        #endregion

        #region Private Method
        private void FetchData() {

            log.Debug("Start FetchData");

            DFDacCursor dacCursor = null;
            try {
                #region Query information from Database.
                // The cursor comes back through an out parameter; a null cursor is treated below
                // as a failed connection.
                svcDB.GetCursorSelect(table, PopSQL(), out dacCursor);

                // Window w covers rows (w-1)*sampleSize+1 through w*sampleSize, counted from 1.
                // With sampleSize 100 and windowCount 3, totalCount is 300 and startCount is 201,
                // so rows 201 to 300 are kept while rows 1 to 200 are read and skipped.
                int totalCount = sampleSize * windowCount;
                int startCount = totalCount - sampleSize + 1;

                if (dacCursor != null) {
                    int counter = 0;
                    // Cleared before the loop so a fetch never carries over the flag from an
                    // earlier state.
                    HasMoreData = false;
                    // Disposed is checked before every row, so a Dispose call from another thread
                    // stops reading between rows.
                    while (!Disposed && dacCursor.Next() == CursorNextTypes.End) {

                        counter++;
                        // Reading one row past the window is how more data is detected: in the
                        // example above, reaching row 301 sets HasMoreData and stops without
                        // storing that row.
                        if (counter > totalCount) {
                            HasMoreData = true;
                            break;
                        }

                        if (counter < startCount)
                            continue;

                        if (isDistinct) {
                            GetData(dacCursor, 0);
                        } else {
                            int columncount = dacCursor.GetColumnCount();
                            // Non-distinct rows are stored by position, so the cursor's column
                            // count must equal the cached table column count; a mismatch aborts
                            // the fetch through the catch below.
                            if (columncount != columns.Count) {
                                string message = "Table has been alerted.";
                                log.Error(message);

                                throw new Exception(message);
                            } else {
                                for (int i = 0; i < columncount; i++) {
                                    GetData(dacCursor, i);
                                }
                            }
                        }
                    }
                    // Set even when no row fell inside the window, in which case every list stays
                    // empty.
                    SampleDataFetched = true;
                } else {
                    string message = "Failed to get the DB connection";
                    log.Error(message);

                    throw new Exception(message);
                }
                #endregion
            } catch (Exception e) {
                log.Error(e.Message);
                HasMoreData = false;
                SampleDataFetched = false;
                return;
            } finally {
                // The cursor is released on success, on failure and on the early return alike.
                if (dacCursor != null) {
                    dacCursor.Dispose();
                }
                log.Debug("End FetchData");
            }
        }

        private void GetData(DFDacCursor dacCursor, int i) {
            // A database null is stored as DBNull.Value only when nulls are shown; otherwise the
            // row adds nothing to this column, so a list can be shorter than the number of rows
            // read.
            if (dacCursor.IsNull(i)) {
                
                if (showNullAndEmpty) {
                    sampleDataArray[i].Add(DBNull.Value);
                }
                return;
            }

            // Each type is read with its typed getter and turned into a string. Dates keep only
            // the short date in the current culture, and numerics pass through double, so the
            // sample holds display text rather than the stored values.
            DFDataTypes columnDataType = dacCursor.GetDFDataType(i);
            String value = null;

            switch (columnDataType) {

                case DFDataTypes.ColumnBoolean:
                    value = dacCursor.GetBooleanValue(i).ToString();
                    break;
                case DFDataTypes.ColumnDateTime:
                    value = dacCursor.GetDateTimeValue(i).ToShortDateString();
                    break;
                case DFDataTypes.ColumnInteger:
                    value = dacCursor.GetIntegerValue(i).ToString();
                    break;
                case DFDataTypes.ColumnNumeric:
                    value = dacCursor.GetDoubleValue(i).ToString();
                    break;
                case DFDataTypes.ColumnString:
                    value = dacCursor.GetStringValue(i).ToString();
                    break;
                default:
                    value = dacCursor.GetValue(i).ToString();
                    break;
            }
            // With showNullAndEmpty false, empty strings are dropped as well as nulls.
            if (showNullAndEmpty) {
                sampleDataArray[i].Add(value);
            } else {
                if (!string.IsNullOrEmpty(value)) {
                    sampleDataArray[i].Add(value);
                }
            }
        }

        /// <summary>
        /// With quote string " and schema dbo, distinct mode over column Name gives SELECT DISTINCT
        /// "Name" FROM "dbo"."Orders"; otherwise the result is SELECT * FROM "dbo"."Orders". No
        /// WHERE clause or row limit is added, so the window is cut out while reading the cursor.
        /// </summary>
        private string PopSQL() {
        
            log.Debug("Start PopSQL");
            StringBuilder strBuilder = new StringBuilder();
            string quoteString = svcDB.GetQuoteString(table);
            // Without currentColumn, the query falls back to SELECT *, yet distinct mode still
            // makes GetData fill only slot 0.
            if (isDistinct && currentColumn != null) {
                strBuilder.Append("SELECT DISTINCT ");
                strBuilder.Append(HandleSQLString(currentColumn.Name, quoteString));
                strBuilder.Append(" FROM ");
            } else {
                strBuilder.Append("SELECT * FROM ");
            }

            string schemaName = null;
            string catalogName = null;
            // The schema name is trimmed, and the catalog is taken only together with a named
            // schema.
            if (table.Schema != null && table.Schema.Name != null) {
                schemaName = table.Schema.Name.Trim();
                catalogName = table.Schema.Catalog;
            }

            // The catalog prefix is left out for EngineDSN and Native connection types.
            if (catalogName != null && !string.IsNullOrEmpty(catalogName) &&
                (table.Database.DbConnectionDetailColType != DatabaseConnectionDetailTypes.EngineDSN &&
                 table.Database.DbConnectionDetailColType != DatabaseConnectionDetailTypes.Native)) {
                strBuilder.Append(HandleSQLString(catalogName, quoteString));
                strBuilder.Append(".");
            }

            if (!string.IsNullOrEmpty(schemaName)) {
                strBuilder.Append(HandleSQLString(schemaName, quoteString));
                strBuilder.Append(".");
            }

            strBuilder.Append(HandleSQLString(table.Name, quoteString));

            log.Debug("End PopSQL");
            return strBuilder.ToString();
        }

        /// <summary>
        /// Doubles every embedded quote string and wraps the name in it: with quote ", Or"ders
        /// becomes "Or""ders". An empty quote string leaves the name unescaped and unwrapped.
        /// </summary>
        private string HandleSQLString(string p, string quoteString) {
            if (p != null && !string.IsNullOrEmpty(quoteString)) {
                p = p.Replace(quoteString, quoteString + quoteString);
            }
            StringBuilder strBuilder = new StringBuilder(quoteString);
            strBuilder.Append(p);
            strBuilder.Append(quoteString);
            return strBuilder.ToString();
        }

        #endregion

        #region IDispose Implementation
        /// <summary>
        /// Only sets the flag; FetchData and DispatcherCall check it, and FetchData still releases
        /// its own cursor.
        /// </summary>
        public void Dispose() {
            Disposed = true;
        }
        #endregion

        /// <summary>
        /// The logger is named after the containing namespace rather than the class.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);
    }
}
