// Stand-in for Prism 2's EventBase: the base of every event the aggregator hands out.
namespace Microsoft.Practices.Composite.Events
{
    public abstract class EventBase
    {
    }
}
