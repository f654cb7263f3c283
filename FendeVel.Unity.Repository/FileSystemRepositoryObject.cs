namespace FendeVel.Unity.Repository
{
    /// <summary>An object of a FileSystemRepository.</summary>
    public class FileSystemRepositoryObject : IRepositoryObject
    {
        private readonly string _name;
        private readonly string _path;
        private readonly string _filesystemPath;

        /// <summary>
        /// Values are stored as given. None is checked or normalized.
        /// </summary>
        public FileSystemRepositoryObject(string name, string path, string filesystemPath)
        {
            _name = name;
            _path = path;
            _filesystemPath = filesystemPath;
        }

        public string GetName() { return _name; }

        public string GetPath() { return _path; }

        public string GetFilesystemPath() { return _filesystemPath; }

        /// <summary>
        /// Only strings are held, so there is nothing to release.
        /// </summary>
        public void Dispose() { }
    }
}
