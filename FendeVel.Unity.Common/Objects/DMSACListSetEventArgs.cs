/*
 * Carries an access list to event handlers; it is fixed once constructed.
 */
using System;

namespace FendeVel.Unity.Common.Objects
{
    public class DMSACListSetEventArgs : EventArgs
    {
        public DMSACListSetEventArgs(IDMSSecurityACList acList)
        {
            acls = acList;
        }

        public IDMSSecurityACList acls { get; private set; }
    }
}
