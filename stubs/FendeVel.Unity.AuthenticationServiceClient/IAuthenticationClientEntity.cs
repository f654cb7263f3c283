// Stand-in for the authentication server client library: an entity (user, group, domain, shared login) as the server reports it.
namespace FendeVel.Unity.AuthenticationServiceClient
{
    public interface IAuthenticationClientEntity
    {
        string id { get; }
        string name { get; }
        /// <summary>"Subject", "Group", "Domain", "SharedLogin" or "Principal".</summary>
        string type { get; }
        string description { get; }
    }
}
