// Stand-in for Prism 2's IEventAggregator: hands out one event object per event type.
namespace Microsoft.Practices.Composite.Events
{
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase;
    }
}
