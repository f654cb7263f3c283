/*
 * A save-credentials dialog takes its presenter, accepts a password, and can make the name
 * read-only.
 */
using FendeVel.Unity.Common.Views.DatabaseConnection;

namespace FendeVel.Unity.DatabaseConnection.Views.ConnectionsDialogs
{
    public interface ISaveCredentialsView
    {
        ISaveCredentialsPresenter Model { set; }
        void SetPassword(string pw);
        void SetNameReadOnly(bool isReadOnly);
    }
}
