using FendeVel.Framework.Logging;
using FendeVel.Unity.DataAccess;
using FendeVel.Unity.Common.Properties;
using System.ComponentModel;
using System.Windows;
using System;
using System.Reflection;
using System.Threading;

namespace FendeVel.Unity.DatabaseConnection.Services
{
    public class TableDetailsPortletService : ITableDetailsPortletService
    {

        #region Private variables...
        int colCount;
        int rowCount;
        int threadCount;

        private ILog log;
        /// <summary>
        /// Bundles the table details so they can travel as the single argument object of a
        /// BackgroundWorker run.
        /// </summary>
        private struct TableConnectInfo
        {
            public String connectString;
            public String catalogName;
            public String schemaName;
            public String tableName;
            public bool   isNeedCatalog;
        }

        BackgroundWorker rowCountThread;

        #endregion //Private variables...

        #region Public constants

        /// <summary>
        /// The status codes are all negative, so they can never be mistaken for a real row count,
        /// which is zero or more.
        /// </summary>
        public const int TDPS_ERROR_VAL   = -1;
        public const int TDPS_PENDING_VAL = -2;
        public const int TDPS_NOCALC_VAL  = -3;

        #endregion

        #region Public events
        public event EventHandler RowCountCalcFinished;
        #endregion

        #region Constructors...
        public TableDetailsPortletService()
        {
            rowCount = 0;
            threadCount = 0;
            // The logger is named after this type's namespace, so all services in it share one
            // log.
            this.log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);

            // Set up the worker thread!
            this.rowCountThread = new BackgroundWorker();
            this.rowCountThread.DoWork += new DoWorkEventHandler(rowCountThread_DoWork);
            this.rowCountThread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(rowCountThread_RunWorkerCompleted);
        }
        #endregion //Constructors...

        #region ITableDetailsPortletService Members

        /// <summary>
        /// Number of rows in the table, or one of the TDPS_ values
        /// </summary>
        public int RowCount
        {
            get { return rowCount; }
        }

        /// <summary>
        /// Refreshes the support info for the table details preview pane.
        /// Name says detailed, but only supports row count for now
        /// </summary>
        /// <param name="connectString">details specification for the connection</param>
        /// <param name="catalogName">name of the catalog the table is in</param>
        /// <param name="schemaName">schema the table is registered to</param>
        /// <param name="tableName">name of table to get row count for</param>
        /// <param name="isNeedCatalog">whether the catalog is used to prefix the table name</param>
        /// <returns>always true</returns>
        public bool RefreshTableDetails(string connectString, string catalogName, string schemaName, string tableName, bool isNeedCatalog)
        {
            // Readers of RowCount see the pending value from this point until a worker stores a
            // count or the error value.
            rowCount = TDPS_PENDING_VAL;

            TableConnectInfo tci = new TableConnectInfo();

            tci.catalogName  = catalogName;
            tci.schemaName   = schemaName;
            tci.tableName    = tableName;
            tci.isNeedCatalog = isNeedCatalog;
            tci.connectString = connectString;

            // Each count runs on a worker of its own, so counts may overlap; RowCountCalcFinished tells when the last is there.
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += rowCountThread_DoWork;
            worker.RunWorkerCompleted += rowCountThread_RunWorkerCompleted;
            // Counted before the worker starts, so an earlier count can't finish the last one
            // before this one is counted, and the completion handler's decrement always has a
            // matching increment, also when the count is skipped.
            Interlocked.Increment(ref this.threadCount);
            worker.RunWorkerAsync(tci);

            return (true);
        }

        #endregion //ITableDetailsPortletService Members

