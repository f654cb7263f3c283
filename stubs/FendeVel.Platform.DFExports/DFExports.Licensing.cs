// Stand-in for the native platform layer (DFExports): the licence layer. There is no licence server here:
// registration and every checkout are refused.
namespace FendeVel.Platform
{
    public static partial class DFExports
    {
        /// <summary>Error code of a licence layer that no licence server answers.</summary>
        public const int LicenseServerUnavailable = -15;

        public static int dflic_dfapp_register()
        {
            return LicenseServerUnavailable;
        }

        /// <summary>Checks out a licence for feature: always refused; the error code is returned.</summary>
        public static int dflic_checkout(string feature)
        {
            return LicenseServerUnavailable;
        }

        public static int dflic5_checkin(string feature)
        {
            return 0;
        }

        public static string dflic5_errmsg(int code)
        {
            return "No licence server can be reached (error " + code + ").";
        }
    }
}
