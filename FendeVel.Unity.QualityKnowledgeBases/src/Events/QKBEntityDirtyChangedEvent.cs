using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.QualityKnowledgeBases.Events
{
    /// <summary>
    /// Entity DIRTY changed event args
    /// </summary>
    public class EntityDirtyChangedEventArgs
    {
        /// <summary>
        /// Dirty source.
        /// </summary>
        public QKBDirtySource Source { get; private set; }
        /// <summary>
        /// Is dirty
        /// </summary>
        public bool IsDirty { get; private set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="isDirty"></param>
        public EntityDirtyChangedEventArgs(QKBDirtySource source, bool isDirty)
        {
            // The source says where the dirty state changed; IsDirty gives the new state, not a
            // toggle.
            Source = source;
            IsDirty = isDirty;
        }
    }

    /// <summary>
    /// QKBEntity Dirty Changed Event
    /// </summary>
    public class QKBEntityDirtyChangedEvent : CompositePresentationEvent<EntityDirtyChangedEventArgs>
    {
    }
}
