using System.Windows.Controls;

namespace FendeVel.Unity.Common.Services
{
    /// <summary>
    /// Prints what a data grid shows.
    /// </summary>
    public interface IDataGridPrintService
    {
        /// <summary>Asks for a printer and prints the grid, scaled down to the page's width when fitToPage is set.</summary>
        void Print(DataGrid grid, bool fitToPage);
    }
}
