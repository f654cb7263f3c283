/*
 * The show-table menu holds its model as a plain object.
 */
namespace FendeVel.Unity.DatabaseConnection.Views.ShowTableView
{
    public interface IShowTableMenu
    {
        object Model { get; set; }
    }
}
