namespace FendeVel.Unity.Common.Views
{
    /// <summary>The summary tab of an entity: the portlets registered for its type.</summary>
    public interface IEntitySummaryPresenter : IEntityDetailsTabPresenter
    {
    }
}
