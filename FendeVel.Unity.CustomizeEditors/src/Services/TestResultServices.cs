/*
 * Keeps editor test inputs in a DataSet with an Unparsed and a Parsed table, loading them from
 * testdata.xml under the APPDATA folder at construction and writing them back on save. Loading
 * reads the file, strips the extra table and id columns the XML read can produce, ensures both
 * tables exist and appends a Ghost column to Unparsed. Saving reloads the file, replaces its
 * Unparsed rows, overwrites its Parsed cells, drops Ghost and writes the result with its schema.
 * Load and save errors go to the message box service, and selection changes raise PropertyChanged.
 */
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;
using FendeVel.Unity.CustomizeEditors.Services;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Xml;

namespace FendeVel.Unity.CustomizeEditors.Services
{
    /// <summary>
    /// Table names shared by the file's DataSet and DefEditorTestDataSet; both sides look tables up
    /// by these names.
    /// </summary>
    public static class TestTableName
    {
        public static readonly string TABLEUNPARSED = "Unparsed";
        public static readonly string TABLEPARSED = "Parsed";
    }

    public class CustomizeTestValueService : ICustomizeTestValueService, INotifyPropertyChanged
    {
        /// <summary>
        /// Built from the APPDATA environment variable; if it is unset, the null value concatenates
        /// as empty and the path starts at the current drive's root.
        /// </summary>
        private static readonly string testing_config_Dir
            = Environment.GetEnvironmentVariable("APPDATA")
            + @"\FendeVel\Customize\";

        private static readonly string testing_config_File
            = testing_config_Dir + "testdata.xml";

        private IMessageBoxService svcMessageBox;

        /// <summary>
        /// The message box service is stored before InitTestValue runs, since loading reports its
        /// errors through it.
        /// </summary>
        public CustomizeTestValueService(IMessageBoxService svcMessageBox)
        {
            this.svcMessageBox = svcMessageBox;

            InitTestValue();
        }

        private void InitTestValue()
        {
            DataSet dsConfig = null;
            dsConfig = LoadTestValueFile();

            DefEditorTestDataSet = new DataSet();
            DefEditorTestDataSet.Tables.Add(TestTableName.TABLEUNPARSED);
            DefEditorTestDataSet.Tables.Add(TestTableName.TABLEPARSED);

            DefEditorTestDataSet.Tables[TestTableName.TABLEUNPARSED].Columns.Add(
                "Test Value", typeof(string));

            DefEditorTestDataSet.Tables[TestTableName.TABLEUNPARSED].Columns.Add(
                "Ghost", typeof(string));

            // LoadTestValueFile adds both tables when they are missing, unless loading threw
            // before that point; the Parsed table then gets no columns.
            int parsedColumns = dsConfig.Tables.Contains(TestTableName.TABLEPARSED)
                ? dsConfig.Tables[TestTableName.TABLEPARSED].Columns.Count : 0;

            // Parsed columns are named C0, C1 and so on, one per loaded column; a file table with
            // 3 columns gives C0, C1 and C2.
            for (int i = 0; i < parsedColumns; ++i)
            {
                DefEditorTestDataSet.Tables[TestTableName.TABLEPARSED].Columns.Add(
                    string.Format("C{0}", i));
            }

            // Rows are copied by position, so the loaded first column fills Test Value and the
            // next one fills Ghost.
            UpdateDataTable(dsConfig, TestTableName.TABLEUNPARSED);
            UpdateDataTable(dsConfig, TestTableName.TABLEPARSED);

        }

        private void UpdateDataTable(DataSet userTestDataSet, string TableName)
        {
            DefEditorTestDataSet.Tables[TableName].Rows.Clear();
            // Rows are cleared before this check, so a missing source table leaves the target
            // empty.
            if (userTestDataSet.Tables.IndexOf(TableName) == -1) return;
            foreach (DataRow dRow in userTestDataSet.Tables[TableName].Rows)
            {
                DefEditorTestDataSet.Tables[TableName].Rows.Add(dRow.ItemArray);
            }
            // AcceptChanges marks the copied rows Unchanged, so the table starts with no pending
            // edits.
            DefEditorTestDataSet.Tables[TableName].AcceptChanges();
        }

        /// <summary>
        /// Replaces every row of the file's Unparsed table with the new rows, keeping the file
        /// table's columns.
        /// </summary>
        private void UpdateUnparsedDataSource(DataSet NewTestValues, DataSet userTestDataSet)
        {
            userTestDataSet.Tables[TestTableName.TABLEUNPARSED].Clear();

            // With no columns the row copy would have nowhere to put values, so a default column
            // is added first.
            if (userTestDataSet.Tables[TestTableName.TABLEUNPARSED].Columns.Count == 0)
            {
                userTestDataSet.Tables[TestTableName.TABLEUNPARSED].Columns.Add();
            }

            // Values are copied by position into the reloaded table, whose last column is Ghost.
            foreach (DataRow dRow in NewTestValues.Tables[TestTableName.TABLEUNPARSED].Rows)
            {
                userTestDataSet.Tables[TestTableName.TABLEUNPARSED].Rows.Add(dRow.ItemArray);
            }

            userTestDataSet.Tables[TestTableName.TABLEUNPARSED].AcceptChanges();
        }