        #region DoWork -> thread do work 
        /// <summary>
        /// Thread that does the long running work.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rowCountThread_DoWork(Object sender, DoWorkEventArgs e)
        {
            // Quit early if the user doesn't want to get row counts...
            if (!Settings.Default.IsEnableTableRowCountPreviewChecked)
            {
                return;
            }

            // Init.
            DFDataSource dataSource = null;
            DFConnection connection = null;
            DFDacCursor rs = null;
            try
            {
                // Get out the table info...
                TableConnectInfo tci = (TableConnectInfo)e.Argument;

                // Get to the db...
                dataSource = (DFDataSource)DFDataAccess.GetDataSource();
                connection = (DFConnection)dataSource.Connect(tci.connectString);
                
                // Build up the qualified table name and get count for it...
                
                string countCommand;
                String quoteChar;
                countCommand = "SELECT Count(*) FROM ";
                
                // The quote character comes from the connection, so quoting follows that
                // database's rules.
                quoteChar = connection.GetQuoteChar();

                // The name is built as catalog.schema.table. The catalog is added only when asked
                // for, and the schema only when it is non-empty.
                if (tci.isNeedCatalog) 
                {
                    countCommand += QuoteIdentifier(tci.catalogName, quoteChar) + ".";
                }
                
                if (tci.schemaName.Length > 0)
                {
                    countCommand += QuoteIdentifier(tci.schemaName, quoteChar) + ".";
                }
                
                // For example, with quote character " and table my"t, this appends "my""t".
                countCommand += QuoteIdentifier(tci.tableName, quoteChar);

                rs = (DFDacCursor)connection.Select(countCommand);
                // The first column is read as the count only when Next returns None. Any other
                // result stores the error value.
                if (rs.Next() == CursorNextTypes.None)
                {
                    // Cool...
                    rowCount = rs.GetIntegerValue(0);
                }
                else
                {
                    rowCount = TDPS_ERROR_VAL;
                }
            }
            catch (DFDataAccessException ex)
            {
                // Silent.  No exceptions should bubble up from here...
                log.Error(null, ex);
                // Only data-access errors are handled here. Any other exception ends up in the
                // completion handler's event arguments instead.
                rowCount = TDPS_ERROR_VAL;
            }
            finally 
            {
                // Resources are released in reverse order of acquisition: cursor, then connection,
                // then data source.
                if (rs != null)
                {
                    rs.Dispose();
                }

                if (connection != null)
                {
                    connection.Dispose();
                }

                if (dataSource != null)
                {
                    dataSource.Dispose();
                }
            }
        }

        /// <summary>
        /// Wraps a name in the quote character, doubling any quote character inside it.
        /// </summary>
        /// <param name="name">catalog, schema or table name</param>
        /// <param name="quoteChar">quote character of the connection</param>
        /// <returns>the quoted name</returns>
        private static string QuoteIdentifier(string name, string quoteChar)
        {
            // A null name is treated as empty, so the Replace call below never sees null.
            name = name ?? String.Empty;
            if (String.IsNullOrEmpty(quoteChar))
            {
                // With no quote character the name goes in unchanged, and any embedded special
                // characters are not escaped.
                return name;
            }

            // Doubling embedded quotes keeps the name a single identifier. For example, ab"c
            // becomes "ab""c".
            return quoteChar + name.Replace(quoteChar, quoteChar + quoteChar) + quoteChar;
        }
        #endregion // DoWork -> thread do work 

        #region RunWorkerCompleted -> thread done
        /// <summary>
        /// Event handler for the thread's completion.  This is required to allow 
        /// WPF to synchronize on the event and ensure the update finished event 
        /// is properly executed on the UI thread...
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rowCountThread_RunWorkerCompleted(Object sender, RunWorkerCompletedEventArgs e)
        {
            // Decremented with Interlocked to match the increment made on the worker thread.
            Interlocked.Decrement(ref this.threadCount);
            // With overlapping runs, only the completion that brings the count to zero raises the
            // event, so listeners are notified once per batch.
            if (this.threadCount > 0)
            {
                // Waiting on someone else...
                return;
            }

            // Notify...
            if (RowCountCalcFinished != null)
            {
                RowCountCalcFinished(this, EventArgs.Empty);
            }
        }
        #endregion // RunWorkerCompleted -> thread done
    }
}
