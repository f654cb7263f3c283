using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;

namespace FendeVel.Unity.Common.Views.DatabaseConnection
{
    /// <summary>The dialog that saves a user and password for an ODBC DSN on a management server.</summary>
    public interface ISaveCredentialsPresenter
    {
        void SetConnection(IDMSEntity entity, IISEntity serverPM, IManagementServersService managementServerSvc);
        bool Show();
    }
}
