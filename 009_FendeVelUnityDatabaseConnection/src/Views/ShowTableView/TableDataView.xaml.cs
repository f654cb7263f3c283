using System.Windows;
using System.Windows.Controls;

namespace FendeVel.Unity.DatabaseConnection.Views.ShowTableView
{
    /// <summary>
    /// Interaction logic for TableDataView.xaml
    /// </summary>
    public partial class TableDataView : UserControl, ITableDataView
    {
        public TableDataView()
        {
            InitializeComponent();
        }

        public object Model
        {
            get { return DataContext; }
            set { DataContext = value; }
        }

        private void View_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The rows are read the first time the tab is shown.
            var presenter = Model as TableDataPresenter;
            if (IsVisible && presenter != null && !presenter.IsLoaded)
            {
                using (new FendeVel.Unity.Common.Miscellaneous.WaitCursor())
                    presenter.Load();
            }
        }
    }
}
