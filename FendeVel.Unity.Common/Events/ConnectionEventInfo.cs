using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Views.DatabaseConnection;
using FendeVel.Unity.Repository;

namespace FendeVel.Unity.Common.Events
{
    /// <summary>A connection that was added, renamed, changed or deleted: its new and old data URIs and the connection.</summary>
    public class ConnectionEventInfo : IConnectionEventInfo
    {
        public ConnectionEventInfo(IDataURI newPathURI, IDataURI oldPathURI, IEntity entity)
        {
            NewPathURI = newPathURI;
            OldPathURI = oldPathURI;
            Entity = entity;
        }

        public IDataURI NewPathURI { get; set; }
        public IDataURI OldPathURI { get; set; }
        public IEntity Entity { get; set; }
    }
}
