using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Events;
using Microsoft.Practices.Composite.Events;

namespace FendeVel.Unity.IntegrationServers.Services
{
    /// <summary>
    /// Timer service for services that aren't associated with data management server services (like run history diag)
    /// </summary>
    public class RunHistoryTimerService : TimerService, IRunHistoryTimerService
    {
        /// <summary>
        /// The timer is marked as logged in from the start, so Start and IsActive can run it
        /// without a login step.
        /// </summary>
        public RunHistoryTimerService(IEventAggregator evt) : base(evt)
        {
            IsLoggedIn = true;
        }

        /// <summary>
        /// Always false, so ticks only raise TimerTick and never publish RefreshDMSEvent; the base
        /// constructor's attempt to set true is ignored.
        /// </summary>
        public override bool IsPublishingRefreshEvent
        {
            get
            {
                return false;
            }
            set
            {
                // do not allow this property to return or accept any value but false
            }
        }
    }
}
