// Stand-in for the native platform's PlatformIdentity (running the process as another user).
// Impersonation is not available here: no identity is ever established, so nothing needs releasing.
namespace FendeVel.Unity.DotNetBaseCpp
{
    public static partial class PlatformIdentity
    {
        public static bool EstablishIdentity(string userName, string password, ref string invalidIdentity)
        {
            invalidIdentity = userName;
            return false;
        }

        public static void ReleaseIdentity() { }
    }
}
