/*
 * Holds a title, retry-button text and detail message for a database information list.
 */
namespace FendeVel.Unity.DatabaseConnection.Views.DBInformationListView
{
    public interface IDBInformationListPresenter
    {
        string Title { get; set; }
        string RetryButtonString { get; set; }
        string DetailMsg { get; set; }
    }
}
