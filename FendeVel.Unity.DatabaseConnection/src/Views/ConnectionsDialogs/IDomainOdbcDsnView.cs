/*
 * Adds to the connection dialog a visibility switch driven by a file-override flag.
 */
using FendeVel.Unity.Common.Views.DatabaseConnection;

namespace FendeVel.Unity.DatabaseConnection.Views.ConnectionsDialogs
{
    public interface IDomainOdbcDsnView : IConnectionView
    {
        void SetVisibility(bool isFileOverride);
    }
}
