using System.Collections.Generic;
using FendeVel.Unity.Repository;

namespace FendeVel.Unity.Common.Services
{
    /// <summary>The repositories the studio has open.</summary>
    public interface IRepositoryService
    {
        IList<IRepository> Repositories { get; }
    }
}