        /// <summary>
        /// Resizes the file's Parsed table to the new row count and copies every cell of the new
        /// data into it. Example: 5 new rows by 3 columns against 7 stored rows by 2 columns
        /// removes the last 2 rows, adds 1 column, then copies the 5 by 3 cells.
        /// </summary>
        private void UpdateParsedDataSource(DataSet NewTestValues, DataSet userTestDataSet)
        {
            //TtableParsed
            int parsedRowsDiff = NewTestValues.Tables[TestTableName.TABLEPARSED].Rows.Count -
                userTestDataSet.Tables[TestTableName.TABLEPARSED].Rows.Count;

            if (parsedRowsDiff > 0)
            {
                for (int i = 0; i < Math.Abs(parsedRowsDiff); i++)
                {
                    // Added rows keep their column defaults until the copy loop below fills them.
                    userTestDataSet.Tables[TestTableName.TABLEPARSED].Rows.Add(new Object[] { });
                }
            }
            else if (parsedRowsDiff < 0)
            {
                for (int i = 0; i < Math.Abs(parsedRowsDiff); i++)
                {
                    userTestDataSet.Tables[TestTableName.TABLEPARSED].Rows.RemoveAt(
                        userTestDataSet.Tables[TestTableName.TABLEPARSED].Rows.Count -1);
                }

            }

            int parsedColumnsDiff = NewTestValues.Tables[TestTableName.TABLEPARSED].Columns.Count -
                userTestDataSet.Tables[TestTableName.TABLEPARSED].Columns.Count;

            // Columns are only added, never removed, so stored columns beyond the new count keep
            // their old values.
            if( parsedColumnsDiff > 0)
            {
                for (int i = 0; i < parsedColumnsDiff; i++)
                {
                    userTestDataSet.Tables[TestTableName.TABLEPARSED].Columns.Add();
                }
            }            

            // Cells are addressed by index, so new column j lands in stored column j whatever
            // their names.
            for (int i = 0; i < NewTestValues.Tables[TestTableName.TABLEPARSED].Rows.Count; i++)
            {
                for (int j = 0; j < NewTestValues.Tables[TestTableName.TABLEPARSED].Columns.Count; j++)
                {
                    userTestDataSet.Tables[TestTableName.TABLEPARSED].Rows[i][j]
                        = NewTestValues.Tables[TestTableName.TABLEPARSED].Rows[i][j];
                }
            }

            userTestDataSet.Tables[TestTableName.TABLEPARSED].AcceptChanges();
        }

