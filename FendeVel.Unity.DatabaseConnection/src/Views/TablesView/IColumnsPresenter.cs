using FendeVel.Unity.Common.Views;

namespace FendeVel.Unity.DatabaseConnection.Views
{
    /// <summary>The columns tab of an open table.</summary>
    public interface IColumnsPresenter : IEntityDetailsTabPresenter
    {
    }
}
