/*
 * Loads a management server's ODBC DSNs, then shows the dialog; both steps return a bool.
 */
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
namespace FendeVel.Unity.Common.Views.DatabaseConnection
{
    public interface IManageOdbcCredentialsPresenter
    {
        bool LoadOdbcDsnConnections(IISEntity serverPM, IManagementServersService managementServerSvc);

        bool Show();
    }
}
