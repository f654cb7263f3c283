/*
 * Imports rows from a database table into a DataTable of string columns. Setting ImportedFields
 * derives the column names to query and a fresh result table with one column per field, so it must
 * be set before ImportData. ImportData starts a background worker and blocks the calling thread
 * under a wait cursor, polling once a second until the worker flags completion. The worker builds
 * a quoted SELECT for the named fields, reads rows through a cursor up to MaxRowCount non-empty
 * rows, and converts each value to text by its data type. It sets ImportSucceed only when the
 * cursor was read to its end or to the limit.
 */
using System.Collections.Generic;
using System.Data;
using System.Threading;
using FendeVel.Framework.Logging;
using FendeVel.Unity.CustomizeEditors.Common;
using FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.ColumnChooserWizardPage;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.DataAccess;
using System.Text;
using System.Linq;
using System.ComponentModel;
using FendeVel.Unity.Common.Miscellaneous;

namespace FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.TableImportWizard
{
    /// <summary>
    /// Imports data from Database into a DataTable
    /// </summary>
    public class TableImporter : IImporter
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace);

        private ITable table; //import from table
        private IDatabaseConnectionService DBService;
        /// <summary>
        /// Holds one entry per imported field, in order. Null fields become empty names, which are
        /// left out of the query but keep their table column.
        /// </summary>
        private IList<string> fetchedColumns;   //import table columns
        private DataTable data;
        private bool isImportComplete;
        private IList<IField> importedFields;

        public TableImporter(ITable table,IDatabaseConnectionService DBService)
        {
            this.table = table;
            this.DBService = DBService;
        }

        private DataTable CreateDataTable(int count)
        {
            DataTable dataTable = new DataTable();

            for (int i = 0; i < count; i++)
            {
                // Columns are named column0, column1 and so on, all string-typed, so every value
                // is stored as text.
                DataColumn dataColumn = new DataColumn("column" + i,typeof(string));
                dataTable.Columns.Add(dataColumn);
            }

            return dataTable;
        }

        public bool ImportSucceed { get; private set; }
        public int MaxRowCount { get; set; }
        public IList<IField> ImportedFields
        {
            get { return importedFields; }
            set
            {
                importedFields = value;
                fetchedColumns = GetFieldNames();
                // Each assignment replaces the result table, so rows from an earlier import are
                // not carried over.
                data = CreateDataTable(fetchedColumns.Count);
            }
        }

        private IList<string> GetFieldNames()
        {
            if (ImportedFields != null)
            {
                return ImportedFields.Select(field => (field == null ? string.Empty : field.Name)).ToList();
            }

            return new List<string>();
        }


        public DataTable ImportData()
        {
            using (new WaitCursor())
            {
                //Import
                StartImport();

                //Wait
                while (!isImportComplete)
                {
                    // The worker sets isImportComplete in its finally block, so this loop ends
                    // even after an error.
                    Thread.Sleep(1000);
                }
            }

            return data;
        }

        public void StartImport()
        {
            // Both flags are reset before the worker starts, so ImportData does not see a previous
            // run's state.
            ImportSucceed = false;
            isImportComplete = false;

            BackgroundWorker backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += new DoWorkEventHandler(Import);
            backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnImportingCompleted);

            backgroundWorker.RunWorkerAsync();
        }

        private void Import(object sender, DoWorkEventArgs e)
        {
            DFDacCursor dacCursor = null;

            try
            {
                // An empty statement ends the import with ImportSucceed still false.
                if (string.IsNullOrEmpty(PopSQL().Trim()))
                {
                    isImportComplete = true;
                    return;
                }

                DBService.GetCursorSelect(table, PopSQL(), out dacCursor);

                if (dacCursor != null)
                {
                    //Fill the data table
                    int validRowCount = 0;
                    // Only rows with at least one non-empty value count toward MaxRowCount. A
                    // MaxRowCount of 0 or less adds no rows.
                    while (dacCursor.Next() == CursorNextTypes.CURSOR_NEXT_OK 
                        && MaxRowCount > validRowCount)
                    {
                        DataRow newRow = data.NewRow();
                        bool isAllNulls = true;
                        int columnIndex = 0;
                        // i indexes the table column, and columnIndex indexes the cursor column,
                        // which advances only for named fields because unnamed ones are not
                        // selected. With fetched columns "A", "" and "B", cursor columns 0 and 1
                        // fill table columns 0 and 2, and column 1 stays unset.
                        for (int i = 0; i < fetchedColumns.Count; i++)
                        {
                            if (!string.IsNullOrEmpty(fetchedColumns[i]))
                            {
                                string data = GetData(dacCursor, columnIndex++);
                                // GetData returns an empty string for SQL NULL, so null and empty
                                // values count alike here.
                                isAllNulls &= string.IsNullOrEmpty(data);
                                newRow[i] = data;
                            }
                        }

                        if (!isAllNulls)
                        {
                            validRowCount++;
                            this.data.Rows.Add(newRow);
                        }
                    }
                    ImportSucceed = true;
                    isImportComplete = true;
                }
                else
                {
                    // A null cursor is only logged, and ImportSucceed stays false.
                    log.ErrorFormat("Failed to import table {0}: the DB connection is invalid", table.Name);
                }
            }
            catch (System.Exception err)
            {
                log.ErrorFormat("Failed to import table {0}:{1}", this.table.Name,err.Message);
            }
            finally
            {
                if (dacCursor != null)
                {
                    // The cursor is released whether reading finished or threw.
                    dacCursor.Dispose();
                }
                isImportComplete = true;
            }
        }

        private string PopSQL()
        {
            StringBuilder sqlBuilder = new StringBuilder();
            sqlBuilder.Append(GetSelectSqlWithoutTable());
            sqlBuilder.Append(GetTableFullName());

            return sqlBuilder.ToString();
        }

        /// <summary>
        /// Use column names to construct "select colomn" sql
        /// </summary>
        private string GetSelectSqlWithoutTable()
        {
            StringBuilder selectSql1 = new StringBuilder();
            string quoteString = DBService.GetQuoteString(table);

            // With no fetched columns nothing is emitted, and the statement is just the table
            // name.
            if (fetchedColumns != null && fetchedColumns.Count > 0)
            {
                selectSql1.Append("SELECT ");

                foreach (string colName in fetchedColumns)
                {
                    if (!string.IsNullOrEmpty(colName))
                    {
                        selectSql1.Append(HandleSQLString(colName, quoteString) + ",");
                    }
                }

                // Drops the comma after the last column: columns Name and Age with quote " give
                // SELECT "Name","Age" FROM .
                selectSql1.Remove(selectSql1.Length - 1, 1);

                selectSql1.Append(" FROM ");
            }

            return selectSql1.ToString();
        }

        private string GetTableFullName()
        {
            StringBuilder tableFullName = new StringBuilder();
            string schemaName = null;
            string catalog = null;
            string quoteString = DBService.GetQuoteString(table);

            if (table.Schema != null && table.Schema.Name!=null)
            {
                schemaName = table.Schema.Name.Trim();
                catalog = table.Schema.Catalog.Trim();
            }

            // The catalog prefix is left out for connections of type Table or TXTFile.
            if (!string.IsNullOrEmpty(catalog) 
                && table.Database.DbConnectionDetailColType != DatabaseConnectionDetailTypes.Table
                && table.Database.DbConnectionDetailColType != DatabaseConnectionDetailTypes.TXTFile)
            {
                tableFullName.Append(HandleSQLString(catalog, quoteString));
                tableFullName.Append(".");
            }

            if (!string.IsNullOrEmpty(schemaName))
            {
                tableFullName.Append(HandleSQLString(schemaName, quoteString));
                tableFullName.Append(".");
            }

            // For catalog Sales, schema dbo, table Orders and quote ", the result is
            // "Sales"."dbo"."Orders".
            tableFullName.Append(HandleSQLString(table.Name, quoteString));
            
            return tableFullName.ToString();
        }

        private string HandleSQLString(string name, string quoteString)
        {
            StringBuilder ret = new StringBuilder(quoteString);
            // Embedded quote characters are doubled: with quote ", the name a"b becomes "a""b".
            // With an empty quote string the name is returned unchanged.
            ret.Append(string.IsNullOrEmpty(quoteString) || name == null ? name : name.Replace(quoteString, quoteString + quoteString));
            ret.Append(quoteString);

            return ret.ToString();
        }

        private string GetData(DFDacCursor dacCursor, int columnIndex)
        {
            // SQL NULL maps to an empty string.
            if (dacCursor.IsNull(columnIndex))
            {
                return string.Empty;
            }

            DFDataTypes type = dacCursor.GetDFDataType(columnIndex);
            string ret = string.Empty;

            switch (type)
            {
                case DFDataTypes.DF_BOOL_TYPE:
                    ret = dacCursor.GetBooleanValue(columnIndex).ToString();
                    break;
                case DFDataTypes.DF_DATE_TIME_TYPE:
                    // Dates keep only the date part, in the current culture's short date format.
                    // Numbers also use the current culture's ToString.
                    ret = dacCursor.GetDateTimeValue(columnIndex).ToShortDateString();
                    break;
                case DFDataTypes.DF_INTEGER_TYPE:
                    ret = dacCursor.GetIntegerValue(columnIndex).ToString();
                    break;
                case DFDataTypes.DF_REAL_TYPE:
                    ret = dacCursor.GetDoubleValue(columnIndex).ToString();
                    break;
                case DFDataTypes.DF_UTF8_STRING_TYPE:
                    ret = dacCursor.GetStringValue(columnIndex).ToString();
                    break;
                default:
                    ret = dacCursor.GetValue(columnIndex).ToString ();
                    break;
            }

            return ret;
        }


        private void OnImportingCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }


        public void Dispose()
        {
        }

        public string ErrorMsg { get; private set; }
    }
}
