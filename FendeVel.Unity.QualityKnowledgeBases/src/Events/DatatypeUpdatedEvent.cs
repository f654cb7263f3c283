using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.QualityKnowledgeBases.Events
{
    /// <summary>
    /// Data Types on the Locale object updated.
    /// </summary>
    public class DataTypeUpdatedEvent : CompositePresentationEvent<IQKBLocale>
    {
    }
}
