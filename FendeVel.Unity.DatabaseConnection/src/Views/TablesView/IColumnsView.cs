/*
 * A selectable column list view: it takes the columns, menu items, a button and a report view,
 * selects a column by name, and exposes a ColumnVisibility value and its model.
 */
using System.Windows.Controls;
using FendeVel.Unity.Common;

namespace FendeVel.Unity.DatabaseConnection.Views.TablesView
{
    public interface IColumnsView : ISelectionProvider
    {
        object Columns { set; }
        void SelectColumn(string columnName);
        MenuItem CollActionMenu { set; }
        MenuItem CollContextMenu { set; }
        object CollButton { set; }
        ColumnVisibility ColumnViz { get; }
        object ReportView { set; }

        object Model { get; set; }
    }
}
