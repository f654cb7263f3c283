namespace FendeVel.Unity.Repository
{
    /// <summary>
    /// Address of an object in a repository or on a server: the repository (or server) name, the
    /// object's path in it ('/' between folders, empty for the root folder) and its type.
    /// </summary>
    public partial class PathURL
    {
        /// <summary>Scheme of the addresses of repository objects.</summary>
        public const string RepositoryScheme = "repos";

        public string RepositoryName
        {
            get { return Part(0); }
        }

        public string Path
        {
            get { return Part(1); }
        }

        public string ObjectType
        {
            get { return Part(2); }
        }

        public bool IsRootFolderPathURL()
        {
            return Path.Length == 0;
        }

        /// <summary>The last name of the path; the repository name for the root folder.</summary>
        public string GetObjectName()
        {
            string path = Path.TrimEnd('/');
            return path.Length == 0 ? RepositoryName : path.Substring(path.LastIndexOf('/') + 1);
        }

        /// <summary>The folder holding this object; the root folder is its own parent.</summary>
        public PathURL GetParentPathURL()
        {
            string path = Path.TrimEnd('/');
            int slash = path.LastIndexOf('/');
            return GetPathURL(RepositoryName, slash < 0 ? string.Empty : path.Substring(0, slash), "Folder");
        }

        public PathURL GetRootFolderPathURL()
        {
            return GetPathURL(RepositoryName, string.Empty, "Folder");
        }

        public static PathURL GetPathURL(string repositoryName, string path, string objectType)
        {
            return new PathURL(RepositoryScheme, new[] { repositoryName ?? string.Empty, (path ?? string.Empty).Replace('\\', '/').Trim('/'), objectType ?? string.Empty });
        }

        /// <summary>The address of an object named name in the folder at folder.</summary>
        public static PathURL GetPathURL(PathURL folder, string name, string objectType)
        {
            string path = folder.IsRootFolderPathURL() ? name : folder.Path + "/" + name;
            return GetPathURL(folder.RepositoryName, path, objectType);
        }
    }
}
