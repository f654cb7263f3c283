/*
 * Pairs an entity with the account descriptor given as its new owner, so a handler receives both
 * in one event; neither changes after construction.
 */
using System;

namespace FendeVel.Unity.Common.Objects
{
    public class DMSUpdateOwnerNameEventArgs : EventArgs
    {
        public DMSUpdateOwnerNameEventArgs(IDMSEntity entity, IDMSSecurityAccountDescriptor newOwner)
        {
            Entity = entity;
            NewOwner = newOwner;
        }

        public IDMSEntity Entity { get; private set; }

        public IDMSSecurityAccountDescriptor NewOwner { get; private set; }
    }
}
