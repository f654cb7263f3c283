/*
 * Holds a server's host and port, plus two optional timeouts that callers may leave unset.
 */
namespace FendeVel.Unity.Common.Services
{
    public interface IDmsServerNetworkInfo
    {
        string Host { get; set; }
        int Port { get; set; }
        int? Timeout { get; set; }
        int? RtTimeout { get; set; }
    }
}
