using System;
using System.ComponentModel;
using System.Reflection;
using FendeVel.Framework.Logging;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.DatabaseConnection.Views.DataSample;

namespace FendeVel.Unity.DatabaseConnection.Views.ShowTableView
{
    /// <summary>
    /// What the data and graph tabs of an open table share: the table, the view, a status line, and a load that
    /// reads the table's fields first. Nothing is read until the view is first shown.
    /// </summary>
    public abstract class TableTabPresenter : INotifyPropertyChanged
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);

        /// <summary>How many rows a tab reads.</summary>
        public const int MaxRows = 100;

        protected readonly ITable table;
        protected readonly IDatabaseConnectionService svcDB;
        private string status;

        protected TableTabPresenter(object view, IEntity table, IDatabaseConnectionService svcDB)
        {
            this.table = table as ITable;
            this.svcDB = svcDB;
            View = view;
        }

        public object View { get; private set; }

        public bool IsLoaded { get; private set; }

        /// <summary>What was read, or why nothing could be read.</summary>
        public string Status
        {
            get { return status; }
            protected set { status = value; OnPropertyChanged("Status"); }
        }

        /// <summary>Reads the table's fields (when not read yet), then what the tab shows.</summary>
        public void Load()
        {
            IsLoaded = true;
            Try(() =>
            {
                if (table.Columns == null)
                    svcDB.getTableService().GetColumns(table);
                OnLoad();
            });
        }

        protected abstract void OnLoad();

        /// <summary>Reads the first <see cref="MaxRows"/> rows of the table (of the one field, or of all when null) and hands them to <paramref name="read"/>.</summary>
        protected void Read(IColumn column, Action<DataSampleFetcher> read)
        {
            Try(() =>
            {
                using (var fetcher = new DataSampleFetcher(table, svcDB, MaxRows, 1, false, column, true))
                {
                    fetcher.Start();
                    if (fetcher.SampleDataFetched)
                        read(fetcher);
                    else
                        Status = "The data of " + table.Name + " could not be read.";
                }
            });
        }

        private void Try(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                log.Error("Reading " + table.Name, ex);
                Status = ex.Message;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}
