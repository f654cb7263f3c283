namespace FendeVel.Unity.DatabaseConnection.Views.ShowTableView
{
    /// <summary>
    /// Interaction logic for TableGraphView.xaml
    /// </summary>
    public partial class TableGraphView : TableTabView, ITableGraphView
    {
        public TableGraphView()
        {
            InitializeComponent();
        }
    }
}
