using System.Windows.Controls;

namespace FendeVel.Unity.Common.Views.FindPane2012
{
    /// <summary>
    /// Makes find panes for grids.
    /// </summary>
    public interface IFindViewsManager
    {
        IFindPanePresenter BuildForDataGrid(DataGrid grid);
    }
}
