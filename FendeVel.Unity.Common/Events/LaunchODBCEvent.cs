using Microsoft.Practices.Composite.Presentation.Events;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.Common.Events
{
    /// <summary>Opens the ODBC data source administrator.</summary>
    public class LaunchODBCEvent : CompositePresentationEvent<IEntity>
    {
    }
}
