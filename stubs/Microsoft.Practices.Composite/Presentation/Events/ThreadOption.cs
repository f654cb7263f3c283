// Stand-in for Prism 2's ThreadOption: where a subscriber is called when an event is published.
namespace Microsoft.Practices.Composite.Presentation.Events
{
    public enum ThreadOption
    {
        /// <summary>On the thread that publishes, at once.</summary>
        PublisherThread,
        /// <summary>On the UI thread (the synchronization context of the subscribing thread), queued.</summary>
        UIThread
    }
}
