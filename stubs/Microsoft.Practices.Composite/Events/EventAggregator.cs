// Stand-in for Prism 2's EventAggregator: one shared instance of each event type, created on first request.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.Composite.Events
{
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase
        {
            lock (events)
            {
                EventBase existing;
                if (!events.TryGetValue(typeof(TEventType), out existing))
                {
                    existing = Activator.CreateInstance<TEventType>();
                    events[typeof(TEventType)] = existing;
                }
                return (TEventType)existing;
            }
        }
    }
}
