using FendeVel.Unity.Common.Views;

namespace FendeVel.Unity.DatabaseConnection.Views
{
    /// <summary>The data tab of an open table.</summary>
    public interface ITableDataPresenter : IEntityDetailsTabPresenter
    {
    }
}
