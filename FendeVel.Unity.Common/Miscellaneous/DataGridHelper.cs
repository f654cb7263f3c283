using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows.Markup;

namespace FendeVel.Unity.Common.Miscellaneous
{
    /// <summary>
    /// Saves and restores the column order and widths of a data grid as text, one
    /// "index:displayIndex:width" entry a column, separated by ';'.
    /// </summary>
    public static class DataGridHelper
    {
        public static string SerializeLayout(DataGrid grid)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < grid.Columns.Count; i++)
            {
                if (sb.Length > 0) sb.Append(';');
                DataGridColumn column = grid.Columns[i];
                sb.Append(i.ToString(CultureInfo.InvariantCulture)).Append(':')
                  .Append(column.DisplayIndex.ToString(CultureInfo.InvariantCulture)).Append(':')
                  .Append(column.ActualWidth.ToString(CultureInfo.InvariantCulture));
            }
            return sb.ToString();
        }

        /// <summary>Applies a saved layout; entries that don't fit the grid's columns are ignored.</summary>
        public static void DeserializeLayout(DataGrid grid, string layout)
        {
            if (string.IsNullOrEmpty(layout))
                return;
            foreach (string entry in layout.Split(';'))
            {
                string[] parts = entry.Split(':');
                int index, displayIndex;
                double width;
                if (parts.Length != 3
                    || !int.TryParse(parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out index)
                    || !int.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out displayIndex)
                    || !double.TryParse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out width)
                    || index < 0 || index >= grid.Columns.Count || displayIndex < 0 || displayIndex >= grid.Columns.Count)
                    continue;
                grid.Columns[index].DisplayIndex = displayIndex;
                if (width > 0)
                    grid.Columns[index].Width = new DataGridLength(width);
            }
        }

        /// <summary>Shows dates and numbers in the grid in the system's culture.</summary>
        public static void ApplySystemCulture(DataGrid grid)
        {
            grid.Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
        }
        /// <summary>The cell at a row and column of the grid, brought into view first; null when there is none.</summary>
        public static DataGridCell GetCell(this DataGrid grid, int rowIndex, int columnIndex)
        {
            if (rowIndex < 0 || rowIndex >= grid.Items.Count || columnIndex < 0 || columnIndex >= grid.Columns.Count) return null;
            var row = grid.ItemContainerGenerator.ContainerFromIndex(rowIndex) as DataGridRow;
            if (row == null)
            {
                grid.ScrollIntoView(grid.Items[rowIndex]);
                grid.UpdateLayout();
                row = grid.ItemContainerGenerator.ContainerFromIndex(rowIndex) as DataGridRow;
            }
            if (row == null) return null;
            var content = grid.Columns[columnIndex].GetCellContent(row);
            return content == null ? null : content.Parent as DataGridCell;
        }
    }
}
