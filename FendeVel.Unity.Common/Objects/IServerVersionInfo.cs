/*
 * Reports a server's major and minor version numbers.
 */
namespace FendeVel.Unity.Common.Objects
{
    public interface IServerVersionInfo
    {
        int Major { get; }
        int Minor { get; }
    }
}
