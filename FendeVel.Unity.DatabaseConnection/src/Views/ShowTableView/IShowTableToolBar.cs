/*
 * The show-table toolbar holds its model as a plain object.
 */
namespace FendeVel.Unity.DatabaseConnection.Views.ShowTableView
{
    public interface IShowTableToolBar
    {
        object Model { get; set; }
    }
}
