/*
 * Holds the same three strings as IDBInformationListPresenter: title, retry text and detail
 * message.
 */
namespace FendeVel.Unity.DatabaseConnection.Views.DBInformationListView
{
    public interface IDBInformationListView
    {
        string Title { get; set; }
        string RetryButtonString { get; set; }
        string DetailMsg { get; set; }
    }
}
