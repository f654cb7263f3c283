using FendeVel.Unity.Common.View;
using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.Common.Events
{
    /// <summary>
    /// Asks the studio to show the presenter's view in the details area.
    /// </summary>
    public class ShowDetailsEvent : CompositePresentationEvent<IViewPresenter>
    {
    }
}
