using System.Collections.Generic;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Repository;

namespace FendeVel.Unity.Common.Services
{
    /// <summary>The repositories the studio has open.</summary>
    public interface IRepositoryService
    {
        IList<IRepository> Repositories { get; }

        /// <summary>The stored object an entity stands for; null when there is none.</summary>
        IRepositoryObject GetRepositoryObject(IRepositoryEntity entity);
    }
}
