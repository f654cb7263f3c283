/*
 * Extends the federated DSN view and redeclares its SetDMSConnection member.
 */
namespace FendeVel.Unity.DatabaseConnection.Views.ConnectionsDialogs
{    
    public interface ILocalFederatedDsnView : IFederatedDsnView
    {
        void SetDMSConnection(bool value);
    }
}
