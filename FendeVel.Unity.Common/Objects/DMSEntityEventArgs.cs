/*
 * Carries one server entity to event handlers; the entity is set only by the constructor.
 */
using System;

namespace FendeVel.Unity.Common.Objects
{
    public class DMSEntityEventArgs : EventArgs
    {
        public DMSEntityEventArgs(IDMSEntity entity)
        {
            Entity = entity;
        }

        public IDMSEntity Entity { get; private set; }
    }
}