        /// <summary>
        /// Returns the file's tables, adding Unparsed and Parsed when missing and a Ghost column to
        /// Unparsed; a missing file gives just these defaults. If anything throws outside the inner
        /// cleanup, the error is shown and the set is returned as far as it was built.
        /// </summary>
        private DataSet LoadTestValueFile()
        {
            DataSet ds = new DataSet();

            XmlTextReader aReader = null;

            try
            {

                if (File.Exists(testing_config_File))
                {
                    aReader = new XmlTextReader(testing_config_File);
                    // A null resolver stops the reader from fetching external DTDs or entities
                    // while reading.
                    aReader.XmlResolver = null;

                    ds.ReadXml(aReader);
                }

                // When the read produced a table named NewDataSet, that table is removed along
                // with the relations, constraints and id columns that tie the other tables to it.
                if (ds.Tables.Contains("NewDataSet"))
                {
                    try
                    {
                        // Relations, constraints and primary keys go first because a DataSet
                        // refuses to remove a table or column that one of them still uses.
                        ds.Relations.Clear();
                        if (ds.Tables.Contains(TestTableName.TABLEUNPARSED))
                        {
                            ds.Tables[TestTableName.TABLEUNPARSED].Constraints.Clear();
                        }

                        if (ds.Tables.Contains(TestTableName.TABLEPARSED))
                        {
                            ds.Tables[TestTableName.TABLEPARSED].Constraints.Clear();
                        }

                        foreach (var tab in ds.Tables)
                        {
                            (tab as DataTable).PrimaryKey = null;
                        }

                        ds.Tables["NewDataSet"].Constraints.Clear();
                        ds.Tables["NewDataSet"].Columns.Clear();
                        ds.Tables.Remove("NewDataSet");

                        foreach (DataTable table in ds.Tables)
                        {
                            IList<string> unnecessaryColumns = new List<string>();

                            // Names are collected first, since removing columns while enumerating
                            // the collection would throw.
                            foreach (DataColumn col in table.Columns)
                            {
                                if (col.ColumnName.Contains("NewDataSet_Id"))
                                {
                                    unnecessaryColumns.Add(col.ColumnName);
                                }
                            }

                            foreach (string colname in unnecessaryColumns)
                            {
                                table.Columns.Remove(colname);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // If the cleanup fails, the partly stripped set is discarded and the
                        // defaults below start from an empty set.
                        ds = new DataSet();
                    }
                }

                if (!ds.Tables.Contains(TestTableName.TABLEUNPARSED))
                {
                    ds.Tables.Add(TestTableName.TABLEUNPARSED);
                }

                if (!ds.Tables.Contains(TestTableName.TABLEPARSED))
                {
                    ds.Tables.Add(TestTableName.TABLEPARSED);
                }

                // Column1 is added only to an empty table, so that a value column sits before
                // Ghost.
                if (ds.Tables[TestTableName.TABLEUNPARSED].Columns.Count == 0)
                {
                    ds.Tables[TestTableName.TABLEUNPARSED].Columns.Add("Column1");
                }

                // Ghost is appended on every load; Save removes it before writing, so a file saved
                // here holds no Ghost column.
                ds.Tables[TestTableName.TABLEUNPARSED].Columns.Add("Ghost");

            }
            catch (Exception e)
            {
                svcMessageBox.Show(
                    "The testing inputs could not be loaded from [" + testing_config_File +
                    "]: " + e.Message);
            }
            finally
            {
                if (aReader != null)
                {
                    aReader.Close();
                }
            }

            return ds;
        }

        public DataSet DefEditorTestDataSet { get; private set; }

        public bool SaveDefEditorTestDataSet(System.Data.DataSet NewTestValues)
        {
            try
            {
                // Save starts from a fresh read of the file, not from DefEditorTestDataSet, so
                // columns stored in the file are kept.
                DataSet ds = LoadTestValueFile();

                UpdateUnparsedDataSource(NewTestValues, ds);

                // Ghost must go after the row copy, which fills it by position; if it is missing,
                // Remove throws and the save reports failure.
                ds.Tables[TestTableName.TABLEUNPARSED].Columns.Remove("Ghost");

                UpdateParsedDataSource(NewTestValues, ds);

                if (!Directory.Exists(testing_config_Dir))
                {
                    Directory.CreateDirectory(testing_config_Dir);
                }

                // WriteSchema stores the column layout with the data, so the next load rebuilds
                // the same columns.
                ds.WriteXml(testing_config_File, XmlWriteMode.WriteSchema);

                return true;
            }
            catch (System.Exception e)
            {
                // Errors are shown and turned into a false result instead of being thrown to the
                // caller.
                svcMessageBox.Show(
                    "The testing inputs could not be saved to [" + testing_config_File +
                    "]: " + e.Message);
            }

            return false;
        }

        private int selectedIndexOfUnparsedTable;
        public int SelectedIndexOfUnparsedTable
        {
            get
            {
                return selectedIndexOfUnparsedTable;
            }

            set
            {
                // Equal values raise no event; the parsed index below follows the same rule.
                if (selectedIndexOfUnparsedTable != value)
                {
                    selectedIndexOfUnparsedTable = value;

                    FirePropertyChanged("SelectedIndexOfUnparsedTable");
                }
            }
        }

        private int selectedIndexOfParsedTable;
        public int SelectedIndexOfParsedTable
        {
            get
            {
                return selectedIndexOfParsedTable;
            }

            set
            {
                if (selectedIndexOfParsedTable != value)
                {
                    selectedIndexOfParsedTable = value;

                    FirePropertyChanged("SelectedIndexOfParsedTable");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void FirePropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        private object selectedObjectInUnparsedTable;
        public object SelectedObjectInUnparsedTable
        {
            get
            {
                return selectedObjectInUnparsedTable;
            }

            set
            {
                // Objects are compared by reference, so a different instance with equal content
                // still raises the event.
                if (selectedObjectInUnparsedTable != value)
                {
                    selectedObjectInUnparsedTable = value;

                    FirePropertyChanged("SelectedObjectInUnparsedTable");
                }
            }
        }

        private object selectedObjectInParsedTable;
        public object SelectedObjectInParsedTable
        {
            get
            {
                return selectedObjectInParsedTable;
            }

            set
            {
                if (selectedObjectInParsedTable != value)
                {
                    selectedObjectInParsedTable = value;

                    FirePropertyChanged("SelectedObjectInParsedTable");
                }
            }
        }
    }

    public partial class CustomizeDataAccessService : ICustomizeDataAccessService
    {
        /// <summary>
        /// Stores the entity and locale service it is given.
        /// </summary>
        public CustomizeDataAccessService(IEntity entity, IQKBLocaleService svcQKBLocale)
        {
            this.Entity = entity;
            this.svcQKBLocale = svcQKBLocale;
        }

        public IEntity Entity { get; set; }

        private IQKBLocaleService svcQKBLocale;
    }
}
