using Microsoft.Practices.Composite.Presentation.Events;
using FendeVel.Unity.Repository;

namespace FendeVel.Unity.Common.Events
{
    /// <summary>Selects the object with this data URI in the data tree.</summary>
    public class FindInDataEvent : CompositePresentationEvent<IDataURI>
    {
    }
}
