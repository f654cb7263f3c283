/*
 * Code-behind for the table view: it attaches the region manager to itself, maps Model to
 * DataContext, and exposes the tab control's selected item so the presenter can switch tabs.
 */
using Microsoft.Practices.Composite.Presentation.Regions;
using Microsoft.Practices.Composite.Regions;
using System.Windows;
using System.Windows.Controls;
using FendeVel.Unity.Common.Visuals;

namespace FendeVel.Unity.DatabaseConnection.Views.ShowTableView
{
    /// <summary>
    /// Interaction logic for ShowTableView.xaml
    /// </summary>
    public partial class ShowTableView : UserControl, IShowTableView
    {
        #region Constructors (1)

        public ShowTableView(IRegionManager mgrRegions)
        {
            InitializeComponent();

            // Attaching the region manager lets the regions declared in this view's XAML register
            // with it.
            RegionManager.SetRegionManager(this, mgrRegions);
        }

        #endregion Constructors

        #region Properties (2)

        public object Model
        {
            get
            {
                return this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }

        /// <summary>
        /// Gets or sets the selected tab by its item object; ShowTablePresenter sets it to the
        /// columns presenter.
        /// </summary>
        public object SelectedItem
        {
            get
            {
                return Tabs.SelectedItem;
            }
            set
            {
                Tabs.SelectedItem = value;
            }
        }

        #endregion Properties

        private void View_Loaded(object sender, RoutedEventArgs e)
        {
            // Gives the tab control keyboard focus once the view has loaded.
            Tabs.Focus();
        }
    }
}
