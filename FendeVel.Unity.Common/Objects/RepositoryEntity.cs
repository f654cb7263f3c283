using FendeVel.Unity.Repository;

namespace FendeVel.Unity.Common.Objects
{
    /// <summary>
    /// A folder or object of a repository: its address, its name and type, and its path in the
    /// repository (file name last for objects).
    /// </summary>
    public class RepositoryEntity : IRepositoryEntity
    {
        public RepositoryEntity(PathURL url, string name)
        {
            PathURL = url;
            Name = name;
        }

        public PathURL PathURL { get; private set; }

        public string ID
        {
            get { return PathURL.ToString(); }
        }

        public string Name { get; private set; }

        public string Path
        {
            get { return PathURL.Path; }
        }

        public string Type
        {
            get { return PathURL.ObjectType; }
        }

        public override string ToString()
        {
            return ID;
        }
    }
}
