/*
 * An authentication server's address as settable strings; even the port is text, so nothing here
 * checks that it is a number.
 */
namespace FendeVel.Unity.Common.Objects.AuthServer
{
    /// <summary>Where an authentication server is reached.</summary>
    public interface IAuthenticationServerInfo
    {
        string Domain { get; set; }
        string Host { get; set; }
        string Port { get; set; }
        string Protocol { get; set; }
        string ProxyURL { get; set; }
        string ServerName { get; set; }
    }
}
