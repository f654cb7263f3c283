/*
 * Carries one run history to event handlers; it is set only by the constructor.
 */
using System;

namespace FendeVel.Unity.Common.Objects
{
    public class DMSRunHistoryEventArgs : EventArgs
    {
        public DMSRunHistoryEventArgs(IDMSRunHistory history)
        {
            History = history;
        }

        public IDMSRunHistory History { get; private set; }
    }
}
