/*
 * Finds repositories by listing the directories of one folder each time Repositories is read.
 * Nothing is cached, and every read makes new repository objects. GetRepositoryObject matches an
 * entity's repository name to one of those directories, ignoring case. It then maps the entity's
 * slash-separated path to a file-system path below that repository's root.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Repository;

namespace FendeVel.Unity.Common.Services
{
    /// <summary>
    /// The open repositories: each directory under the repositories folder is a repository of its
    /// name. The folder is the user's application-data folder/FendeVel/Repositories unless one is
    /// given.
    /// </summary>
    public class RepositoryService : IRepositoryService
    {
        public RepositoryService()
            : this(System.IO.Path.Combine(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "FendeVel"), "Repositories"))
        {
        }

        public RepositoryService(string repositoriesFolder)
        {
            RepositoriesFolder = repositoriesFolder;
        }

        public string RepositoriesFolder { get; private set; }

        public IList<IRepository> Repositories
        {
            get
            {
                // A missing folder gives an empty list rather than an error.
                if (!Directory.Exists(RepositoriesFolder))
                    return new List<IRepository>();
                // Sorted by full path with the default string comparison; each repository is named
                // by the last part of its directory path.
                return Directory.GetDirectories(RepositoriesFolder).OrderBy(d => d)
                    .Select(d => (IRepository)new FileSystemRepository(System.IO.Path.GetFileName(d), d))
                    .ToList();
            }
        }

        public FileSystemRepository GetRepository(string name)
        {
            // Lists the folder again on every call and returns the first name match ignoring case,
            // or null.
            return Repositories.OfType<FileSystemRepository>().FirstOrDefault(r => string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public IRepositoryObject GetRepositoryObject(IRepositoryEntity entity)
        {
            // Only a RepositoryEntity carries the PathURL used below; any other entity gives null.
            RepositoryEntity repositoryEntity = entity as RepositoryEntity;
            if (repositoryEntity == null)
                return null;
            FileSystemRepository repository = GetRepository(repositoryEntity.PathURL.RepositoryName);
            if (repository == null)
                return null;
            return new FileSystemRepositoryObject(entity.Name, entity.Path, GetFilesystemPath(repository, entity.Path));
        }

        /// <summary>
        /// Splits on '/' and drops empty parts: root R with "/Tables//Customers/" gives R, Tables,
        /// Customers joined; a null or empty path gives the root itself.
        /// </summary>
        internal static string GetFilesystemPath(FileSystemRepository repository, string path)
        {
            string result = repository.RootFolder;
            foreach (string part in (path ?? string.Empty).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                result = System.IO.Path.Combine(result, part);
            return result;
        }
    }
}
