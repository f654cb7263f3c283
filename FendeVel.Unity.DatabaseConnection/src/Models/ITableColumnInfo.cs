/*
 * Describes one table column with its name, data type, index and key flags, and left and right WPF
 * points; INodePM holds a list of these per table.
 */
using System.Windows;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.DatabaseConnection.Models
{
    public interface ITableColumnInfo
    {
        string ColumnName { get; set; }
        DataType ColumnType { get; set; }
        bool Indexed { get; set; }
        bool PrimaryKey { get; set; }
        bool ForeignKey { get; set; }
        Point LeftConnectPoint { get; set; }
        Point RightConnectPoint { get; set; }
    }
}
