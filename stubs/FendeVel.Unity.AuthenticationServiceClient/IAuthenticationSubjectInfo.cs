// Stand-in for the authentication server client library: facts about the signed-in subject.
namespace FendeVel.Unity.AuthenticationServiceClient
{
    public interface IAuthenticationSubjectInfo
    {
        string resolvedIdentity { get; }
        string name { get; }
        string description { get; }
        bool isAdmin { get; }
    }
}
