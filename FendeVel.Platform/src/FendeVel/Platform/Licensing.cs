namespace FendeVel.Platform
{
    public partial class Licensing
    {
        /// <summary>
        /// Checks out the licence of feature from the native licensing layer. On refusal errMsg gets the
        /// layer's message and false is returned.
        /// </summary>
        public bool CheckLicense(Features feature, ref string errMsg)
        {
            int code = DFExports.dflic_checkout(feature.ToString());
            if (code != 0)
            {
                errMsg = DFExports.dflic5_errmsg(code);
                return false;
            }
            return true;
        }

        /// <summary>Returns the licence of feature to the native licensing layer.</summary>
        public void FreeLicense(Features feature)
        {
            DFExports.dflic5_checkin(feature.ToString());
        }
    }
}
