namespace FendeVel.Unity.DatabaseConnection.Views.ShowTableView
{
    /// <summary>
    /// The view of a table's graph tab: a field to chart and a bar per value. It asks the presenter to load the
    /// fields the first time it is shown.
    /// </summary>
    public interface ITableGraphView
    {
        object Model { get; set; }
    }
}
