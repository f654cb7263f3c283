/*
 * Reports a repository's name, type, UUID and integer version, all read-only.
 */
namespace FendeVel.Unity.Common.Objects
{
    public interface IDMSRepositoryInfo
    {
        string Name { get; }
        string Type { get; }
        string Uuid { get; }
        int Version { get; }
    }
}
