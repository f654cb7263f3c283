using FendeVel.Unity.Common.Views;

namespace FendeVel.Unity.DatabaseConnection.Views
{
    /// <summary>The graph tab of an open table.</summary>
    public interface ITableGraphPresenter : IEntityDetailsTabPresenter
    {
    }
}
