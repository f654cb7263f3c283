// Stand-in for the authentication server object model (FendeVel.Iom.AuthServer): the object kinds the program's
// converters tell apart; the program only tests for these types and reads a domain's login-name format.
namespace FendeVel.Iom.AuthServer
{
    public class AuthSubject { }

    public class AuthGroup { }

    public class AuthMap { }

    public class AuthPrincipal { }

    public class AuthDomain
    {
        /// <summary>True when the domain name is part of the login name.</summary>
        public bool IsPartOfLogin { get; set; }

        /// <summary>True for user@domain, false for DOMAIN\user.</summary>
        public bool IsUpnFormat { get; set; }
    }
}
