/*
 * Reads a data file through an ArchitectEngine that each instance creates and initializes in its
 * constructor; any message from that setup is kept in ErrorMsg. ImportData runs the subclass's
 * Import on a BackgroundWorker and blocks the caller until that work sets isImportComplete, then
 * returns the table it left in data. Subclasses build that table with CreateDataTable and fill it
 * one column at a time through LoadValues2Table. Dispose releases the engine.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Threading;
using FendeVel.Framework.Logging;
using FendeVel.Platform;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.ColumnChooserWizardPage;

namespace FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.FileImportWizard
{
    /// <summary>
    /// Base class of importing actions from a file data source.
    /// </summary>
    public abstract class AbstractFileImporter : IFileImporter
    {
        /// <summary>
        /// Upper limit for a column width: FileColumnInfo.Width ignores any value above it.
        /// </summary>
        public static int MAXFIELDLENGTH = 64000;

        protected string path;
        protected EncodingInfoPM encoding;
        protected DataTable data;
        /// <summary>
        /// Shared between the caller's thread, which polls it in ImportData, and the worker thread
        /// running Import, which must set it to true when it finishes.
        /// </summary>
        protected bool isImportComplete = false;
        protected const bool BOMFlag = true;
        protected ArchitectEngine archengine;
        protected abstract void Import(object sender, DoWorkEventArgs e);

        /// <summary>
        /// The engine is initialized here, so a setup failure is visible in ErrorMsg as soon as the
        /// importer is built, before any import is started.
        /// </summary>
        public AbstractFileImporter(string path, EncodingInfoPM encoding)
        {
            this.path = path;
            this.encoding = encoding;

            this.archengine = new ArchitectEngine();
            string msg;
            this.archengine.Initialize(out msg);
            this.ErrorMsg = msg;
        }

        public bool ImportSucceed
        {
            get; protected set;
        }
        public int SkipedHeaderRowCount
        {
            get; set;
        }
        public int MaxRowCount
        {
            get; set;
        }
        public virtual IList<IField> ImportedFields
        {
            get; set;
        }

        public IList<IField> AvailableFields
        {
            get; protected set;
        }

        public string ErrorMsg
        {
            get; protected set;
        }

        /// <summary>
        /// Starts the worker, then checks the completion flag once a second under a wait cursor.
        /// The result is whatever Import stored in data, which can be null if Import failed before
        /// assigning it.
        /// </summary>
        public DataTable ImportData()
        {
            using (new WaitCursor())
            {
                this.StartImport();
                while (!this.isImportComplete)
                {
                    Thread.Sleep(1000);
                }
            }
            return this.data;
        }

        /// <summary>
        /// Builds an empty table of string columns named by position; for example, 3 gives Column0,
        /// Column1 and Column2.
        /// </summary>
        protected DataTable CreateDataTable(int columnCount)
        {
            var table = new DataTable();
            for (int i = 0; i < columnCount; i++)
            {
                table.Columns.Add(new DataColumn("Column" + i, typeof(string)));
            }
            return table;
        }

        /// <summary>
        /// Both flags are reset before the worker starts, so a second import does not see the first
        /// run's completion or success.
        /// </summary>
        protected void StartImport()
        {
            this.ImportSucceed = false;
            this.isImportComplete = false;
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(this.Import);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.OnImportingCompleted);
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// The first call on an empty table adds one row per value, and later calls write into
        /// those rows by index. Every later column must therefore have no more values than the
        /// first column had rows.
        /// </summary>
        protected void LoadValues2Table(StringCollection values, int colIndex, DataTable table)
        {
            if (table.Rows.Count == 0)
            {
                for (int i = 0; i < values.Count; i++)
                {
                    table.Rows.Add(table.NewRow());
                }
            }

            for (int i = 0; i < values.Count; i++)
            {
                table.Rows[i][colIndex] = values[i];
            }
        }

        void OnImportingCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

        }
        public virtual void Dispose()
        {
            //Avoid the memory leak
            this.archengine.Dispose();
        }

    }
}
