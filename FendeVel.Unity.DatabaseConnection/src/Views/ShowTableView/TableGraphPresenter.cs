using System;
using System.Collections.Generic;
using System.Linq;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;

namespace FendeVel.Unity.DatabaseConnection.Views.ShowTableView
{
    /// <summary>
    /// The graph tab of an open table: for the chosen field, a bar per value over the table's first rows
    /// (the rows the data tab shows), the most frequent first.
    /// </summary>
    public class TableGraphPresenter : TableTabPresenter, ITableGraphPresenter
    {
        /// <summary>The text of a bar of null values.</summary>
        public const string NullValue = "(null)";

        private IList<IColumn> columns;
        private IColumn selectedColumn;
        private IList<TableGraphBar> bars;

        public TableGraphPresenter(ITableGraphView view, IEntity table, IDatabaseConnectionService svcDB)
            : base(view, table, svcDB)
        {
            view.Model = this;
        }

        public object Header
        {
            get { return "Graph"; }
        }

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

        /// <summary>Charts the first field.</summary>
        protected override void OnLoad()
        {
            Columns = table.Columns;
            if (Columns != null && Columns.Count > 0)
                SelectedColumn = Columns[0];
        }

        private void Refresh()
        {
            Bars = null;
            if (selectedColumn == null)
                return;
            Read(selectedColumn, fetcher =>
            {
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
            });
        }
    }
}
