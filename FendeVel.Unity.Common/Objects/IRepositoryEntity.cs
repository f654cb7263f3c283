namespace FendeVel.Unity.Common.Objects
{
    /// <summary>
    /// An item of a repository (a folder or a stored object), as the studio's trees and services
    /// pass it around.
    /// </summary>
    public interface IRepositoryEntity : IEntity
    {
        string Name { get; }
        string Path { get; }
        string Type { get; }
    }
}
