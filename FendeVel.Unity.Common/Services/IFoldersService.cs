using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Repository;

namespace FendeVel.Unity.Common.Services
{
    /// <summary>The folders of the open repositories and what is in them.</summary>
    public interface IFoldersService : INavigationService<IRepositoryEntity>
    {
        /// <summary>The root folder of a repository; null when no repository has the name.</summary>
        IRepositoryEntity GetRootFolder(string repositoryName);

        /// <summary>The folder or object at an address; null when there is none.</summary>
        IRepositoryEntity GetEntityByPathURL(PathURL path);
    }
}
