using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.QualityKnowledgeBases.Events
{
    /// <summary>
    /// File name changed event args.
    /// </summary>
    public class FileRenamedEventArgs
    {
        /// <summary>
        /// Entity.
        /// </summary>
        public IQKBEntity Entity { get; private set; }

        /// <summary>
        /// New file path.
        /// </summary>
        public string NewPath { get; private set; }

        /// <summary>
        /// Carries the entity with the new path; the entity may still report its old path when the
        /// event arrives.
        /// </summary>
        public FileRenamedEventArgs(IQKBEntity entity, string newPath)
        {
            Entity = entity;
            NewPath = newPath;
        }
    }

    /// <summary>
    /// QKBEntity File Renamed Event
    /// </summary>
    public class QKBEntityFileRenamedEvent : CompositePresentationEvent<FileRenamedEventArgs>
    {
    }
}
