using FendeVel.Unity.Common.Services;

namespace FendeVel.Unity.IntegrationServers.Objects
{
    /// <summary>
    /// Contains the necessary information required to connect to DMS Servers via .NET DIS Comm.
    /// </summary>
    public class DmsServerNetworkInfo : IDmsServerNetworkInfo
    {
        /// <summary>
        /// DMS server host, should be formatted as a fully qualified host name
        /// </summary>
        public string Host { get; set; }

        /// <summary>
        /// DMS server port, so for the host specified in Host property.  Integer between 1 and 65535
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// Number of seconds to wait before timing out the connection and command timeout.
        /// </summary>
        public int? Timeout { get; set; }

        /// <summary>
        /// Number of seconds to wait for a real-time service.
        /// </summary>
        public int? RtTimeout { get; set; }

        /// <summary>
        /// Converts the information stored within to a human readable format. 
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // An unset timeout prints as "<Unset>", so a null value can be told apart from a zero
            // value in logs.
            string timeout = "<Unset>";
            if (Timeout.HasValue)
            {
                timeout = Timeout.Value.ToString();
            }
            string rtTimeout = "<Unset>";
            if (RtTimeout.HasValue)
            {
                rtTimeout = RtTimeout.Value.ToString();
            }
            return string.Format("Host={0}|Port={1}|Timeout={2}|RtTimeout={3}", Host, Port, timeout, rtTimeout);
        }
    }

    /// <summary>
    /// Contains the necessary information required to connect to DMS Servers via .NET DIS Comm.
    /// </summary>
    public class DmsCredentialsInfo : IDmsCredentialsInfo
    {
        /// <summary>
        /// Represents the name of any information resource that exists within the same administrative context.
        /// </summary>
        public string Domain { get; set; }

        /// <summary>
        /// User Name, the AUTH Domain will be used to determine how this is authenticated. 
        /// </summary>
        public string User { get; set; }

        /// <summary>
        /// Password, as can be seen there is no current support for retrieving an encrypted password, must
        /// be in clear text at this time.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Determines if token is passed in the User or not.
        /// </summary>
        public bool RequiresGARRETRAToken { get; set; }

        /// <summary>
        /// Converts the information stored within to a human readable format. 
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The password is left out so that this text can be written to logs.
            return string.Format("RequiresGARRETRAToken={0}|Domain={1}|User={2}", RequiresGARRETRAToken, Domain, User);
        }
    }

    /// <summary>
    /// Contains information required to connect to .NET DIS comm server
    /// </summary>
    public class DmsInitializeInfo : IDmsInitializeInfo
    {
        /// <summary>
        /// <see cref="IDmsServerNetworkInfo" />
        /// </summary>
        public IDmsServerNetworkInfo DmsServerNetworkInfo { get; set; }

        /// <summary>
        /// <see cref="IDmsCredentialsInfo" />
        /// </summary>
        public IDmsCredentialsInfo DmsCredentialsInfo { get; set; }

        /// <summary>
        /// Converts the information stored within to a human readable format. 
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Format("DmsServerNetworkInfo={0}|DmsCredentialsInfo={1}", CheckForNullToString(DmsServerNetworkInfo), CheckForNullToString(DmsCredentialsInfo));
        }

        /// <summary>
        /// Returns the string form of the object, or NULL when the object is null.
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public string CheckForNullToString(object o) {
            // Without this null check, a missing part would throw inside ToString instead of
            // printing "NULL".
            if (null != o) {
                return o.ToString();
            }
            return "NULL";
        }
    }
}
