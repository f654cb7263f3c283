/*
 * Browses the repositories of a RepositoryService as a tree of folders and objects backed by the
 * file system. Each entity is built from a PathURL of repository name, path and type.
 * GetEntityByPathURL checks on disk whether a path is a directory or a file, and GetChildren and
 * GetParent walk down and up through that same mapping. Lookups return null or an empty list when
 * the repository or path is missing.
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
    /// Folders and objects of the repositories of a RepositoryService: a directory is a folder, a
    /// file an object named by its file name without extension and typed by its extension.
    /// </summary>
    public class FoldersService : IFoldersService
    {
        public const string FolderType = "Folder";
        public const string FileType = "File";

        private readonly RepositoryService _repositories;

        public FoldersService(IRepositoryService repositories)
        {
            // Only a RepositoryService is usable; any other implementation leaves this null, and
            // every lookup then finds no repository.
            _repositories = repositories as RepositoryService;
        }

        public IRepositoryEntity GetRootFolder(string repositoryName)
        {
            FileSystemRepository repository = Repository(repositoryName);
            // The root folder has an empty path and is named after the repository itself.
            return repository == null ? null : new RepositoryEntity(PathURL.GetPathURL(repository.Name, string.Empty, FolderType), repository.Name);
        }

        public IRepositoryEntity GetEntityByPathURL(PathURL path)
        {
            if (path == null)
                return null;
            FileSystemRepository repository = Repository(path.RepositoryName);
            if (repository == null)
                return null;
            // The disk decides the kind: a directory becomes a folder, a file becomes an object,
            // and a path that is neither yields null.
            string fsPath = RepositoryService.GetFilesystemPath(repository, path.Path);
            if (Directory.Exists(fsPath))
                return Folder(repository, path.Path);
            if (File.Exists(fsPath))
                return Object(repository, path.Path);
            return null;
        }

        public IList<IRepositoryEntity> GetChildren(IRepositoryEntity parent)
        {
            RepositoryEntity folder = parent as RepositoryEntity;
            List<IRepositoryEntity> children = new List<IRepositoryEntity>();
            // Objects and items that are not RepositoryEntity have no children, so an empty list
            // comes back rather than null.
            if (folder == null || folder.Type != FolderType)
                return children;
            FileSystemRepository repository = Repository(folder.PathURL.RepositoryName);
            if (repository == null)
                return children;
            string fsPath = RepositoryService.GetFilesystemPath(repository, folder.Path);
            if (!Directory.Exists(fsPath))
                return children;
            // Subfolders come before files, each group sorted by path, and child paths are joined
            // with forward slashes.
            foreach (string dir in Directory.GetDirectories(fsPath).OrderBy(d => d))
                children.Add(Folder(repository, Combine(folder.Path, Path.GetFileName(dir))));
            foreach (string file in Directory.GetFiles(fsPath).OrderBy(f => f))
                children.Add(Object(repository, Combine(folder.Path, Path.GetFileName(file))));
            return children;
        }

        public bool AllowsChildren(IRepositoryEntity item)
        {
            return item != null && item.Type == FolderType;
        }

        public IRepositoryEntity GetParent(IRepositoryEntity item)
        {
            RepositoryEntity entity = item as RepositoryEntity;
            // The root folder has no parent; any other parent is resolved afresh from disk, so a
            // parent that no longer exists yields null.
            if (entity == null || entity.PathURL.IsRootFolderPathURL())
                return null;
            return GetEntityByPathURL(entity.PathURL.GetParentPathURL());
        }

        private FileSystemRepository Repository(string name)
        {
            return _repositories == null ? null : _repositories.GetRepository(name);
        }

        private static string Combine(string folder, string name)
        {
            // An empty folder path means the root, so "Reports" stays "Reports" under the root and
            // becomes "A/Reports" under "A".
            return string.IsNullOrEmpty(folder) ? name : folder + "/" + name;
        }

        private static RepositoryEntity Folder(FileSystemRepository repository, string path)
        {
            PathURL url = PathURL.GetPathURL(repository.Name, path, FolderType);
            // The root folder is shown with the repository's name; other folders take the object
            // name from their URL.
            return new RepositoryEntity(url, url.IsRootFolderPathURL() ? repository.Name : url.GetObjectName());
        }

        private static RepositoryEntity Object(FileSystemRepository repository, string path)
        {
            string type = Types.getTypeForExtension(CommonFuncs.GetExtensionFromFullPath(path));
            // The type comes from the file extension, and an extension that maps to an empty type
            // falls back to File; the shown name drops the extension, so report.txt appears as
            // report.
            PathURL url = PathURL.GetPathURL(repository.Name, path, type.Length == 0 ? FileType : type);
            return new RepositoryEntity(url, Path.GetFileNameWithoutExtension(url.GetObjectName()));
        }
    }
}
