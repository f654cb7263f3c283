using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.QualityKnowledgeBases.Events
{
	/// <summary>
	/// Two types of lock: individual lock and combination lock 
	/// </summary>
    public class QKBLockChangedEvent : CompositePresentationEvent<IDMSQKB>
    {
    }
}
