namespace FendeVel.Unity.Common.Views.DatabaseConnection
{
    /// <summary>The dialog of a federation server connection and the ways it keeps credentials.</summary>
    public interface IFederatedDsnPresenter : IConnectionDsnPresenter
    {
        string CREDENTIALSDOMAIN { get; }
        string CREDENTIALSNONE { get; }
        string CREDENTIALSMAINTAIN { get; }
        string CREDENTIALSFILE { get; }
    }
}
