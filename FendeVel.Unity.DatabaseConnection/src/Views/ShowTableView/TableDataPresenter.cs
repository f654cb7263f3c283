using System.Data;
using System.Linq;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;

namespace FendeVel.Unity.DatabaseConnection.Views.ShowTableView
{
    /// <summary>
    /// The data tab of an open table: the first rows of the table, every field a column, read through the same
    /// fetcher as the data sample (nulls kept).
    /// </summary>
    public class TableDataPresenter : TableTabPresenter, ITableDataPresenter
    {
        private DataTable rows;

        public TableDataPresenter(ITableDataView view, IEntity table, IDatabaseConnectionService svcDB)
            : base(view, table, svcDB)
        {
            view.Model = this;
        }

        public object Header
        {
            get { return "Data"; }
        }

        /// <summary>The rows read, one column per field; null before the first load.</summary>
        public DataTable Rows
        {
            get { return rows; }
            private set { rows = value; OnPropertyChanged("Rows"); }
        }

        /// <summary>Reads the table's first <see cref="TableTabPresenter.MaxRows"/> rows.</summary>
        protected override void OnLoad()
        {
            Read(null, fetcher =>
            {
                var data = new DataTable(table.Name);
                foreach (IColumn column in table.Columns)
                    data.Columns.Add(column.Name, typeof(object));
                var values = table.Columns.Select(col => fetcher[col]).ToList();
                int count = values.Count == 0 ? 0 : values[0].Count;
                for (int r = 0; r < count; r++)
                {
                    DataRow row = data.NewRow();
                    for (int c = 0; c < values.Count; c++)
                        row[c] = values[c][r];
                    data.Rows.Add(row);
                }
                Rows = data;
                Status = fetcher.HasMoreData
                    ? "The first " + count + " rows are shown."
                    : count + " rows.";
            });
        }
    }
}
