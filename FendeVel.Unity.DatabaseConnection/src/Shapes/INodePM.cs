/*
 * Describes a table as a diagram node: schema and table names, X and Y position, the underlying
 * ITable, and an observable list of column entries that each carry left and right points.
 */
using System.Collections.ObjectModel;
using System.Windows;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.DatabaseConnection.Models;

namespace FendeVel.Unity.DatabaseConnection.Shapes
{
    public interface INodePM : IDiagramShape
    {
        string SchemaName { get; set; }
        string TableName { get; set; }
        double PositionX { get; set; }
        double PositionY { get; set; }
        ObservableCollection<ITableColumnInfo> Columns { get; set; }
        ITable Table { get; set; }
    }
}
