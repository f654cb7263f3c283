/*
 * Presentation model behind the connection lists: it holds the connections as a read-only
 * collection together with an item count, and offers methods to set, refresh and clear the items
 * and to dispose them from a tree.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.DatabaseConnection.Views.ConnectionsListView
{
    public interface IDatabaseConnectionListPM
    {
        void RefreshItems();
        ReadOnlyCollection<IDatabaseConnection> DatabaseConnectionItems { get; set; }
        void SetItems(IList<IDatabaseConnection> items);
        int ItemCount { get; set; }
        void DisposeFromTree();
        void ClearItems();
    }
}
