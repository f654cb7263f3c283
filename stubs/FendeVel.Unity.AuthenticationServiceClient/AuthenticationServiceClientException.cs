// Stand-in for the authentication server client library: the error its calls throw.
using System;

namespace FendeVel.Unity.AuthenticationServiceClient
{
    public class AuthenticationServiceClientException : Exception
    {
        public AuthenticationServiceClientException(string message) : base(message) { }
    }
}
