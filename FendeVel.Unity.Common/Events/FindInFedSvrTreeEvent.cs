using Microsoft.Practices.Composite.Presentation.Events;
using FendeVel.Unity.Repository;

namespace FendeVel.Unity.Common.Events
{
    /// <summary>Selects the object with this data URI in the federation server tree.</summary>
    public class FindInFedSvrTreeEvent : CompositePresentationEvent<IDataURI>
    {
    }
}
