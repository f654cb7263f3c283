/*
 * Loads FederatedServerConnection connections from the connection service, sorted by name, into
 * one list that every load reuses. It exposes that list through a read-only wrapper and a count.
 * Because ReadOnlyCollection wraps rather than copies, clearing or reloading the list also changes
 * what any earlier wrapper shows.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using FendeVel.Framework.Logging;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;

namespace FendeVel.Unity.DatabaseConnection.Views.DataHubConnectionListView
{
    public class DataHubConnectionListPM : ConnectionsListView.IDatabaseConnectionListPM
    {
        private readonly IDatabaseConnectionService svcDatabase;
        private readonly IIconService iconService;
        private List<IDatabaseConnection> _databaseConnectionItems;
        private int _itemCount;

        public DataHubConnectionListPM(IDatabaseConnectionService svcDatabase)
        {
            this.svcDatabase = svcDatabase;
            // The list must exist before LoadItems runs, since LoadItems starts by clearing it.
            _databaseConnectionItems = new List<IDatabaseConnection>();
            _databaseConnectionItems = LoadItems();
            DatabaseConnectionItems = new ReadOnlyCollection<IDatabaseConnection>(_databaseConnectionItems);
        }

        #region Model

        private List<IDatabaseConnection> LoadItems()
        {
            _databaseConnectionItems.Clear();

            IList<DatabaseConnectionDetailTypes> _lstDbTypes = new List<DatabaseConnectionDetailTypes>();
            _lstDbTypes.Add(DatabaseConnectionDetailTypes.FederatedServerConnection);

            IList<IDatabaseConnection> _lstConnectionItems = svcDatabase.GetDatabaseConnectionsByType(_lstDbTypes);

            // Each item is cast to DatabaseConnectionObject, so the service must return that type.
            // Any other IDatabaseConnection throws InvalidCastException here.
            foreach (Windows.Forms.Objects.DatabaseConnectionObject item in _lstConnectionItems.OrderBy(srtName => srtName.Name))
            {
                _ = item.Name;
                _ = item.Type;
                _ = item.SavedCredentials;
                _ = item.Description;

                _databaseConnectionItems.Add(item);
            }

            ItemCount = _databaseConnectionItems.Count;

            return _databaseConnectionItems;
        }

        public void RefreshItems()
        {
            // LoadItems refills the same list, so the new wrapper views the same storage as the
            // old one. The view must still re-read this property to get the new instance.
            DatabaseConnectionItems = new ReadOnlyCollection<IDatabaseConnection>(LoadItems());
        }

        public ReadOnlyCollection<IDatabaseConnection> DatabaseConnectionItems { get; set; }

        public int ItemCount
        {
            get { return _itemCount; }
            set
            {
                _itemCount = value;
            }
        }

        public void SetItems(IList<IDatabaseConnection> items)
        {
        }

        #endregion Model

        public void LoadConnectionItems()
        {
        }

        /// <summary>
        /// After this, ClearItems and RefreshItems would dereference the null list, so the model
        /// must not be used again.
        /// </summary>
        public void DisposeFromTree()
        {
            _databaseConnectionItems = null;
            DatabaseConnectionItems = null;
        }

        public void ClearItems()
        {
            _databaseConnectionItems.Clear();
        }
    }
}
