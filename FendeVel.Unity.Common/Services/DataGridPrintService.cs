/*
 * Prints a data grid through the system print dialog, shrinking it for the print job to fit the
 * printable width when asked.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;

namespace FendeVel.Unity.Common.Services
{
    /// <summary>
    /// Prints what a data grid shows through the system's print dialog.
    /// </summary>
    public class DataGridPrintService : IDataGridPrintService
    {
        public void Print(DataGrid grid, bool fitToPage)
        {
            var dialog = new PrintDialog();
            if (dialog.ShowDialog() != true)
            {
                return;
            }
            // The grid's own transform is saved so the finally block restores it even if printing
            // throws.
            Transform previous = grid.LayoutTransform;
            try
            {
                if (fitToPage && grid.ActualWidth > dialog.PrintableAreaWidth)
                {
                    // The scale is uniform, so proportions are kept: a 1600-wide grid on an
                    // 800-wide printable area prints at 0.5.
                    double scale = dialog.PrintableAreaWidth / grid.ActualWidth;
                    grid.LayoutTransform = new ScaleTransform(scale, scale);
                    grid.UpdateLayout();
                }
                dialog.PrintVisual(grid, "Table");
            }
            finally
            {
                grid.LayoutTransform = previous;
            }
        }
    }
}
