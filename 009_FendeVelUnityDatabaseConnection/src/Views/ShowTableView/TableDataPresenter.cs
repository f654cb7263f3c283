using System;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using FendeVel.Framework.Logging;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.DatabaseConnection.Views.DataSample;

namespace FendeVel.Unity.DatabaseConnection.Views.ShowTableView
{
    /// <summary>
    /// The data tab of an open table: the first rows of the table, every field a column, read through the same
    /// fetcher as the data sample (nulls kept). Nothing is read until the view is first shown.
    /// </summary>
    public class TableDataPresenter : ITableDataPresenter, INotifyPropertyChanged
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);

        /// <summary>How many rows the tab reads.</summary>
        public const int MaxRows = 100;

        private readonly ITable table;
        private readonly IDatabaseConnectionService svcDB;
        private DataTable rows;
        private string status;

        public TableDataPresenter(ITableDataView view, IEntity table, IDatabaseConnectionService svcDB)
        {
            this.table = table as ITable;
            this.svcDB = svcDB;
            View = view;
            view.Model = this;
        }

        public object Header
        {
            get { return "Data"; }
        }

        public object View { get; private set; }

        public bool IsLoaded { get; private set; }

        /// <summary>The rows read, one string column per field; null before the first load.</summary>
        public DataTable Rows
        {
            get { return rows; }
            private set { rows = value; OnPropertyChanged("Rows"); }
        }

        /// <summary>How many rows are shown, or why none could be read.</summary>
        public string Status
        {
            get { return status; }
            private set { status = value; OnPropertyChanged("Status"); }
        }

        /// <summary>Reads the table's fields (when not read yet) and its first <see cref="MaxRows"/> rows.</summary>
        public void Load()
        {
            IsLoaded = true;
            try
            {
                if (table.Columns == null)
                    svcDB.getTableService().GetColumns(table);

                using (var fetcher = new DataSampleFetcher(table, svcDB, MaxRows, 1, false, null, true))
                {
                    fetcher.Start();
                    if (!fetcher.SampleDataFetched)
                    {
                        Status = "The data of " + table.Name + " could not be read.";
                        return;
                    }

                    var data = new DataTable(table.Name);
                    foreach (IColumn column in table.Columns)
                        data.Columns.Add(column.Name, typeof(object));
                    int count = table.Columns.Count == 0 ? 0 : fetcher[table.Columns[0]].Count;
                    for (int r = 0; r < count; r++)
                    {
                        DataRow row = data.NewRow();
                        for (int c = 0; c < table.Columns.Count; c++)
                            row[c] = fetcher[table.Columns[c]][r];
                        data.Rows.Add(row);
                    }
                    Rows = data;
                    Status = fetcher.HasMoreData
                        ? "The first " + count + " rows are shown."
                        : count + " rows.";
                }
            }
            catch (Exception ex)
            {
                log.Error("Reading the data of " + table.Name, ex);
                Status = ex.Message;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}
