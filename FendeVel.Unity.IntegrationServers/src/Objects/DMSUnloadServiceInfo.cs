/*
 * Carries an unload mode together with the numeric id and name of the service it applies to. It is
 * a plain settable record with a pipe-separated ToString for logging.
 */
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.IntegrationServers.Objects;
using FendeVel.Unity.IntegrationServers.Properties;

namespace FendeVel.Unity.IntegrationServers.Objects
{
    public class DMSUnloadServiceInfo : IDMSUnloadServiceInfo
    {
        #region IDMSUnloadServiceInfo Members

        public DMSRtaUnloadType Mode
        {
            get;
            set;
        }

        public int ServiceId
        {
            get;
            set;
        }


        public string ServiceName
        {
            get;
            set;
        }

        #endregion

        public override string ToString()
        {
            return 
                string.Format(
                    "Mode={0}|ServiceId={1}|ServiceName={2}",
                    Mode,
                    ServiceId,
                    ServiceName);
        }
    }
}
