/*
 * Callers fill the dialog through one Set method, then call Show. The Dms variants work on a
 * management server through its entity and service, the Fed variants add expandFedDsn, and the Set
 * methods taking an existing name return a bool, as Show does.
 */
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;

namespace FendeVel.Unity.Common.Views.DatabaseConnection
{
    /// <summary>A dialog that creates or edits a DSN, on this machine or on a management server.</summary>
    public interface IConnectionDsnPresenter
    {
        /// <summary>
        /// Empty-form variant for a DSN on this machine.
        /// </summary>
        void SetNewConnection();
        bool SetConnection(string dsName, string filename, bool isFileOverride, string description, string connInfo, string domain);
        bool SetFedConnection(string dsName, string filename, bool isFileOverride, string description, string connInfo, string domain, bool expandFedDsn);
        void SetNewDmsConnection(IISEntity server, IManagementServersService service);
        bool SetDmsConnection(string name, string fileName, string description, string connInfo, string domain, IISEntity server, IDMSConnectionEntity entity, IManagementServersService service);
        bool SetFedDmsConnection(string name, string fileName, string description, string connInfo, string domain, IISEntity server, IDMSConnectionEntity entity, IManagementServersService service, bool expandFedDsn);
        bool Show();
    }
}
