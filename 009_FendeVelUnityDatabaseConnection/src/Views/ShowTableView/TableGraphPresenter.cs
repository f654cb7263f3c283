using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using FendeVel.Framework.Logging;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.DatabaseConnection.Views.DataSample;

namespace FendeVel.Unity.DatabaseConnection.Views.ShowTableView
{
    /// <summary>
    /// The graph tab of an open table: for the chosen field, a bar per value over the table's first rows
    /// (the rows the data tab shows), the most frequent first. Nothing is read until the view is first shown.
    /// </summary>
    public class TableGraphPresenter : ITableGraphPresenter, INotifyPropertyChanged
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);

        /// <summary>The text of a bar of null values.</summary>
        public const string NullValue = "(null)";

        private readonly ITable table;
        private readonly IDatabaseConnectionService svcDB;
        private IList<IColumn> columns;
        private IColumn selectedColumn;
        private IList<TableGraphBar> bars;
        private string status;

        public TableGraphPresenter(ITableGraphView view, IEntity table, IDatabaseConnectionService svcDB)
        {
            this.table = table as ITable;
            this.svcDB = svcDB;
            View = view;
            view.Model = this;
        }

        public object Header
        {
            get { return "Graph"; }
        }

        public object View { get; private set; }

        public bool IsLoaded { get; private set; }

        /// <summary>The fields that can be charted.</summary>
        public IList<IColumn> Columns
        {
            get { return columns; }
            private set { columns = value; OnPropertyChanged("Columns"); }
        }

        /// <summary>The charted field; choosing one reads its values and draws the bars.</summary>
        public IColumn SelectedColumn
        {
            get { return selectedColumn; }
            set
            {
                if (selectedColumn == value)
                    return;
                selectedColumn = value;
                OnPropertyChanged("SelectedColumn");
                Refresh();
            }
        }

        public IList<TableGraphBar> Bars
        {
            get { return bars; }
            private set { bars = value; OnPropertyChanged("Bars"); }
        }

        public string Status
        {
            get { return status; }
            private set { status = value; OnPropertyChanged("Status"); }
        }

        /// <summary>Reads the table's fields (when not read yet) and charts the first.</summary>
        public void Load()
        {
            IsLoaded = true;
            try
            {
                if (table.Columns == null)
                    svcDB.getTableService().GetColumns(table);
                Columns = table.Columns;
                if (Columns != null && Columns.Count > 0)
                    SelectedColumn = Columns[0];
            }
            catch (Exception ex)
            {
                log.Error("Reading the fields of " + table.Name, ex);
                Status = ex.Message;
            }
        }

        private void Refresh()
        {
            Bars = null;
            if (selectedColumn == null)
                return;
            try
            {
                using (var fetcher = new DataSampleFetcher(table, svcDB, TableDataPresenter.MaxRows, 1, false, selectedColumn, true))
                {
                    fetcher.Start();
                    if (!fetcher.SampleDataFetched)
                    {
                        Status = "The data of " + table.Name + " could not be read.";
                        return;
                    }
                    var groups = fetcher[selectedColumn]
                        .GroupBy(v => v == null || v is DBNull ? NullValue : v.ToString())
                        .Select(g => new TableGraphBar { Value = g.Key, Count = g.Count() })
                        .OrderByDescending(b => b.Count).ThenBy(b => b.Value, StringComparer.CurrentCulture)
                        .ToList();
                    int max = groups.Count == 0 ? 0 : groups[0].Count;
                    foreach (TableGraphBar bar in groups)
                        bar.Share = (double)bar.Count / max;
                    Bars = groups;
                    Status = groups.Count + " values of " + selectedColumn.Name + " in " + groups.Sum(b => b.Count) + " rows.";
                }
            }
            catch (Exception ex)
            {
                log.Error("Reading the values of " + selectedColumn.Name, ex);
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
