namespace FendeVel.Unity.Common.Views.DatabaseConnection
{
    /// <summary>The dialog of a localized DSN made from a federation server's DSN.</summary>
    public interface ILocalFederatedDsnPresenter : IFederatedDsnPresenter
    {
        bool SetConnection(bool isLocalized, string dsName, string description, string connInfo, string domain);
    }
}
