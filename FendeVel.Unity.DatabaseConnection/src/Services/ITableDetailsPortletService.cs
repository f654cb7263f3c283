/*
 * Fetches details for one table, located by connection string, catalog, schema and table name;
 * RefreshTableDetails returns a success flag, and RowCount exposes an integer count.
 */
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;

namespace FendeVel.Unity.DatabaseConnection.Services
{
    public interface ITableDetailsPortletService
    {
        int RowCount { get; }
        bool RefreshTableDetails(string connectString, string catalogName, string schemaName, string tableName, bool isNeedCatalog);
    }
}
