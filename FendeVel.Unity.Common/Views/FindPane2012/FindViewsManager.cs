/*
 * Resolves a find pane presenter from the container for each grid and points it at that grid
 * through a DataGridSearchableAdapter.
 */
using System.Windows.Controls;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.Common.Views.FindPane2012
{
    /// <summary>
    /// Makes find panes for grids from the container's find pane registrations.
    /// </summary>
    public class FindViewsManager : IFindViewsManager
    {
        private readonly IUnityContainer container;

        public FindViewsManager(IUnityContainer container)
        {
            this.container = container;
        }

        public IFindPanePresenter BuildForDataGrid(DataGrid grid)
        {
            // Whichever type the container maps IExtendableFindPanePresenter to is used.
            IExtendableFindPanePresenter presenter = container.Resolve<IExtendableFindPanePresenter>();
            presenter.Searchable = new DataGridSearchableAdapter(grid);
            return presenter;
        }
    }
}
