namespace FendeVel.Unity.DatabaseConnection.Views.ConnectionsDialogs
{
    /// <summary>The view of the custom DSN dialog.</summary>
    public interface ICustomDsnView : IConnectionView
    {
    }
}
