using FendeVel.Unity.Common.View;

namespace FendeVel.Unity.Common.Views.DatabaseConnection
{
    /// <summary>The list of all data connections, shown in the details area.</summary>
    public interface IDatabaseConnectionListPresenter : IViewPresenter
    {
    }
}
