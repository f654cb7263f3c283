/*
 * Pairs an account descriptor with its access value as one entry of an access control list, and
 * formats both as text for diagnostics.
 */
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.IntegrationServers.Objects
{
    public class DMSSecurityACElement
        : IDMSSecurityACElement
    {
        public IDMSSecurityAccountDescriptor AccountDescriptor
        {
            get;
            set;
        }

        public DMSSecurityAccessValue Permission
        {
            get;
            set;
        }

        public override string ToString()
        {
            return string.Format("AccountDescriptor={0}|Permission={1}", AccountDescriptor, Permission);
        }
    }
}
