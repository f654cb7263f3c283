namespace FendeVel.Unity.DatabaseConnection.Views.ShowTableView
{
    /// <summary>
    /// Interaction logic for TableDataView.xaml
    /// </summary>
    public partial class TableDataView : TableTabView, ITableDataView
    {
        public TableDataView()
        {
            InitializeComponent();
        }
    }
}
