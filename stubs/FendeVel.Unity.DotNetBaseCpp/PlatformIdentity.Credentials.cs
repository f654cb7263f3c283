// Stand-in for the native platform's signed-in identity and its stored credentials (the rest of
// PlatformIdentity). The platform's sign-in store is not available here: no identity is signed in and no
// credentials are stored, so callers take their "not signed in" paths.
namespace FendeVel.Unity.DotNetBaseCpp
{
    public static partial class PlatformIdentity
    {
        /// <summary>Returns the signed-in identity; false with no message when none is signed in.</summary>
        public static bool GetIdentity(ref AuthIdentity identity, ref string errorMessage)
        {
            identity = null;
            return false;
        }

        /// <summary>Credentials stored for a domain; false with a message when there are none.</summary>
        public static bool GetCredentials(bool requiresToken, string domain, out string userId, out string password, out string message)
        {
            userId = null;
            password = null;
            message = string.Format("No platform credentials are stored for domain '{0}'.", domain);
            return false;
        }
    }
}
