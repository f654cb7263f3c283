/*
 * Carries one security account descriptor to event handlers, read through the lowercase descriptor
 * property and fixed at construction.
 */
using System;

namespace FendeVel.Unity.Common.Objects
{
    public class DMSAccountEventArgs : EventArgs
    {
        public DMSAccountEventArgs(IDMSSecurityAccountDescriptor account)
        {
            descriptor = account;
        }

        public IDMSSecurityAccountDescriptor descriptor { get; private set; }
    }
}
