namespace FendeVel.Unity.DatabaseConnection.Views.ShowTableView
{
    /// <summary>
    /// The view of a table's data tab: a grid of the presenter's rows. It asks the presenter to load them the
    /// first time it is shown.
    /// </summary>
    public interface ITableDataView
    {
        object Model { get; set; }
    }
}
