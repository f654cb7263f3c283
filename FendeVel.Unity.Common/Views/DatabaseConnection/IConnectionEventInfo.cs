using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Repository;

namespace FendeVel.Unity.Common.Views.DatabaseConnection
{
    /// <summary>A connection that was added, renamed, changed or deleted: its new and old data URIs and the connection.</summary>
    public interface IConnectionEventInfo
    {
        IDataURI NewPathURI { get; set; }
        IDataURI OldPathURI { get; set; }
        IEntity Entity { get; set; }
    }
}
