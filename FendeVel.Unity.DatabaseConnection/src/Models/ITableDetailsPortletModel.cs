/*
 * Exposes one table's details for display, with column count, row count and last-modified as
 * strings, a flag for whether to show the row count, the database service in use, and Refresh.
 */
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;

namespace FendeVel.Unity.DatabaseConnection.Models
{
    public interface ITableDetailsPortletModel
    {
        IDatabaseConnectionService DatabaseService { get; set; }
        ITable Table { get; set; }
        string ColumnCount { get; set; }
        string RowCount { get; }
        bool ShowRowCount { get; }
        string LastModified { get; }
        void Refresh();
    }
}
