namespace FendeVel.Unity.Common.Views.DatabaseConnection
{
    /// <summary>The dialog of a domain ODBC DSN.</summary>
    public interface IDomainOdbcDsnPresenter : ICustomDsnPresenter
    {
    }
}
