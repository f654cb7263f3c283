/*
 * Imports a fixed-width text file. The column widths in Columns define the available fields, each
 * a string field named after its column. Import runs on the worker thread and creates one string
 * table column per imported field. It then works out each field's 1-based start position and width
 * from the running total of widths. Finally it asks the engine to load each field into a
 * StringCollection, which is copied into the next table column. Exceptions are logged, engine
 * failures are stored in ErrorMsg, and the completion flag is set in every case so ImportData can
 * return.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using FendeVel.Framework.Logging;
using FendeVel.Platform;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.ColumnChooserWizardPage;

namespace FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.FileImportWizard
{
    /// <summary>
    /// Implement class of importing action from a fixed-width file data source.
    /// </summary>
    public class FixedWidthFileImporter : AbstractFileImporter
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);

        /// <summary>
        /// Setting the columns rebuilds AvailableFields from them.
        /// </summary>
        public IList<FileColumnInfo> Columns 
        {
            get
            {
                return this.columns;
            }
            set
            {
                this.columns = value;
                this.AvailableFields = this.GetFieldInfosFromColumns();
            }
        }
        private IList<FileColumnInfo> columns;

        public FixedWidthFileImporter(string path, EncodingInfoPM encoding)
            : base(path, encoding)
        {

        }

        /// <summary>
        /// Null columns give an empty list. Otherwise each column becomes a string field whose ID,
        /// Name and Description are all the column name.
        /// </summary>
        private IList<IField> GetFieldInfosFromColumns()
        {
            if (this.Columns == null)
            {
                return new List<IField>();
            }
            return this.Columns.Select(column => 
                {
                    return new ColumnChooserWizardPage.Field { ID = column.Name, Name = column.Name, Description = column.Name, Type = DataType.String };
                }).ToList<IField>();
        }

        /// <summary>
        /// ImportSucceed stays false, as StartImport reset it, when an exception is caught here.
        /// </summary>
        protected override void Import(object sender, DoWorkEventArgs e)
        {
            try
            {
                this.data = this.CreateDataTable(this.ImportedFields.Count);
                this.ImportSucceed = this.FillData(this.data);
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Failed to import file {0}:{1}", this.path, ex.Message);
            }
            finally
            {
                // Set in finally so the wait loop in ImportData ends even after an exception.
                this.isImportComplete = true;
            }
        }

        private bool FillData(DataTable table)
        {
            int[,] columnRanges = this.GetImportedColumnRanges();
            var fieldInfos = new List<TextFileFieldInfo>();
            // Length of a two-dimensional array counts every element, so dividing by 2 gives the
            // number of ranges; for example, 3 ranges have Length 6.
            for (int i = 0; i < columnRanges.Length / 2; i++)
            {
                fieldInfos.Add(new TextFileFieldInfo()
                {
                    length = columnRanges[i, 1],
                    name = this.AvailableFields[i].Name,
                    startPos = columnRanges[i, 0],
                    type = "STRING"
                });
            }
            // The line length passed to the engine is the sum of every defined column's width, not
            // only the imported ones. For example, widths 5, 3 and 10 give 18.
            int columnLengthTotal = 0;
            for (int i = 0; i < this.Columns.Count; i++)
            {
                if (columnLengthTotal + this.Columns[i].Width <= Int32.MaxValue)
                {
                    columnLengthTotal += this.Columns[i].Width;
                }
                else
                {
                    this.ErrorMsg = "The total length of a line is too long to be parsed";
                }
            }
            
            var values = new System.Collections.Specialized.StringCollection();
            string encodeName = null;
            int colIndex = 0;
            // Loads one field per call, selected by name. On failure the engine's message,
            // returned in encodeName, becomes ErrorMsg and the import stops.
            for (int i = 0; i < columnRanges.Length / 2; i++)
            {
                if (archengine.LoadFromFixedFile(this.path, fieldInfos, columnLengthTotal, this.SkipedHeaderRowCount, 0, true, true, this.encoding.Encoding, this.AvailableFields[i].Name, this.MaxRowCount, values, ref encodeName))
                {
                    this.LoadValues2Table(values, colIndex, table);
                    colIndex++;
                }
                else
                {
                    this.ErrorMsg = encodeName;
                    return false;
                }
            }
            
            // Commits the added rows so the returned table has no pending changes.
            table.AcceptChanges();
            return true;
        }

        /// <summary>
        /// figure out Scopes (first_or_start_location, and column_length) of the imported columns
        /// </summary>
        /// <returns>
        /// Element with Format of int[columnIndex, 0]: first_or_start_location of the column, 
        /// int[columnIndex, 1]: column_length of the column.
        /// </returns>
        private int[,] GetImportedColumnRanges()
        {
            // With widths 5, 3 and 10, the available ranges start at 1, 6 and 9. Importing the
            // third column and then the first gives [9,10] and [1,5]. An imported field not found
            // among the available fields gets [0,0].
            int[,] availableRanges = new int[this.Columns.Count, 2];
            int[,] importedRanges = new int[this.ImportedFields.Count, 2];
            // Character-based numbering, starting with 1. 
            int startLocation = 1;
            for (int i = 0; i < this.Columns.Count; i++)
            {
                availableRanges[i, 0] = startLocation;
                availableRanges[i, 1] = this.Columns[i].Width;
                startLocation += this.Columns[i].Width;
            }
            for (int i = 0; i < this.ImportedFields.Count; i++)
            {
                var columnIndex = this.AvailableFields.IndexOf(this.ImportedFields[i]);
                if (columnIndex < 0)
                {
                    importedRanges[i, 0] = 0;
                    importedRanges[i, 1] = 0;
                    continue;
                }
                importedRanges[i, 0] = availableRanges[columnIndex, 0];
                importedRanges[i, 1] = availableRanges[columnIndex, 1];
            }
            return importedRanges;
        }

    }
}
