/*
 * Aggregator event whose payload is an EnumLocaleFilters value; the options presenter publishes it
 * when the locale filter level changes.
 */
using FendeVel.Unity.CustomizeEditors.Objects;
using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.CustomizeEditors.Events
{
    public class LibFileLocaleFilterChangedEvent : CompositePresentationEvent<EnumLocaleFilters>
    {
        public LibFileLocaleFilterChangedEvent() : base()
        {
        }
    }
}
