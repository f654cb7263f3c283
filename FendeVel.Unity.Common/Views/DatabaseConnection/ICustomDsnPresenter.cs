namespace FendeVel.Unity.Common.Views.DatabaseConnection
{
    /// <summary>The dialog of a custom DSN.</summary>
    public interface ICustomDsnPresenter : IConnectionDsnPresenter
    {
        void Dispose();
    }
}
