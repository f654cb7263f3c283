/*
 * Exposes three read-only lists of entities: all entities, file entities and folder entities.
 */
using System.Collections.Generic;

namespace FendeVel.Unity.Common.Objects
{
    public interface IJobInfoEntityListContainer
    {
        IList<IDMSEntity> Entities { get; }
        IList<IDMSEntity> FileEntities { get; }
        IList<IDMSEntity> FolderEntities { get; }
    }
}
