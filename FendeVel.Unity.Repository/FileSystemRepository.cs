using System;

namespace FendeVel.Unity.Repository
{
    /// <summary>A repository kept in a directory: its folders are directories, its objects files.</summary>
    public class FileSystemRepository : IRepository
    {
        public FileSystemRepository(string name, string rootFolder)
        {
            Name = name;
            RootFolder = rootFolder;
        }

        public string Name { get; private set; }

        public string RootFolder { get; private set; }

        public string GetName()
        {
            return Name;
        }

        /// <summary>No native repository instance stands behind a directory.</summary>
        public IntPtr GetRepositoryInstance()
        {
            return IntPtr.Zero;
        }
    }
}
