// Stand-in for the authentication server client library: login credentials handed to initialize.
namespace FendeVel.Unity.AuthenticationServiceClient
{
    public interface IAuthenticationClientLoginCredentials
    {
        AuthenticationClientUserId userId { get; set; }
        string password { get; set; }
    }

    public class AuthenticationClientLoginCredentials : IAuthenticationClientLoginCredentials
    {
        public AuthenticationClientUserId userId { get; set; }
        public string password { get; set; }
    }

    public class AuthenticationClientUserId
    {
        public AuthenticationClientUserId(string userId)
        {
            Value = userId;
        }

        public string Value { get; private set; }

        public override string ToString()
        {
            return Value;
        }
    }
}
