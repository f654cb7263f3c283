using FendeVel.Unity.Common.Navigation;

namespace FendeVel.Unity.Common.Views.DatabaseConnection
{
    /// <summary>The root node of the data connections in the navigation tree.</summary>
    public interface IDatabasesRootPM : IDataItem
    {
    }
}
