using System.Windows;
using System.Windows.Controls;

namespace FendeVel.Unity.DatabaseConnection.Views.ShowTableView
{
    /// <summary>
    /// Interaction logic for TableGraphView.xaml
    /// </summary>
    public partial class TableGraphView : UserControl, ITableGraphView
    {
        public TableGraphView()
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
            // The fields and the first chart are read the first time the tab is shown.
            var presenter = Model as TableGraphPresenter;
            if (IsVisible && presenter != null && !presenter.IsLoaded)
            {
                using (new FendeVel.Unity.Common.Miscellaneous.WaitCursor())
                    presenter.Load();
            }
        }
    }
}
