using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.IntegrationServers.Objects
{
    /// <summary>
    /// One command permission of a server account and the access it gives.
    /// </summary>
    public class DMSCmdPermissionElement : IDMSCmdPermissionElement
    {
        public DMSSecurityAccessValue AccessValue { get; set; }

        public string Description { get; set; }

        public DMSCmdPermBit PermissionBit { get; set; }

        public override string ToString()
        {
            return string.Format("PermissionBit={0}|AccessValue={1}|Description={2}", PermissionBit, AccessValue, Description);
        }
    }
}
