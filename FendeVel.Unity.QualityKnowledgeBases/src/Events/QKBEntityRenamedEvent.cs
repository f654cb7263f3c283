using Microsoft.Practices.Composite.Presentation.Events;
using FendeVel.Unity.QualityKnowledgeBases.Objects;

namespace FendeVel.Unity.QualityKnowledgeBases.Events
{
    /// <summary>
    /// Entity Name changed event args.
    /// </summary>
    public class RenamedEventArgs
    {
        /// <summary>
        /// Entity.
        /// </summary>
        public IQKBEntity Entity { get; private set; }

        /// <summary>
        /// New name.
        /// </summary>
        public string NewName { get; private set; }

        /// <summary>
        /// Carries the entity and the name it takes; subscribers should read the new name from
        /// here.
        /// </summary>
        public RenamedEventArgs(IQKBEntity entity, string newName)
        {
            Entity = entity;
            NewName = newName;
        }
    }

    /// <summary>
    /// Qkb Entity rename event
    /// </summary>
    public class QKBEntityRenamedEvent : CompositePresentationEvent<RenamedEventArgs>
    {
    }
}
